// Stand-in for the Unity engine (not Unity's code): camera, light, animator, sound and the UI parts the scripts touch.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Camera : Behaviour
    {
        public static Camera main => Engine.Live<Camera>().FirstOrDefault(c => c.gameObject.CompareTag("MainCamera"));

        // Only the screen centre is asked for: the ray along the camera's forward.
        public Ray ScreenPointToRay(Vector3 position) => new Ray(transform.position, transform.forward);
    }

    public class Light : Behaviour
    {
        public Color color = Color.white;
    }

    public class Animator : Behaviour
    {
        readonly Dictionary<string, bool> _bools = new Dictionary<string, bool>();

        public void SetBool(string name, bool value) => _bools[name] = value;
        public bool GetBool(string name) => _bools.ContainsKey(name) && _bools[name];
    }

    // A blank placeholder: a name and a length, no samples.
    public class AudioClip : Object
    {
        public readonly float length;

        public AudioClip(string name, float length)
        {
            this.name = name;
            this.length = length;
        }
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float volume = 1;
        public bool loop;
        bool _playing;
        internal float _played;

        public bool isPlaying => _playing && clip != null && (loop || _played < clip.length);

        public void Play()
        {
            _playing = true;
            _played = 0;
        }

        public void Stop() => _playing = false;
    }

    // A blank placeholder with a name.
    public class Sprite : Object
    {
        public Sprite(string name) { this.name = name; }
    }
}

namespace UnityEngine.EventSystems
{
    public class UIBehaviour : MonoBehaviour { }
}

namespace UnityEngine.UI
{
    public class Image : EventSystems.UIBehaviour
    {
        public Sprite sprite;
        public float fillAmount = 1;
    }

    public class Text : EventSystems.UIBehaviour
    {
        public string text = "";
    }

    public class Slider : EventSystems.UIBehaviour
    {
        float _value;

        public float value
        {
            get { return _value; }
            set { _value = Mathf.Clamp(value, 0, 1); }
        }
    }
}

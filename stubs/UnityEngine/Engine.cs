// Stand-in for the Unity engine (not Unity's code): the frame loop, messages, time, scenes, prefs and logging.
// Engine is the stand-in's own door for the host program: its build list of scenes, frames and a reset for tests.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Runtime.ExceptionServices;

namespace UnityEngine
{
    public static class Engine
    {
        public const float FrameTime = 0.02f;
        public static readonly List<KeyValuePair<string, Action>> Scenes = new List<KeyValuePair<string, Action>>();
        public static readonly List<GameObject> Objects = new List<GameObject>();
        public static string SceneName;
        public static bool Quitting;
        internal static readonly List<KeyValuePair<Object, float>> _destroys = new List<KeyValuePair<Object, float>>();
        internal static readonly List<Coroutine> _coroutines = new List<Coroutine>();
        internal static int _pendingScene = -1;
        static readonly Dictionary<string, MethodInfo> _methods = new Dictionary<string, MethodInfo>();

        public static void Reset()
        {
            foreach (GameObject o in Objects.ToList())
            {
                Kill(o);
            }
            _destroys.Clear();
            _coroutines.Clear();
            Physics._overlaps.Clear();
            _pendingScene = -1;
            SceneName = null;
            Quitting = false;
            Time.timeScale = 1;
        }

        public static void Run(float seconds)
        {
            for (int i = 0; i < Math.Round(seconds / FrameTime) && !Quitting; i++)
            {
                Frame();
            }
        }

        public static void Frame()
        {
            SendAwake();
            foreach (MonoBehaviour b in Live<MonoBehaviour>().Where(b => !b._started))
            {
                b._started = true;
                Send(b, "Start");
            }
            if (Time.timeScale > 0)
            {
                Send("FixedUpdate");
                Physics.Step(Time.deltaTime);
            }
            Send("Update");
            foreach (Coroutine c in _coroutines.ToList())
            {
                if (!c._owner.isActiveAndEnabled || (c._wait -= Time.deltaTime) <= 0 && !Advance(c))
                {
                    _coroutines.Remove(c);
                }
            }
            Send("LateUpdate");
            foreach (AudioSource a in Live<AudioSource>())
            {
                a._played += FrameTime;
            }
            foreach (KeyValuePair<Object, float> d in _destroys.ToList())
            {
                _destroys.Remove(d);
                if (d.Value - Time.deltaTime <= 0)
                {
                    Kill(d.Key);
                }
                else
                {
                    _destroys.Add(new KeyValuePair<Object, float>(d.Key, d.Value - Time.deltaTime));
                }
            }
            if (_pendingScene >= 0)
            {
                Load(_pendingScene);
            }
        }

        static void Load(int index)
        {
            _pendingScene = -1;
            foreach (GameObject o in Objects.Where(o => o.transform.parent == null && !o._keep).ToList())
            {
                Kill(o);
            }
            SceneName = Scenes[index].Key;
            Scenes[index].Value();
            SendAwake();
        }

        internal static void Request(int index, object asked)
        {
            if (index < 0 || index >= Scenes.Count)
            {
                Debug.Log("Scene '" + asked + "' couldn't be loaded because it is not in the build list");
                return;
            }
            _pendingScene = index;
        }

        // Components of T on active objects, enabled where they can be, in the order they were made.
        internal static List<T> Live<T>() where T : Component =>
            Objects.Where(o => o.activeInHierarchy).SelectMany(o => o._components).OfType<T>().Where(c => (c as Behaviour)?.enabled != false).ToList();

        static void SendAwake()
        {
            foreach (GameObject o in Objects.Where(o => o.activeInHierarchy).ToList())
            {
                foreach (MonoBehaviour b in o._components.OfType<MonoBehaviour>().Where(b => !b._awoken).ToList())
                {
                    if (!b._destroyed && o.activeInHierarchy)
                    {
                        b._awoken = true;
                        Invoke(b, "Awake");
                    }
                }
            }
        }

        static void Send(string message)
        {
            foreach (MonoBehaviour b in Live<MonoBehaviour>())
            {
                Send(b, message);
            }
        }

        static void Send(MonoBehaviour b, string message, params object[] args)
        {
            if (b.isActiveAndEnabled)
            {
                Invoke(b, message, args);
            }
        }

        internal static void SendToObject(GameObject o, string message, object arg)
        {
            foreach (MonoBehaviour b in o._components.OfType<MonoBehaviour>().ToList())
            {
                Send(b, message, arg);
            }
        }

        static void Invoke(MonoBehaviour b, string message, params object[] args)
        {
            string key = b.GetType().FullName + "." + message;
            MethodInfo m;
            if (!_methods.TryGetValue(key, out m))
            {
                m = _methods[key] = b.GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            }
            try
            {
                m?.Invoke(b, m.GetParameters().Length == 0 ? null : args);
            }
            catch (TargetInvocationException e)
            {
                ExceptionDispatchInfo.Capture(e.InnerException).Throw();
            }
        }

        // Runs a coroutine to its next yield; false when it has ended.
        internal static bool Advance(Coroutine c)
        {
            if (!c._routine.MoveNext())
            {
                return false;
            }
            WaitForSeconds w = c._routine.Current as WaitForSeconds;
            c._wait = w == null ? 0 : w._seconds;
            return true;
        }

        internal static void Kill(Object obj)
        {
            GameObject o = obj as GameObject;
            if (o == null)
            {
                obj._destroyed = true;
                (obj as Component)?.gameObject._components.Remove((Component)obj);
                return;
            }
            foreach (Transform child in o.transform._children.ToList())
            {
                Kill(child.gameObject);
            }
            o._destroyed = true;
            o._components.ForEach(c => c._destroyed = true);
            o.transform.parent?._children.Remove(o.transform);
            Objects.Remove(o);
        }
    }

    public static class Time
    {
        public static float timeScale = 1;
        /// <summary>
        /// Here this is a fixed 0.02 s per frame times timeScale, whereas Unity measures the real
        /// length of the last frame.
        /// </summary>
        public static float deltaTime => Engine.FrameTime * timeScale;
        /// <summary>
        /// Fixed at 0.02 and read-only here, whereas Unity lets scripts set it.
        /// </summary>
        public static float fixedDeltaTime => Engine.FrameTime;
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
        /// <summary>
        /// Both methods draw nothing here, while Unity draws the line in the editor's Scene view.
        /// </summary>
        public static void DrawLine(Vector3 start, Vector3 end, Color color) { }
        public static void DrawRay(Vector3 start, Vector3 dir, Color color) { }
    }

    public static class Application
    {
        /// <summary>
        /// Only sets the flag that the host's loop and Engine.Run check, whereas Unity closes the
        /// running player.
        /// </summary>
        public static void Quit() => Engine.Quitting = true;
    }

    public static class Screen
    {
        /// <summary>
        /// A fixed 800 by 480 here, whereas Unity gives the current screen or window size in
        /// pixels.
        /// </summary>
        public static int width => 800;
        public static int height => 480;
    }

    public static class Random
    {
        static readonly System.Random _random = new System.Random();

        public static int Range(int min, int max) => _random.Next(min, max);
        /// <summary>
        /// max is never returned here, while Unity's float Range can return it.
        /// </summary>
        public static float Range(float min, float max) => min + (float)_random.NextDouble() * (max - min);
    }

    // Kept in PlayerPrefs.txt in the working folder, one "key<TAB>value" a line.
    public static class PlayerPrefs
    {
        const string File = "PlayerPrefs.txt";
        static Dictionary<string, string> _values;

        static Dictionary<string, string> Values => _values ?? (_values = System.IO.File.Exists(File)
            ? System.IO.File.ReadAllLines(File).Select(l => l.Split('\t')).ToDictionary(p => p[0], p => p[1])
            : new Dictionary<string, string>());

        static void Set(string key, string value)
        {
            string old;
            if (!Values.TryGetValue(key, out old) || old != value)
            {
                Values[key] = value;
                // Writes the file at every change, whereas Unity keeps changes in memory until
                // Save or quitting.
                System.IO.File.WriteAllLines(File, Values.Select(p => p.Key + "\t" + p.Value));
            }
        }

        public static int GetInt(string key, int defaultValue = 0) => Values.ContainsKey(key) ? int.Parse(Values[key]) : defaultValue;
        public static float GetFloat(string key, float defaultValue = 0) => Values.ContainsKey(key) ? float.Parse(Values[key], CultureInfo.InvariantCulture) : defaultValue;
        public static void SetInt(string key, int value) => Set(key, value.ToString());
        public static void SetFloat(string key, float value) => Set(key, value.ToString(CultureInfo.InvariantCulture));

        public static void DeleteAll()
        {
            _values = new Dictionary<string, string>();
            System.IO.File.Delete(File);
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        public static void LoadScene(int sceneBuildIndex) => Engine.Request(sceneBuildIndex, sceneBuildIndex);
        public static void LoadScene(string sceneName) => Engine.Request(Engine.Scenes.FindIndex(s => s.Key == sceneName), sceneName);
        /// <summary>
        /// Loads the same way as LoadScene and returns nothing here, whereas Unity loads in the
        /// background and returns an AsyncOperation.
        /// </summary>
        public static void LoadSceneAsync(string sceneName) => LoadScene(sceneName);
    }
}

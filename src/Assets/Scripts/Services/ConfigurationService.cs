/*
 * Keeps one copy of the music and sounds volumes alive across scene loads: the first instance
 * stays and reads both from PlayerPrefs, defaulting to 1, and any later copy destroys its whole
 * object at once.
 */
using UnityEngine;

namespace calvolor.services
{
    public class ConfigurationService : MonoBehaviour
    {
        static ConfigurationService _instance;

        float _musicVolume;
        float _soundsVolume;

        void Awake()
        {
            if (_instance)
            {
                DestroyImmediate(gameObject);
                return;
            }
            DontDestroyOnLoad(gameObject);
            _instance = this;
            _musicVolume = PlayerPrefs.GetFloat("Music_Value", 1);
            _soundsVolume = PlayerPrefs.GetFloat("Sound_Value", 1);
        }

        public float MusicVolume
        {
            get { return _musicVolume; }
            set { _musicVolume = value; }
        }

        public float SoundsVolume
        {
            get { return _soundsVolume; }
            set { _soundsVolume = value; }
        }
    }
}

/*
 * Plays music on one looping source and sound effects on named channels, each channel its own
 * AudioSource added to this object on first use. Volumes come from the ConfigurationService found
 * through ServiceManager: every LateUpdate copies its music volume to the music source and its
 * sounds volume to every channel, so a changed setting is heard in the same frame. Awake must run
 * before any Play call, since it creates the music source.
 */
using System.Collections.Generic;
using UnityEngine;

namespace calvolor.services
{
    public class AudioService : MonoBehaviour
    {
        [SerializeField]
        AudioClip _menuTheme;
        [SerializeField]
        AudioClip[] _soundtracks;

        AudioSource _music;
        Dictionary<string, AudioSource> _channels = new Dictionary<string, AudioSource>();

        // ConfigurationService, beside it on the Services object, keeps that object across scenes and removes a second copy.
        void Awake()
        {
            _music = gameObject.AddComponent<AudioSource>();
            _music.loop = true;
        }

        void LateUpdate()
        {
            ConfigurationService config = ServiceManager.GetInstance().GetService<ConfigurationService>();
            _music.volume = config.MusicVolume;
            foreach (AudioSource channel in _channels.Values)
            {
                channel.volume = config.SoundsVolume;
            }
        }

        public void PlayMenuTheme()
        {
            PlayMusic(_menuTheme);
        }

        public void PlaySoundtrack(int index)
        {
            // index must lie within _soundtracks; the Menu scene gives one clip, so only 0 is
            // valid there.
            PlayMusic(_soundtracks[index]);
        }

        void PlayMusic(AudioClip clip)
        {
            _music.clip = clip;
            _music.volume = ServiceManager.GetInstance().GetService<ConfigurationService>().MusicVolume;
            _music.Play();
        }

        // Plays clip on the channel name; once leaves a channel that is still playing alone.
        public void PlaySound(bool once, string name, bool loop, AudioClip clip)
        {
            AudioSource channel;
            if (!_channels.TryGetValue(name, out channel))
            {
                channel = gameObject.AddComponent<AudioSource>();
                _channels[name] = channel;
            }
            if (once && channel.isPlaying)
            {
                return;
            }
            channel.clip = clip;
            channel.loop = loop;
            channel.volume = ServiceManager.GetInstance().GetService<ConfigurationService>().SoundsVolume;
            channel.Play();
        }
    }
}

// Stand-in for Unity's audio: sources keep what is set and whether they play; nothing is heard.
using System.Collections.Generic;

namespace UnityEngine
{
    public class AudioClip : Object
    {    }

    public class AudioSource : Behaviour
    {
        private bool _playing;
        private float _volume = 1f;

        public AudioClip clip;

        /// <summary>Kept within 0..1, as the engine does.</summary>
        public float volume { get => _volume; set => _volume = Mathf.Clamp01(value); }
        public bool loop;

        /// <summary>Stand-in only: every clip given to PlayOneShot, in order.</summary>
        public readonly List<AudioClip> OneShots = new List<AudioClip>();

        public bool isPlaying => _playing && isActiveAndEnabled;

        public void Play() => _playing = true;

        public void Stop() => _playing = false;

        public void PlayOneShot(AudioClip oneShot) => OneShots.Add(oneShot);

        public void PlayOneShot(AudioClip oneShot, float volumeScale) => OneShots.Add(oneShot);
    }
}

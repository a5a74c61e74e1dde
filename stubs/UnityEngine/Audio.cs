// Stand-in for Unity's audio: AudioClip (a length, no samples), AudioSource (playing state in game time) and
// UnityEngine.Audio.AudioMixer (exposed parameters). Nothing is heard.
using System.Collections.Generic;

namespace UnityEngine
{
    public class AudioClip : Object
    {
        public float length { get; private set; }
        public int samples { get; private set; }
        public int frequency { get; private set; }
        public int channels { get; private set; }

        public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream)
            => new AudioClip { name = name, samples = lengthSamples, channels = channels, frequency = frequency, length = (float)lengthSamples / frequency };
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public bool loop, mute, playOnAwake = true;
        public float volume = 1f, pitch = 1f, spatialBlend;
        public Audio.AudioMixerGroup outputAudioMixerGroup;
        float startedAt = -1f, oneShotEnd = -1f;

        /// <summary>The clips started with PlayOneShot, in order.</summary>
        public readonly List<AudioClip> oneShots = new List<AudioClip>();

        public bool isPlaying
        {
            get
            {
                if (!enabled || !gameObject.activeInHierarchy) return false;
                if (Time.time < oneShotEnd) return true;
                if (startedAt < 0f || clip == null) return false;
                return loop || Time.time - startedAt < clip.length / Mathf.Max(0.01f, Mathf.Abs(pitch));
            }
        }
        /// <summary>
        /// This is the game time since Play, not scaled by pitch and never wrapped at the clip's
        /// end, whereas Unity gives the position within the clip.
        /// </summary>
        public float time => startedAt < 0f ? 0f : Time.time - startedAt;

        public void Play() { startedAt = Time.time; }
        public void Stop() { startedAt = -1f; oneShotEnd = -1f; }
        /// <summary>
        /// This forgets the position, so time reads 0 afterwards, while Unity keeps the paused
        /// position.
        /// </summary>
        public void Pause() { startedAt = -1f; }
        public void PlayOneShot(AudioClip c) => PlayOneShot(c, 1f);
        public void PlayOneShot(AudioClip c, float volumeScale)
        {
            if (c == null) return;
            oneShots.Add(c);
            oneShotEnd = Mathf.Max(oneShotEnd, Time.time + c.length);
        }

        /// <summary>When the source's object first becomes active, playOnAwake starts it.</summary>
        internal override void EngineAwake()
        {
            if (playOnAwake && clip != null) Play();
        }
    }
}

namespace UnityEngine.Audio
{
    public class AudioMixerGroup : Object { }

    public class AudioMixer : Object
    {
        readonly Dictionary<string, float> parameters = new Dictionary<string, float>();
        /// <summary>
        /// This accepts any name, while Unity returns false for a parameter the mixer does not
        /// expose.
        /// </summary>
        public bool SetFloat(string name, float value) { parameters[name] = value; return true; }
        public bool GetFloat(string name, out float value) => parameters.TryGetValue(name, out value);
    }
}

// Stand-in for Unity's audio (Unity engine): AudioSource, AudioClip, AudioListener and
// UnityEngine.Audio's AudioMixer. State only: no sound is made. A source plays until Stop, or until
// its clip's length has passed in real time (pitch-scaled); playCount counts plays.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class AudioClip : Object
    {
        public float length { get; private set; }

        public AudioClip(string name, float length)
        {
            this.name = name;
            this.length = length;
        }
    }

    public class AudioSource : Behaviour
    {
        float startedAt;
        bool playing;

        public AudioClip clip { get; set; }
        public bool mute { get; set; }
        public float volume { get; set; } = 1;
        public float pitch { get; set; } = 1;

        /// <summary>Plays (Play and PlayOneShot) so far: for tests.</summary>
        public int playCount;

        public bool isPlaying
        {
            get
            {
                if (playing && clip != null && (Time.unscaled - startedAt) * Math.Abs(pitch) >= clip.length) playing = false;
                return playing;
            }
        }

        public void Play()
        {
            playing = true;
            startedAt = Time.unscaled;
            playCount++;
        }

        public void PlayOneShot(AudioClip clip)
        {
            playCount++;
        }

        public void Stop()
        {
            playing = false;
        }
    }

    public static class AudioListener
    {
        public static float volume = 1;
    }
}

namespace UnityEngine.Audio
{
    /// <summary>A mixer's exposed parameters, held by name.</summary>
    public class AudioMixer : Object
    {
        Dictionary<string, float> values = new Dictionary<string, float>();

        public AudioMixer(string name)
        {
            this.name = name;
        }

        public bool SetFloat(string name, float value)
        {
            values[name] = value;
            return true;
        }

        public bool GetFloat(string name, out float value)
        {
            return values.TryGetValue(name, out value);
        }
    }
}

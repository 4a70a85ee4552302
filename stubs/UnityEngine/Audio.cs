// Stand-in for Unity's audio (Unity engine): AudioSource, AudioClip, AudioListener and
// UnityEngine.Audio's AudioMixer. State only: no sound is made. A source plays until Stop, or until
// its clip's length has passed in real time (pitch-scaled) when not looping; playCount counts plays.
// playOnAwake is kept but does not start playing by itself.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class AudioClip : Object
    {
        public float length { get; private set; }

        AudioClip()
        {
        }

        public AudioClip(string name, float length)
        {
            this.name = name;
            this.length = length;
        }
    }

    public class AudioSource : Behaviour
    {
        float vol = 1, startedAt;
        bool playing, paused;

        public AudioClip clip { get; set; }
        public bool mute { get; set; }
        public bool loop { get; set; }
        public bool playOnAwake { get; set; } = true;
        public float pitch { get; set; } = 1;

        /// <summary>Plays (Play and PlayOneShot) so far: for tests.</summary>
        public int playCount;

        /// <summary>The clip of the last PlayOneShot: for tests.</summary>
        public AudioClip lastOneShot;

        public float volume
        {
            get { return vol; }
            set { vol = Mathf.Clamp01(value); }
        }

        public bool isPlaying
        {
            get
            {
                if (playing && !loop && clip != null && (Time.unscaledTime - startedAt) * Math.Abs(pitch) >= clip.length) playing = false;
                return playing && !paused;
            }
        }

        public void Play()
        {
            playing = true;
            paused = false;
            startedAt = Time.unscaledTime;
            playCount++;
        }

        public void PlayOneShot(AudioClip clip, float volumeScale = 1)
        {
            lastOneShot = clip;
            playCount++;
        }

        public void Stop()
        {
            playing = paused = false;
        }

        public void Pause()
        {
            paused = true;
        }

        public void UnPause()
        {
            paused = false;
        }
    }

    public static class AudioListener
    {
        public static float volume = 1;
        public static bool pause;

        static AudioListener()
        {
            Host.AddReset(() =>
            {
                volume = 1;
                pause = false;
            });
        }
    }
}

namespace UnityEngine.Audio
{
    /// <summary>A mixer's exposed parameters, held by name.</summary>
    public class AudioMixer : Object
    {
        Dictionary<string, float> values = new Dictionary<string, float>();

        AudioMixer()
        {
        }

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

// Stand-in for Unity's animation and effects types (Unity engine): Animator, AnimatorStateInfo,
// Animation, AnimationClip, WrapMode, ParticleSystem, plus SystemInfo and LayerMask. State only:
// nothing moves. An Animator remembers the state last played; an Animation plays its clip for the
// clip's length (scaled time); a ParticleSystem, played with the ones on its children, stays playing.
using System.Collections.Generic;

namespace UnityEngine
{
    public enum WrapMode
    {
        Once = 1
    }

    public class AnimationClip : Object
    {
        public float length { get; private set; }

        public AnimationClip(string name, float length)
        {
            this.name = name;
            this.length = length;
        }
    }

    public class Animation : Behaviour
    {
        bool playing;
        float startedAt;

        public AnimationClip clip { get; set; }
        public WrapMode wrapMode { get; set; }

        /// <summary>Plays so far: for tests.</summary>
        public int playCount;

        public bool isPlaying
        {
            get
            {
                if (playing && clip != null && Time.time - startedAt >= clip.length) playing = false;
                return playing;
            }
        }

        public bool Play()
        {
            if (clip == null) return false;
            playing = true;
            startedAt = Time.time;
            playCount++;
            return true;
        }
    }

    public struct AnimatorStateInfo
    {
        string state;

        internal AnimatorStateInfo(string state)
        {
            this.state = state;
        }

        static string Short(string s)
        {
            return s.Substring(s.LastIndexOf('.') + 1);
        }

        /// <summary>True for the state's name, with or without its layer ("Base Layer.idle").</summary>
        public bool IsName(string name)
        {
            return state != null && name != null && Short(name) == Short(state);
        }
    }

    public class Animator : Behaviour
    {
        string state;

        public float speed { get; set; } = 1;

        public void Play(string stateName)
        {
            state = stateName;
        }

        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex)
        {
            return new AnimatorStateInfo(state);
        }
    }

    public class ParticleSystem : Component
    {
        bool playing;

        public bool isPlaying
        {
            get { return playing; }
        }

        /// <summary>Plays this system and the ones on its children.</summary>
        public void Play()
        {
            foreach (ParticleSystem ps in GetComponentsInChildren<ParticleSystem>()) ps.playing = true;
        }
    }

    public static class SystemInfo
    {
        public const string deviceUniqueIdentifier = "3f9c2e71a8b54d06b1e7c4a29d5f8e13";
    }

    /// <summary>The project's layers: Unity's built-in ones and the game's own.</summary>
    public struct LayerMask
    {
        static readonly Dictionary<string, int> layers = new Dictionary<string, int>
        {
            { "Default", 0 }, { "TransparentFX", 1 }, { "Ignore Raycast", 2 }, { "Water", 4 }, { "UI", 5 },
            { "poda", 8 }, { "bike", 9 }
        };

        public static int NameToLayer(string layerName)
        {
            return layers.TryGetValue(layerName, out int l) ? l : -1;
        }
    }
}

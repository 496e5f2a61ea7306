// Stand-in for the engine's component kinds (UnityEngine.Behaviour, MonoBehaviour, Animation,
// AnimationState, Animator): flags are kept; animation is visual only and plays nothing.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
    }

    public class AnimationState
    {
        public string name;
        public float speed = 1;
        public bool enabled;
        public float weight;
        public float normalizedTime;
        public float length;
        public int layer;
    }

    public class Animation : Behaviour, IEnumerable
    {
        private readonly List<AnimationState> _m_states = new List<AnimationState>();

        public IEnumerator GetEnumerator() { return _m_states.GetEnumerator(); }

        /// <summary>
        /// Always false here, unlike Unity, which reports whether the named clip is playing.
        /// </summary>
        public bool IsPlaying(string _name) { return false; }

        public bool isPlaying { get { return false; } }
        public AnimationClip clip;
        public AnimationState this[string _name] { get { return _m_states.Find(_s => _s.name == _name); } }
        public AnimationClip GetClip(string _name) { return null; }
        /// <summary>
        /// Plays nothing and always returns false, unlike Unity, which returns true when it finds
        /// and starts the clip.
        /// </summary>
        public bool Play(string _name, PlayMode _mode = PlayMode.StopSameLayer) { return false; }
        public void Stop() { }
        public void Sample() { }
    }

    public enum AnimatorControllerParameterType { Float = 1, Int = 3, Bool = 4, Trigger = 9 }

    public class AnimatorControllerParameter
    {
        public string name;
        public AnimatorControllerParameterType type;
    }

    /// <summary>Visual only: the triggers set last are kept, nothing plays.</summary>
    public class Animator : Behaviour
    {
        public float speed = 1;
        public readonly List<string> triggers = new List<string>();

        public int parameterCount { get { return 0; } }

        public AnimatorControllerParameter GetParameter(int _index) { return null; }

        public void SetTrigger(string _name) { triggers.Add(_name); }

        public void ResetTrigger(string _name) { triggers.Remove(_name); }
    }
}

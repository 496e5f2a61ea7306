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
    }

    public class Animation : Behaviour, IEnumerable
    {
        private readonly List<AnimationState> _m_states = new List<AnimationState>();

        public IEnumerator GetEnumerator() { return _m_states.GetEnumerator(); }

        public bool IsPlaying(string _name) { return false; }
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

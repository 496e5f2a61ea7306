/*
 * Base for archery units that wraps an optional Animator. The trigger and play speed are cached,
 * and setMyAnimator replays them, so callers may drive animation before a model has loaded. update
 * and discard are public entry points that forward to virtual hooks. discard runs the subclass
 * hook first, then drops the animator and its cached state.
 */
using UnityEngine;


namespace FENTEDOR.Hotfix
{
    public abstract class ArcheryGameUnitBase
    {
        private float _m_fCurAnimSpeed =  1f;   
        
        private Animator _m_aAnimator = null;
        private string _m_sCurTrigger = null;
        
        public void setMyAnimator(Animator _animator)
        {
            _m_aAnimator = _animator;
            if (_m_aAnimator != null)
            {
                if (!string.IsNullOrEmpty(_m_sCurTrigger))
                {
                    // The cached trigger fires again on every new animator, not only the first.
                    _m_aAnimator.SetTrigger(_m_sCurTrigger);
                }
                _m_aAnimator.speed = _m_fCurAnimSpeed;
            }
        }
        
        public void setAnimatorTrigger(string _trigger, bool _log = false)
        {
            _m_sCurTrigger = _trigger;
            if (_log)
            {
                Debug.LogError("========setAnimatorTrigger==========" + _trigger);
            }
            if (_m_aAnimator != null && !string.IsNullOrEmpty(_m_sCurTrigger))
            {
                _m_aAnimator.SetTrigger(_m_sCurTrigger);
            }
        }

        public void resetAllTrigger()
        {
            if (_m_aAnimator == null)
            {
                return;
            }

            AnimatorControllerParameter parameter = null;
            // Only trigger-type parameters are reset; bools, floats and ints keep their values.
            for (int i = 0; i < _m_aAnimator.parameterCount; i++)
            {
                parameter = _m_aAnimator.GetParameter(i);
                if (parameter.type == AnimatorControllerParameterType.Trigger)
                {
                    _m_aAnimator.ResetTrigger(parameter.name);
                }
            }
        }

        public void setAnimatorPlaySpeed(float _speed)
        {
            _m_fCurAnimSpeed = _speed;
            if (_m_aAnimator != null)
            {
                _m_aAnimator.speed = _m_fCurAnimSpeed;
            }
        }

        public void update()
        {
            onUpdate();
        }
        public void discard()
        {
            onDiscard();
            _m_aAnimator = null;
            // After discard the cached speed is 0, so an animator attached later stays frozen
            // until setAnimatorPlaySpeed is called.
            _m_fCurAnimSpeed = 0;
            _m_sCurTrigger = string.Empty;
        }

        protected virtual void onUpdate()
        {
        }

        protected virtual void onDiscard()
        {
        }
    }
}

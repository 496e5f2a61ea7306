using System;

namespace FENTEDOR.Hotfix
{
    /// <summary>
    /// 数据组件基类: Model 按 componentName 注册, init 时调用 _dealInit, 组件拿到数据后调用 setInitDone.
    /// </summary>
    public abstract class BaseComponent
    {
        public const string NAME = "BaseComponent";

        private bool _m_bInitDone;
        private Action<BaseComponent, bool> _m_dInitDelegate;

        public abstract string componentName { get; }

        public bool isInitDone
        {
            get { return _m_bInitDone; }
        }

        /// <summary>
        /// Runs _dealInit; the component reports through setInitDone. An exception in _dealInit
        /// ends the init as failed.
        /// </summary>
        public void init(Action<BaseComponent, bool> _initDelegate)
        {
            _m_bInitDone = false;
            _m_dInitDelegate = _initDelegate;
            try
            {
                _dealInit();
            }
            catch (Exception _e)
            {
                Debug.LogError(string.Format("{0} init failed\n{1}", componentName, _e));
                // A component that already reported done keeps that result.
                Action<BaseComponent, bool> _delegate = _m_dInitDelegate;
                _m_dInitDelegate = null;
                if (null == _delegate)
                    return;
                _onInitFail();
                _delegate(this, false);
            }
        }

        public void discard()
        {
            _m_bInitDone = false;
            _m_dInitDelegate = null;
            _onDiscard();
        }

        /// <summary>Only the first call after init counts; a repeat does nothing.</summary>
        protected void setInitDone()
        {
            if (_m_bInitDone)
                return;
            _m_bInitDone = true;
            _onInitDone();
            Action<BaseComponent, bool> _delegate = _m_dInitDelegate;
            _m_dInitDelegate = null;
            _delegate?.Invoke(this, true);
        }

        protected abstract void _dealInit();
        protected abstract void _onDiscard();
        protected abstract void _onInitDone();
        protected abstract void _onInitFail();
    }
}

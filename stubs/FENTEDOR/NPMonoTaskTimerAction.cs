// Stand-in for the client's repeating timer (FENTEDOR.NPMonoTaskTimerAction): calls its action
// every interval seconds of the host clock until it is discarded.
using System;
using ALPackage;

namespace FENTEDOR
{
    public class NPMonoTaskTimerAction
    {
        private readonly Action _m_dAction;
        private readonly float _m_fInterval;
        private bool _m_bDiscard;

        private NPMonoTaskTimerAction(Action _action, float _interval)
        {
            _m_dAction = _action;
            _m_fInterval = _interval;
        }

        public static NPMonoTaskTimerAction makeFrameTask(Action _action, float _interval)
        {
            NPMonoTaskTimerAction task = new NPMonoTaskTimerAction(_action, _interval);
            ALMonoTaskMgr.instance.schedule(_interval, task._run);
            return task;
        }

        private void _run()
        {
            if (_m_bDiscard)
                return;
            ALMonoTaskMgr.instance.schedule(_m_fInterval, _run);
            _m_dAction?.Invoke();
        }

        public void discard() { _m_bDiscard = true; }

        public void setDisable() { _m_bDiscard = true; }
    }
}

// Stand-in for the client's ALPackage.ALStepCounter: counts done steps and calls back once all
// of them are done.
using System;

namespace ALPackage
{
    public class ALStepCounter
    {
        private int _m_iTotalCount;
        private int _m_iDoneCount;
        private Action _m_dAllDoneDelegate;

        public void resetAll()
        {
            _m_iTotalCount = 0;
            _m_iDoneCount = 0;
            _m_dAllDoneDelegate = null;
        }

        public int totalStep { get { return _m_iTotalCount; } }

        public void chgTotalStepCount(int _count) { _m_iTotalCount += _count; }

        public void regAllDoneDelegate(Action _delegate) { _m_dAllDoneDelegate += _delegate; }

        public void addDoneStepCount()
        {
            _m_iDoneCount++;
            if (_m_iDoneCount == _m_iTotalCount)
                _m_dAllDoneDelegate?.Invoke();
        }
    }
}

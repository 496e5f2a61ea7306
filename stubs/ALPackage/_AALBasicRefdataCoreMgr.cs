// Stand-in for the client's ALPackage._AALBasicRefdataCoreMgr: builds the load list once, inits
// every table, reports a failed one, and calls back when all of them are done.
using System;
using System.Collections.Generic;

namespace ALPackage
{
    public abstract class _AALBasicRefdataCoreMgr
    {
        private List<_IALInitRefObj> _m_lLoadList;
        private int _m_iRemainCount;
        private Action _m_dDoneDelegate;

        protected abstract void _initLoadList(List<_IALInitRefObj> _list);
        protected abstract void _onRefInitFail(Type _class, _IALInitRefObj _obj);
        protected abstract void _onInitAllRefCore();

        public void InitAllRefCore(Action _doneDelegate)
        {
            if (null == _m_lLoadList)
            {
                _m_lLoadList = new List<_IALInitRefObj>();
                _initLoadList(_m_lLoadList);
            }
            _m_dDoneDelegate = _doneDelegate;
            _m_iRemainCount = _m_lLoadList.Count + 1;
            foreach (_IALInitRefObj obj in _m_lLoadList.ToArray())
                obj.init(_onOneDone, _onRefInitFail);
            _onOneDone();
        }

        private void _onOneDone()
        {
            if (--_m_iRemainCount != 0)
                return;
            _onInitAllRefCore();
            _m_dDoneDelegate?.Invoke();
        }
    }
}

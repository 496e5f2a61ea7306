/*
 * A tab button that carries an EPuzzleTabType and reports its clicks to a callback that can be
 * assigned.
 */
using System;
using Hotfix;
using Hotfix.HotfixEnum;
using UnityEngine;

namespace FENTEDOR.Hotfix
{
    public class GUIPuzzleTypeTab : _ATGGUIWndTabItem<GGUIMonoCommonTab>
    {
        private EPuzzleTabType    _m_eTabType;
        private Action<GUIPuzzleTypeTab> _m_dClickButton;

        public Action<GUIPuzzleTypeTab> onClickButton { set { _m_dClickButton = value; } get { return _m_dClickButton; } }
        public EPuzzleTabType tabType { get { return _m_eTabType; } }

        public GUIPuzzleTypeTab(GGUIMonoCommonTab _wnd, EPuzzleTabType _tabType) : base(_wnd)
        {
            _m_eTabType     = _tabType;
            _m_dClickButton = null;

            // initWnd runs only after the tab type and the cleared callback are in place.
            this.initWnd();
        }

        protected override void _onDiscard()
        {
            base._onDiscard();

            // The callback is dropped on discard, so the tab no longer holds its listener.
            _m_dClickButton = null;
        }

        protected override void _onClickSelectButton(GameObject _go)
        {
            // Passes the tab itself, so one handler shared by several tabs can tell them apart
            // through tabType. With no callback set, a click does nothing.
            if (null != _m_dClickButton)
                _m_dClickButton(this);
        }

    }
}

/*
 * Wraps one tab widget of the mountain make window and remembers which tab type it stands for. A
 * click on its select button goes to one settable callback that receives the tab itself, and the
 * owner reads tabType to pick the page to show.
 */
using System;
using ALPackage;
using UnityEngine;

namespace FENTEDOR.Hotfix
{
    public class GUIMountainMakeTab : _ATGGUIWndTabItem<GGUIMonoCommonTab>
    {
        private EMountainMakeTabType _m_eTabType;                           // 模式类型
        private Action<GUIMountainMakeTab> _m_dClickButton;                // 发生点击回调
        
        public Action<GUIMountainMakeTab> onClickButton
        {
            get
            {
                return _m_dClickButton;
            }
            set
            {
                _m_dClickButton = value;
            }
        }

        public EMountainMakeTabType tabType
        {
            get { return _m_eTabType; }
        }
        
        public GUIMountainMakeTab(GGUIMonoCommonTab _wnd, EMountainMakeTabType _tabType) : base(_wnd)
        {
            _m_eTabType = _tabType;
            _m_dClickButton = null;
            initWnd();
        }

        protected override void _onDiscard()
        {
            base._onDiscard();
            // The callback is cleared after the base discard so the tab no longer holds the
            // owner's handler.
            _m_dClickButton = null;
        }

        protected override void _onClickSelectButton(GameObject _go)
        {
            if (_m_dClickButton != null)
            {
                _m_dClickButton(this);
            }
        }
    }
}

/*
 * A tab button tied to one fruit id. Clicking its select button calls onClickButton with the tab
 * itself, so the listener can read fruitId to tell which fruit was picked.
 */
using ALPackage;
using FENTEDOR;
using System;
using UnityEngine;

namespace FENTEDOR.Hotfix
{
    public class GUIFruitShopTab : _ATGGUIWndTabItem<GGUIMonoCommonTab>
    {
        private long _m_fruitId;

        private Action<GUIFruitShopTab> _m_dClickButton;
        public Action<GUIFruitShopTab> onClickButton
        {
            get { return _m_dClickButton; }
            set { _m_dClickButton = value; }
        }

        public long fruitId
        {
            get { return _m_fruitId; }
        }

        public GUIFruitShopTab(GGUIMonoCommonTab _wnd, long _fruitId)
            : base(_wnd)
        {
            _m_fruitId = _fruitId;
            _m_dClickButton = null;

            initWnd();
        }

        protected override void _onDiscard()
        {
            base._onDiscard();
            // Clearing the callback on discard means a discarded tab no longer calls back into its
            // listener.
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

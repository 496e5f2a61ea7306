/*
 * Pairs a tab selector with an item slot inside one skin and exposes both child windows for the
 * host to drive. Both are bound when initialisation completes, which the constructor starts. Each
 * wrapper is created only if its component was found, so either accessor can return null.
 * Discarding this window discards both children.
 */
using UnityEngine;
using FENTEDOR.CustomUI;

namespace FENTEDOR.Hotfix
{
    public class GUIWndCommonItemTab : NPGGUISubWndCustom
    {
        public GGUIMonoCommonTab tabSelect;
        public GGUIMonoCommonItem monoItem;

        private GGUIWndCommonTab _m_wTabSelect;
        private GGUIWndCommonItem _m_wItem;

        /// <summary>
        /// Callers show, select and fill these children directly, because this window's own show
        /// and hide hooks do nothing.
        /// </summary>
        public GGUIWndCommonTab selectTabWnd { get { return _m_wTabSelect; } }
        public GGUIWndCommonItem itemWnd { get { return _m_wItem; } }

        public GUIWndCommonItemTab(GUIMonoSkin _wnd) : base(_wnd)
        {
            this.initWnd();
        }

        protected override void _onShowWnd()
        {

        }

        protected override void _onHideWnd()
        {

        }

        protected override void _onReset()
        {

        }

        protected override void _onDiscard()
        {
            if (null != _m_wTabSelect)
                _m_wTabSelect.discard();
            _m_wTabSelect = null;
            if (null != _m_wItem)
                _m_wItem.discard();
            _m_wItem = null;
        }

        protected override void _onWndInitDone()
        {
            base._onWndInitDone();
            this.tabSelect = base.wnd.GetSingleProperty("tabSelect") as GGUIMonoCommonTab;
            this.monoItem = base.wnd.GetSingleProperty("monoItem") as GGUIMonoCommonItem;
            if (null != this.tabSelect)
                this._m_wTabSelect = new GGUIWndCommonTab(this.tabSelect);
            if (null != this.monoItem)
                this._m_wItem = new GGUIWndCommonItem(this.monoItem);
        }
    }
}

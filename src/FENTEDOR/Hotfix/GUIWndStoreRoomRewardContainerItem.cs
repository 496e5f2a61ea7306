/*
 * Shows one reward row: a common item widget plus an extra marker GameObject. Its skin lookups run
 * in _onWndInitDone, and unlike the other row classes here, its constructor does not call initWnd
 * itself. setInfo draws the item and turns the marker on or off.
 */
using ALPackage;
using FENTEDOR.CustomUI;
using UnityEngine;
using CommonEnum;

namespace FENTEDOR.Hotfix
{
    public class GUIWndStoreRoomRewardContainerItem : NPGGUISubWndCustom
    {
        public GameObject goItem;
        public GGUIMonoCommonItem commonItem;

        /// <summary>
        /// 一定掉扩展显示
        /// </summary>
        public GameObject goExtShow;

        private GGUIWndCommonItem _m_wItemWnd;

        public GUIWndStoreRoomRewardContainerItem (GUIMonoSkin _wnd) : base(_wnd)
        {
            
        }

        protected override void _onShowWnd()
        {
        }

        protected override void _onHideWnd()
        {
        }

        protected override void _onReset()
        {
            if (_m_wItemWnd != null)
            {
                _m_wItemWnd.resetWnd();
            }
        }
        protected override void _onDiscard()
        {
            if (_m_wItemWnd != null)
            {
                _m_wItemWnd.discard();
            }
            _m_wItemWnd = null;
        }
        protected override void _onWndInitDone()
        {
            base._onWndInitDone();

            this.goItem = wnd.GetSingleProperty("goItem") as GameObject;
            this.commonItem = this.wnd.GetSingleProperty("commonItem") as GGUIMonoCommonItem;
            this.goExtShow = this.wnd.GetSingleProperty("goExtShow") as GameObject;

            if (null != this.commonItem)
            {
                this._m_wItemWnd = new GGUIWndCommonItem(this.commonItem);
            }
        }

        public void setInfo(ItemShowData _itemShow, bool _isNeed)
        {
            // A null reward leaves the row as it was, marker included.
            if(null == _itemShow)
            {
                return;
            }

            // Drawing is skipped when the skin lacks commonItem, but the marker is still set.
            if (_m_wItemWnd != null)
            {
                _m_wItemWnd.showWnd();
                _m_wItemWnd.setItemInfo(_itemShow);
            }

            // _isNeed comes from the container's certain-drop match, so the marker shows only for
            // rewards matched against the certain-drop list.
            goExtShow.setGameObjEnable(_isNeed);
        }
    }
}

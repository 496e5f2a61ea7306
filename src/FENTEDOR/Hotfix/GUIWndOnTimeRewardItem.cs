/*
 * A pooled reward entry for the timed gift list. It wraps a GUIMonoSkin, reads its child
 * references when initialization completes and, when a commonItemMono is present, drives an inner
 * GGUIWndCommonItem. Show, hide, reset and discard are passed on to that inner item, and setInfo
 * fills it and styles it by status. The constructor calls initWnd itself.
 */
namespace FENTEDOR.Hotfix
{
    using ALPackage;
    using CustomUI;
    using UnityEngine;

    /// <summary>
    /// 每日限时奖励条目
    /// </summary>
    public class GUIWndOnTimeRewardItem : NPGGUISubWndCustom
    {
        public GGUIMonoCommonItem commonItemMono;
        public GameObject btnClick;
        public GameObject goItem;
        public GameObject[] canRewardShow;
        public GameObject[] hasRewardShow;

        /// <summary>
        /// Null when the skin has no commonItemMono; every method here then skips it.
        /// </summary>
        GGUIWndCommonItem _m_wRewardItem;
        public GUIWndOnTimeRewardItem(GUIMonoSkin _wnd) : base(_wnd)
        {
            initWnd();
        }

        protected override void _onShowWnd()
        {
            if (null != _m_wRewardItem)
            {
                _m_wRewardItem.showWnd();
            }
        }

        protected override void _onHideWnd()
        {
            if (null != _m_wRewardItem)
            {
                _m_wRewardItem.hideWnd();
            }
        }

        protected override void _onReset()
        {
            if (null != _m_wRewardItem)
            {
                _m_wRewardItem.resetWnd();
            }
        }

        protected override void _onDiscard()
        {
            if (null != _m_wRewardItem)
            {
                _m_wRewardItem.discard();
            }
            // Nulled after discard, so any later show, hide or reset call skips it.
            _m_wRewardItem = null;
        }

        protected override void _onWndInitDone()
        {
            base._onWndInitDone();
            commonItemMono = wnd.GetSingleProperty("commonItemMono") as GGUIMonoCommonItem;
            btnClick = wnd.GetSingleProperty("btnClick") as GameObject;
            goItem = wnd.GetSingleProperty("goItem") as GameObject;
            canRewardShow = wnd.GetMultipleProperty("canRewardShow", typeof(GameObject)) as GameObject[];
            hasRewardShow = wnd.GetMultipleProperty("hasRewardShow", typeof(GameObject)) as GameObject[];
            if (commonItemMono != null)
            {
                // Only created when the skin provides commonItemMono.
                _m_wRewardItem = new GGUIWndCommonItem(commonItemMono);
            }
        }

        /// <summary>
        /// CAN_REWARD shows the item highlighted and not grayed; any other status, such as NORMAL,
        /// shows it grayed and not highlighted.
        /// </summary>
        public void setInfo(Common.Common_ItemInfo _commonItem, EOnTimeStatus _status)
        {
            if(null != _m_wRewardItem)
            {
                // Passes null as the second argument, and shows the inner item each time it is
                // filled, separately from the outer entry's show.
                _m_wRewardItem.setItemInfo(_commonItem, null);
                _m_wRewardItem.showWnd();
                if(_status == EOnTimeStatus.CAN_REWARD)
                {
                    _m_wRewardItem.setHighlight(true);
                    _m_wRewardItem.setGray(false);
                }
                else
                {
                    _m_wRewardItem.setHighlight(false);
                    _m_wRewardItem.setGray(true);
                }
            }
        }
    }
}

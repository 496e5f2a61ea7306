/*
 * One revealed cell in the roll reward window. It shows a common item and at most one badge for
 * the buff of the roll that produced it. The constructor calls `initWnd`, so the item display and
 * the badges are bound as soon as the cell is created. `setInfo` is the only way to update the
 * cell, and the owning window calls it each time it reuses the cell from its pool.
 */
using ALPackage;
using Common;
using Hotfix.HotfixEnum;
using UnityEngine;
using UnityEngine.UI;

namespace FENTEDOR.Hotfix
{
    public class GUIWndPuzzleRollRewardItem : NPGGUISubWndCustom
    {
        public GGUIMonoCommonItem
            goCommonItem; //普通底框

        public GameObject goItem; //道具父节点
        public GameObject doubleShow; //双倍
        public GameObject luckShow; //好运
        public GameObject selectShow; //任选

        private GGUIWndCommonItem _m_wItemWnd; //！道具wnd

        public
            GUIWndPuzzleRollRewardItem(
            GUIMonoSkin _wnd) :
            base(_wnd)
        {
            this.initWnd();
        }

        protected override void _onShowWnd()
        {

        }

        protected override void _onHideWnd()
        { }

        /// <summary>
        /// Resets the inner item display along with this cell.
        /// </summary>
        protected override void _onReset()
        {
            if (_m_wItemWnd != null)
                _m_wItemWnd.resetWnd();
        }

        protected override void _onDiscard()
        {
            if (_m_wItemWnd != null)
                _m_wItemWnd.discard();
            _m_wItemWnd = null;

        }

        protected override void _onWndInitDone()
        {
            base._onWndInitDone();
            goCommonItem = wnd.GetSingleProperty("goCommonItem") as GGUIMonoCommonItem;
            goItem = wnd.GetSingleProperty("goItem") as GameObject;
            doubleShow = wnd.GetSingleProperty("doubleShow") as GameObject;
            luckShow = wnd.GetSingleProperty("luckShow") as GameObject;
            selectShow = wnd.GetSingleProperty("selectShow") as GameObject;
            if (null != goCommonItem)
            {
                _m_wItemWnd = new GGUIWndCommonItem(goCommonItem);
            }
        }

        public void setInfo(Common_ItemInfo _commonItem, EPuzzleBuffType _buffType)
        {
            // A null item returns before the badges are touched, so a reused cell would keep its
            // earlier badge.
            if (_commonItem == null)
            {
                return;
            }
            if (_m_wItemWnd != null)
            {
                _m_wItemWnd.showWnd();
                _m_wItemWnd.setItemInfo(_commonItem);
            }
            // All badges are hidden first, because a pooled cell may still show a badge from its
            // last use. DOUBLE, ADD_WEIGHT and EXCLUDE_ITEM each turn one badge back on, and any
            // other buff type leaves all three hidden.
            ALUGUICommon.setGameObjEnable(doubleShow, false);
            ALUGUICommon.setGameObjEnable(luckShow, false);
            ALUGUICommon.setGameObjEnable(selectShow, false);
            if (_buffType == EPuzzleBuffType.DOUBLE)
            {
                ALUGUICommon.setGameObjEnable(doubleShow, true);
            }
            else if (_buffType == EPuzzleBuffType.ADD_WEIGHT)
            {
                ALUGUICommon.setGameObjEnable(luckShow, true);
            }
            else if (_buffType == EPuzzleBuffType.EXCLUDE_ITEM)
            {
                ALUGUICommon.setGameObjEnable(selectShow, true);
            }
        }
    }
}

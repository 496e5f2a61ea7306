/*
 * Shows one row for a stage reward unlocked from the archery bag. setInfo looks up the stage
 * record by the reward's stage id, writes a translated title holding the stage name and the open
 * count, and passes the reward's item list to a shared item container. The container is built in
 * _onWndInitDone when its skin resolves, reset on hide and reset, and discarded with the window.
 */
using System.Collections.Generic;
using ALPackage;
using Hotfix;
using Hotfix.HotfixCommon;
using FENTEDOR.CustomUI;
using UnityEngine;
using UnityEngine.UI;

namespace FENTEDOR.Hotfix
{
    /// <summary>
    /// "入袋，XX关卡奖励已开启（x/XXX）"
    /// </summary>
    public class GGUIWndArcheryGetStageRewardItem : NPGGUISubWndCustom
    {
        public TextEx txtTitle;
        public GUIMonoSkin itemContainer;

        GUIWndCommonItemContainer _m_itemContainer;
        private List<ItemShowData> _m_itemList;

        public GGUIWndArcheryGetStageRewardItem(GUIMonoSkin _wnd)
            : base(_wnd)
        {
            initWnd();
        }

        protected override void _onShowWnd()
        {
        }

        protected override void _onHideWnd()
        {
            // Clears the items the container shows but keeps the container for the next setInfo.
            if(_m_itemContainer != null)
            {
                _m_itemContainer.resetWnd();
            }
        }

        protected override void _onReset()
        {
            if(_m_itemContainer != null)
            {
                _m_itemContainer.resetWnd();
            }
        }

        protected override void _onDiscard()
        {
            if(_m_itemContainer != null)
            {
                _m_itemContainer.discard();
            }
            _m_itemContainer = null;
        }

        protected override void _onWndInitDone()
        {
            base._onWndInitDone();

            txtTitle = wnd.GetSingleProperty("txtTitle") as TextEx;

            itemContainer = wnd.GetSingleProperty("itemContainer") as GUIMonoSkin;
            if(itemContainer != null)
            {
                _m_itemContainer = new GUIWndCommonItemContainer(itemContainer);
            }
        }

        /// <summary>
        /// 设置数据
        /// </summary>
        /// <param name="_data"></param>
        public void setInfo(Archery_Reward _data)
        {
            // Null data leaves the row unchanged.
            if(_data == null)
            {
                return;
            }

            // A missing stage record logs an error and returns before the title or the items
            // change.
            ArcheryStageRefObj refObj = HotfixRefdataCoreMgr.instance.archeryStageCore.getRef(_data.getStageId());
            if(refObj == null)
            {
                Debug.LogError("找不到ArcheryStageRefObj, stageId:  " + _data.getStageId());
                return;
            }

            //"入袋，XX关卡奖励已开启（x/XXX）"
            ALUGUICommon.setLabelTxt(txtTitle,
                                     WCGSingleton<TextTranslate>.instance.getLanguage("#1_archery_bagRewardStep_tip",
                                                                                        WCGSingleton<TextTranslate>.instance.getLanguage(refObj.name),
                                                                                        _data.getOpenCount()));

            // The container is shown before its data is set. When its skin never resolved, only
            // the title is updated.
            if(_m_itemContainer != null)
            {
                _m_itemContainer.showWnd();
                _m_itemContainer.setShowData(_data.getItemList());
            }
        }
    }
}

/*
 * Shows one row describing an archery stage. setInfo writes the translated stage name and a target
 * score traced through the stage's normal instance and that instance's enemy record. It also shows
 * a preview of the stage's spoils reward in a shared item container. The container is built in
 * _onWndInitDone, reset on hide and reset, and discarded with the window.
 */
using System.Collections.Generic;
using ALPackage;
using Hotfix;
using FENTEDOR.CustomUI;
using UnityEngine;
using UnityEngine.UI;

namespace FENTEDOR.Hotfix
{
    public class GUIWndArcheryStageRewardItem : NPGGUISubWndCustom
    {
        public GUIMonoSkin itemContainer;
        public TextEx txtStageName;
        public TextEx txtTargetScore;

        GUIWndCommonItemContainer _m_itemContainer;
        /// <summary>
        /// Stage last passed to setInfo, stored even when null.
        /// </summary>
        ArcheryStageRefObj _m_stageRefObj;
        /// <summary>
        /// Reused across setInfo calls: cleared rather than reallocated.
        /// </summary>
        private List<ItemShowData> _m_itemList;

        public GUIWndArcheryStageRewardItem(GUIMonoSkin _wnd)
            : base(_wnd)
        {
            initWnd();
        }

        protected override void _onShowWnd()
        {
        }

        protected override void _onHideWnd()
        {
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

            itemContainer = wnd.GetSingleProperty("itemContainer") as GUIMonoSkin;
            txtStageName = wnd.GetSingleProperty("txtStageName") as TextEx;
            txtTargetScore = wnd.GetSingleProperty("txtTargetScore") as TextEx;

            if(itemContainer != null)
            {
                _m_itemContainer = new GUIWndCommonItemContainer(itemContainer);
            }
        }

        public void setInfo(ArcheryStageRefObj _stageRefObj)
        {
            _m_stageRefObj = _stageRefObj;
            if(_m_stageRefObj == null)
            {
                return;
            }

            ALUGUICommon.setLabelTxt(txtStageName, WCGSingleton<TextTranslate>.instance.getLanguage(_m_stageRefObj.name));

            // Stays 0 when either the stage instance or the enemy record is missing, so the tip
            // still renders.
            int score = 0;
            ArcheryStageInstanceRefObj refObj = HotfixRefdataCoreMgr.instance.archeryStageInstanceCore.getRef(_m_stageRefObj.normal_stage_ins_id);
            if(refObj != null)
            {
                // The instance's enemy_score field is the key into the enemy instance table. The
                // displayed target is that enemy's kill_score.
                ArcheryEnemyInstanceRefObj enemy = HotfixRefdataCoreMgr.instance.archeryEnemyInstanceCore.getRef(refObj.enemy_score);
                if(enemy != null)
                {
                    score = enemy.kill_score;
                }
            }
            // "玩家需要以至少<color=#ed3339ff>{0} 分</color>的得分清空本轮目标以完成关卡。"
            ALUGUICommon.setLabelTxt(txtTargetScore, WCGSingleton<TextTranslate>.instance.getLanguage("#1_archery_targetScore_tip", score));

            //设置掉落
            if(_m_itemList == null)
            {
                _m_itemList = new List<ItemShowData>();
            }
            else
            {
                _m_itemList.Clear();
            }

            // The stage's spoils id selects the reward. A missing reward returns after the name
            // and score are set, without touching the container.
            RewardRefObj reward = GRefdataCoreMgr.instance.rewardMap.getRef(_m_stageRefObj.spoils);
            if(reward == null)
            {
                return;
            }
            // The preview items are copied into the reused list before it is passed to the
            // container.
            _m_itemList.AddRange(reward.getPreviewItemList());

            if(_m_itemContainer != null)
            {
                _m_itemContainer.showWnd();
                _m_itemContainer.setShowData(_m_itemList);
            }
        }

    }
}

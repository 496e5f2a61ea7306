/*
 * Runs the fruit activity panel as a sub-window under a parent transform. It shows the player's
 * fruit energy as count/max and opens either the cut-fruit game or the market. On show it sends a
 * tracking report, draws the energy and starts a timer task that redraws it and updates the energy
 * red point; hide and discard stop that task. The game button needs the activity to be running,
 * while the market also opens after the activity has ended.
 */
using ALPackage;
using System;
using UnityEngine;
using UnityEngine.UI;
using WCG;

namespace FENTEDOR.Hotfix
{
    public class GUIWndGeneralActivityFruits : NPGGUIPrefabSubWndCustom
    {
        public GameObject btnCutFruit;
        public GameObject btnMarket;
        public TextEx txtPower;
        /// <summary>
        /// Recurring task that drives _refreshPower. At most one exists at a time, because starting
        /// a new one discards the old one first.
        /// </summary>
        private NPMonoTaskTimerAction _m_ftTimerTask;

        public GUIWndGeneralActivityFruits(string _monoAssetPath, string _monoObjName, Transform _parent) : base(_monoAssetPath, _monoObjName, _parent)
        {
        }

        private void _initUpdateTaskRed()
        {
            this._discardUpdateTask();
            this._m_ftTimerTask = NPMonoTaskTimerAction.makeFrameTask(new Action(this._refreshPower), 1f);
        }

        private void _onBtnCutFruit(GameObject _go)
        {
            CommonActivityInfo activityInfo = NPPlayer.instance.commonActivityComponent.getActivityInfo(HotfixConst.FRUITS_ACTIVITY_ID);
            // Missing activity info is treated the same as an activity that is over.
            if ((activityInfo == null) || (activityInfo.ActivityStatus != EActivityStatus.Running))
            {
                _AT_AdditionUIScene<GUIAddSceneCenterTip>.instance.showTextTranslate("#1_activity_is_over");
            }
            else
            {
                // The node's delegate requests the activity's simple rank info. It reads the
                // activity info again when it runs, instead of reusing the one checked here.
                NPGUIQueueMgr.instance.AddNode(new NPGGUICustomWndQueueNode("gui/act/festival.unity3d", "win_activity_festival_gather_cut_fruit_game", EALUIWndLayer.B_WINDOW_LAYER, null, 0L, delegate {
                    CommonActivityInfo info = NPPlayer.instance.commonActivityComponent.getActivityInfo(HotfixConst.FRUITS_ACTIVITY_ID);
                    if ((info != null) && (info.ActivityMainRef != null))
                    {
                        NPPlayer.instance.commonRankComp.reqSimpleRankInfo((int) info.ActivityMainRef.rank_id);
                    }
                }, true, false, false, true));
            }
        }

        private void _onBtnMarket(GameObject _go)
        {
            CommonActivityInfo activityInfo = NPPlayer.instance.commonActivityComponent.getActivityInfo(HotfixConst.FRUITS_ACTIVITY_ID);
            // The market accepts Running or End. Any other status, or missing info, shows the
            // "activity is over" tip.
            if ((activityInfo == null) || ((activityInfo.ActivityStatus != EActivityStatus.Running) && (activityInfo.ActivityStatus != EActivityStatus.End)))
            {
                _AT_AdditionUIScene<GUIAddSceneCenterTip>.instance.showTextTranslate("#1_activity_is_over");
            }
            else
            {
                NPGUIQueueMgr.instance.AddNode(new NPGGUICustomWndQueueNode("gui/act/festival.unity3d", "win_activity_festival_gather_cut_fruit_make", EALUIWndLayer.NORMAL_LAYER, null, 0L, null, true, false, false, true));
            }
        }

        protected override void _onDiscard()
        {
            this._discardUpdateTask();
        }

        protected override void _onHideWnd()
        {
            WCGSingleton<EvenTrackingListener>.instance.sendStepReport(HotFixEvenConst.RAMADAN_FRUITS_PLAY_CLOSE, "斋月活动水果游戏窗口退出", true);
            this._discardUpdateTask();
        }

        protected override void _onReset()
        {
        }

        protected override void _onShowWndMG()
        {
            WCGSingleton<EvenTrackingListener>.instance.sendStepReport(HotFixEvenConst.RAMADAN_FRUITS_PLAY, "斋月活动水果游戏窗口", true);
            // For example, Count 3 and MaxCount 10 give "3/10", which is passed as the key to
            // getLanguage with no arguments.
            PlayerLazyCDInfo lazyCDInfo = NPPlayer.instance.lazyCdComp.getLazyCDInfo(HotfixConst.FRUIT_ENERGY_LAZY, 0x0L);
            if (lazyCDInfo != null)
            {
                long count = lazyCDInfo.Count;
                long maxCount = lazyCDInfo.MaxCount;
                ALUGUICommon.setLabelTxt(this.txtPower, WCGSingleton<TextTranslate>.instance.getLanguage($"{count}/{maxCount}", new object[0]));
            }
            // The label is drawn here first, so it is not blank before the task's first refresh.
            this._initUpdateTaskRed();
        }

        protected override void _onWndInitDoneMG()
        {
            base._onWndInitDoneMG();
            this.btnCutFruit = base.wnd.GetSingleProperty("btnCutFruit") as GameObject;
            this.btnMarket = base.wnd.GetSingleProperty("btnMarket") as GameObject;
            this.txtPower = base.wnd.GetSingleProperty("txtPower") as TextEx;
            MGUtil.combineBtnClick(this.btnCutFruit, new Action<GameObject>(this._onBtnCutFruit), false);
            MGUtil.combineBtnClick(this.btnMarket, new Action<GameObject>(this._onBtnMarket), false);
        }

        private void _refreshPower()
        {
            PlayerLazyCDInfo lazyCDInfo = NPPlayer.instance.lazyCdComp.getLazyCDInfo(HotfixConst.FRUIT_ENERGY_LAZY, 0x0L);
            if (lazyCDInfo != null)
            {
                long count = lazyCDInfo.Count;
                long maxCount = lazyCDInfo.MaxCount;
                ALUGUICommon.setLabelTxt(this.txtPower, WCGSingleton<TextTranslate>.instance.getLanguage($"{count}/{maxCount}", new object[0]));
            }
            // The red point limit is updated on each refresh, even when no energy info was found.
            ModelUtil.generalFruitComponent.setPowerRedLimit();
        }

        private void _discardUpdateTask()
        {
            if (this._m_ftTimerTask != null)
            {
                this._m_ftTimerTask.discard();
            }
            this._m_ftTimerTask = null;
        }
    }
}

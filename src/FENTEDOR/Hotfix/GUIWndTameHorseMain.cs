/*
 * Entry window of the tame-horse activity: shows the player's rank and score and opens the game
 * screen. Labels are filled from the component's current values at init and again when the rank
 * request made on show answers. The game button opens the game only while the activity is open,
 * behind a cloud transition.
 */
using ALPackage;
using UnityEngine;
using UnityEngine.UI;

namespace FENTEDOR.Hotfix
{
    public class GUIWndTameHorseMain : NPGGUIWndCustom
    {
        #region prop

        #region constructed

        public TextEx txtRank;
        public TextEx txtScore;
        public GameObject btnGame;

        #endregion

        #endregion

        public GUIWndTameHorseMain(string _monoAssetPath, string _monoObjName, EALUIWndLayer _layer = EALUIWndLayer.E_UI_WND_LAYER_TOP_FIRST) : base(_monoAssetPath, _monoObjName, _layer)
        {
        }

        #region life cycle

        protected override void _onShowWnd(object _customParam)
        {
            WCGSingleton<EvenTrackingListener>.instance.sendStepReport(HotFixEvenConst.TAME_HORSE_MAIN, "驯马系统主窗口", true);

            // The flag is cleared before queuing, so the activity info is queued only on the first
            // show while it stays false.
            if (HotfixData.instance.isFirstEnterHours)
            {
                HotfixData.instance.isFirstEnterHours = false;
                NPGUIQueueMgr.instance.AddNode(new GQueueCommonActivityInfo(HotfixConst.TAME_HORSE_ACTIVITY_ID));
            }

            // _refreshRankScore is passed as the callback that refreshes the labels with the new
            // rank and score.
            ModelUtil.tameHorseComponent.reqActivityRankScore(_refreshRankScore);
        }

        protected override void _onHideWndMG()
        {
            WCGSingleton<EvenTrackingListener>.instance.sendStepReport(HotFixEvenConst.TAME_HORSE_MAIN_CLOSE, "驯马系统主窗口退出", true);
        }

        protected override void _onReset()
        {
        }

        protected override void _onDiscard()
        {
        }

        protected override void _onWndInitDoneMG()
        {
            base._onWndInitDoneMG();

            #region geted prop

            txtRank = wnd.GetSingleProperty("txtRank") as TextEx;
            txtScore = wnd.GetSingleProperty("txtScore") as TextEx;
            btnGame = wnd.GetSingleProperty("btnGame") as GameObject;

            #endregion

            // Fills the labels with whatever the component holds now, before any answer to the
            // rank request.
            _refreshRankScore();

            MGUtil.combineBtnClick(btnGame, _onBtnGame);
        }

        #endregion

        private void _refreshRankScore()
        {
            int tmpRank = ModelUtil.tameHorseComponent.rank;
            // Ranks above 999 and unranked values of 0 or below both show "999+"; e.g. 1500 and 0
            // give "999+", while 42 shows "42".
            if(tmpRank > 999 || tmpRank <= 0)
            {
                ALUGUICommon.setLabelTxt(txtRank, string.Format("{0}+", 999));
            }
            else
            {
                ALUGUICommon.setLabelTxt(txtRank, tmpRank);
            }

            ALUGUICommon.setLabelTxt(txtScore, ModelUtil.tameHorseComponent.score);
        }

        private void _onBtnGame(GameObject _noUse)
        {
            var tmpActivityInfo = NPPlayer.instance.commonActivityComponent.getActivityInfo(HotfixConst.TAME_HORSE_ACTIVITY_ID);

            // A missing activity or any status other than open shows the tip and queues nothing.
            if(tmpActivityInfo == null || tmpActivityInfo.ActivityStatus != EActivityStatus.ACTIVITY_STATUS_OPEN)
            {
                GUIAddSceneCenterTip.instance.showTextTranslate("#1_activity_is_over");
                return;
            }

            // The game window is queued from inside the cloud transition's callback instead of
            // immediately.
            GUIAddSceneCloudBridge.instance.showCloudBridge(() =>
            {
                NPGUIQueueMgr.instance.AddNode(new NPGGUIMainSceneMainCustomWndQueueNode("gui/act/tame.unity3d", "win_tame_horse", EALUIWndLayer.E_UI_WND_LAYER_TOP_FIRST, null, 1200001, true, false));
            });
        }
    }
}

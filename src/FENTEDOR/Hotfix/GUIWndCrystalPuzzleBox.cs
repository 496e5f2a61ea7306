/*
 * Shows the first crystal puzzle treasure box: its countdown, the number of helping players, the
 * invite button state and the box reward preview. Show registers two message handlers, takes the
 * first box from the puzzle component, starts a repeating refresh task and fills the texts. Hide
 * unregisters the handlers and stops the task. Box update messages refetch the first box and
 * redraw, and a help reply shows a tip. The info button opens a help-list window with the current
 * box.
 */
using ALPackage;
using UnityEngine;
using MG.CustomUI;
using UnityEngine.UI;
using Hotfix;

namespace FENTEDOR.Hotfix
{
    // 以下是工厂类相关
    public class GUIWndCrystalPuzzleBox_Factory : ICustomWndFactory
	{
		public NPGGUIWndCustom createWnd(string _assetPath, string _objName, EALUIWndLayer _layer)
		{
			return new GUIWndCrystalPuzzleBox(_assetPath, _objName, _layer);
		}
	}

	public class GUIWndCrystalPuzzleBox : NPGGUIWndCustom
	{
		// GUIMonoSkin 自动绑定(修改后重新生成会自动更新)
		public GUIMonoSkin monoItemContainer;
		public TextEx txtTime;
		public TextEx txtHelpCount;
		public GameObject btnInvitation;
		public TextEx txtBtn;
		public Image grayImg;
		public TextEx desc;
		public GameObject btnInfo;
		public TextEx txtboxCountDesc;

		private GUIWndCommonItemContainer _m_wRewardContainer;
		/// <summary>
		/// The box being shown; it is refetched on each show and on every box update message, and
		/// it is null when the component has no box.
		/// </summary>
		private PuzzleTreasureBox _m_puzzleTreasureBox;
        /// <summary>
        /// At most one refresh timer exists, because starting a new one always disposes the old one
        /// first.
        /// </summary>
        private NPMonoTaskTimerAction _m_refreshBoxTimerTask;

		public GUIWndCrystalPuzzleBox(string _monoAssetPath, string _monoObjName, EALUIWndLayer _layer = EALUIWndLayer.MSGBox):base(_monoAssetPath, _monoObjName, _layer)
		{}

		protected override void _onShowWnd(object _customParam)
		{
            // The handlers are registered before the null-box early return, so hide always has a
            // matching registration to remove.
            ALMsgSys.RegisterMsg((int)_ENetMsgID_define.SC_PUZZLE_TREASURE_BOX_UPDATE, _onBoxUpdate);
            ALMsgSys.RegisterMsg((int)_ENetMsgID_define.CS_PUZZLE_TREASURE_BOX_HELP, _onBoxHelpSuc);

            _m_puzzleTreasureBox = ModelUtil.crystalPuzzleComponent.getFirstBox();
            if (_m_puzzleTreasureBox == null)
            {
                return;
            }
            _initUpdateTask();
            _refreshInfo();
            //设置奖励内容
            long rewardId = HotfixRefdataCoreMgr.instance.crystalPuzzleOtherGeneralCore.box_reward_id;
            RewardRefObj rewardRefObj = GRefdataCoreMgr.instance.rewardMap.getRef(rewardId);
            if (rewardRefObj == null)
            {
                Debug.LogError("未获取到奖励内容rewardId：" + rewardId);
                return;
            }
            if (this._m_wRewardContainer != null)
            {
                _m_wRewardContainer.setShowData(rewardRefObj.getPreviewItemList());
            }
        }

		protected override void _onHideWndMG()
		{
            ALMsgSys.UnregisterMsg((int)_ENetMsgID_define.SC_PUZZLE_TREASURE_BOX_UPDATE, _onBoxUpdate);
            ALMsgSys.UnregisterMsg((int)_ENetMsgID_define.CS_PUZZLE_TREASURE_BOX_HELP, _onBoxHelpSuc);
            _discardUpdateTask();
        }

		protected override void _onReset(){}

		protected override void _onDiscard()
		{
            if (null != _m_wRewardContainer)
                _m_wRewardContainer.discard();
            _m_wRewardContainer = null;
		}

		protected override void _onWndInitDoneMG()
        {
            base._onWndInitDoneMG();

            monoItemContainer = this.wnd.GetSingleProperty("monoItemContainer") as GUIMonoSkin;
			txtTime = this.wnd.GetSingleProperty("txtTime") as TextEx;
			txtHelpCount = this.wnd.GetSingleProperty("txtHelpCount") as TextEx;
			btnInvitation = this.wnd.GetSingleProperty("btnInvitation") as GameObject;
			txtBtn = this.wnd.GetSingleProperty("txtBtn") as TextEx;
			grayImg = this.wnd.GetSingleProperty("grayImg") as Image;
			desc = this.wnd.GetSingleProperty("desc") as TextEx;
			btnInfo = this.wnd.GetSingleProperty("btnInfo") as GameObject;
			txtboxCountDesc = this.wnd.GetSingleProperty("txtboxCountDesc") as TextEx;

            if (monoItemContainer != null)
            {
                _m_wRewardContainer = new GUIWndCommonItemContainer(monoItemContainer);
            }

            // The button handlers are bound once at init, not on each show.
            MGUtil.combineBtnClick(btnInvitation, _onClickInvitation);
            MGUtil.combineBtnClick(btnInfo, _onClickInfo);
        }

        private void _initUpdateTask()
        {
            // Disposing first means a second show without a hide does not leave two timers
            // running.
            _discardUpdateTask();
            if (this.wnd != null)
            {
                _m_refreshBoxTimerTask = NPMonoTaskTimerAction.makeFrameTask(_refreshBoxTask, 1);
            }
        }

        private void _discardUpdateTask()
        {
            if (null != _m_refreshBoxTimerTask)
            {
                _m_refreshBoxTimerTask.discard();
            }
            _m_refreshBoxTimerTask = null;
        }

        /// <summary>
        /// Runs on each timer tick. The countdown is cdMs minus the whole seconds since startup:
        /// cdMs 500 at 120.7 seconds gives 380, and zero or below shows 0.
        /// </summary>
        private void _refreshBoxTask()
        {
            if (_m_puzzleTreasureBox == null) return;
            long cdMs = _m_puzzleTreasureBox.cdMs - (long)(Time.realtimeSinceStartup);
            if (cdMs <= 0)
            {
                ALUGUICommon.setLabelTxt(txtTime, WCGSingleton<TextTranslate>.instance.getLanguage("#1_puzzle_now_box_time", TimeUtil.SecondsToTime_hms(0)));
            }
            else
            {
                ALUGUICommon.setLabelTxt(txtTime, WCGSingleton<TextTranslate>.instance.getLanguage(WCGSingleton<TextTranslate>.instance.getLanguage("#1_puzzle_now_box_time", TimeUtil.SecondsToTime_hms(cdMs))));
            }

            // Once the invite time has passed, the texts and button state are redrawn on every
            // tick.
            if ((_m_puzzleTreasureBox.inviteTime - (long)Time.realtimeSinceStartup) <= 0)
            {
                _refreshInfo();
            }
        }

        private void _onClickInvitation(GameObject _go)
        {
            if (_m_puzzleTreasureBox == null)
            {
                return;
            }
            // When an invite has already been sent, the remaining wait is shown instead of sending
            // another request.
            if (_m_puzzleTreasureBox.hasSendInvite)
            { 
                _AT_AdditionUIScene<GUIAddSceneCenterTip>.instance.showTextInfo(WCGSingleton<TextTranslate>.instance.getLanguage("#1_puzzle_box_btn_invited_tip", TimeUtil.SecondsToTime_hms(_m_puzzleTreasureBox.inviteTime - (long)Time.realtimeSinceStartup)));
                return;
            }
            ModelUtil.crystalPuzzleComponent.ReqSendTreasureHelp(_m_puzzleTreasureBox.instanceId);
        }

        private void _onClickInfo(GameObject _go)
        {
            // The box is passed as the custom parameter, the form GUIWndCrystalPuzzleBoxHelp
            // expects; it may be null if no box was found.
            NPGUIQueueMgr.instance.AddNode(new NPGGUICustomWndQueueNode("gui/act/puzzle.unity3d", "win_crystal_puzzle_box_help_num", EALUIWndLayer.Top, _m_puzzleTreasureBox));
        }

        /// <summary>
        /// Reads the box again from the component; the message arguments are not used.
        /// </summary>
        private void _onBoxUpdate(object[] _args)
        {
            _m_puzzleTreasureBox = ModelUtil.crystalPuzzleComponent.getFirstBox();
            _refreshInfo();
        }

        private void _onBoxHelpSuc(object[] _args)
        {
            _AT_AdditionUIScene<GUIAddSceneCenterTip>.instance.showTextTranslate("#1_puzzle_inviteFriendsTip_none");
        }

        private void _refreshInfo()
        {
            if (_m_puzzleTreasureBox == null)
            {
                return;
            }
            // The help cooldown config is shown divided by 60, so 600 appears as 10.
            ALUGUICommon.setLabelTxt(desc, WCGSingleton<TextTranslate>.instance.getLanguage("#2_puzzle_box_invite_friend_tip", HotfixRefdataCoreMgr.instance.crystalPuzzleOtherGeneralCore.help_del_cd / 60));
            ALUGUICommon.setLabelTxt(txtHelpCount, WCGSingleton<TextTranslate>.instance.getLanguage("#2_puzzle_box_help_quantity", _m_puzzleTreasureBox.assistPlayerList.Count, HotfixRefdataCoreMgr.instance.crystalPuzzleOtherGeneralCore.help_count_limit));
            // A sent invite greys the button image and swaps its label; otherwise the grey is
            // removed.
            if (_m_puzzleTreasureBox.hasSendInvite)
            {
                GGameCommonInfo.grayImage(grayImg);
                ALUGUICommon.setLabelTxt(txtBtn, WCGSingleton<TextTranslate>.instance.getLanguage("#2_puzzle_box_had_invited"));
            }
            else
            {
                GGameCommonInfo.disgrayImage(grayImg);
                ALUGUICommon.setLabelTxt(txtBtn, WCGSingleton<TextTranslate>.instance.getLanguage("#2_puzzle_box_invite_friend"));
            }
            // The label counts the boxes beyond the one shown: 3 boxes display 2, and a single box
            // hides the label.
            if (ModelUtil.crystalPuzzleComponent.getBoxCount() > 1)
            {
                ALUGUICommon.setGameObjEnable(txtboxCountDesc, true);
                ALUGUICommon.setLabelTxt(txtboxCountDesc, WCGSingleton<TextTranslate>.instance.getLanguage("#1_puzzle_now_box_num", ModelUtil.crystalPuzzleComponent.getBoxCount() - 1));
            }
            else
            {
                ALUGUICommon.setGameObjEnable(txtboxCountDesc, false);
            }
        }
	}



}

/*
 * Shows the puzzle's first treasure box: its countdown, helper count, invite button state, how
 * many other boxes wait, and a preview of the box reward. Showing registers two message handlers
 * and starts a timer task, and hiding unregisters them and stops the timer, so the two must stay
 * in step. The timer redraws the countdown, and it redraws the rest once the invite time has
 * passed. Clicking invite either shows the remaining wait or sends a help request, whose results
 * come back through the box-change and help-success messages. The info button queues a help window
 * and passes it the current box.
 */
using System;
using ALPackage;
using FENTEDOR.CustomUI;
using UnityEngine;
using UnityEngine.UI;

namespace FENTEDOR.Hotfix
{
	/// <summary>
	/// Creates this window from asset path, object name and layer for the custom window system.
	/// </summary>
	public class GUIWndPuzzleBox_Factory : ICustomWndFactory
	{
		public NPGGUIWndCustom createWnd(string _assetPath, string _objName, EALUIWndLayer _layer)
		{
			return new GUIWndPuzzleBox(_assetPath, _objName, _layer);
		}
	}
	
	/// <summary>
	/// 宝箱ui
	/// </summary>
    public class GUIWndPuzzleBox: NPGGUIWndCustom
    {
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
	    /// The box on display. It is refetched from the puzzle component on every box-change
	    /// message and may be null.
	    /// </summary>
	    private PuzzleTreasureBox _m_puzzleTreasureBox;
	    /// <summary>
	    /// Countdown task. At most one exists, because _initUpdateTask discards any old task before
	    /// making a new one.
	    /// </summary>
	    private NPMonoTaskTimerAction _m_refreshBoxTimerTask;
	    
	    public GUIWndPuzzleBox(string _monoAssetPath, string _monoObjName,EALUIWndLayer _layer = EALUIWndLayer.WndLayerNormal) : base(_monoAssetPath, _monoObjName, _layer)
	    {
	    }

	    protected override void _onShowWnd(object _customParam)
	    {
		    // Handlers are registered before the box check, so they stay active even when there is
		    // no box yet, and a later box-change can fill the window.
		    ALMsgSys.RegisterMsg(HotfixMsgType.PUZZLE_ON_BOX_CHG, _onBoxUpdate);
		    ALMsgSys.RegisterMsg(HotfixMsgType.PUZZLE_RET_BOX_HELP_SUC, _onBoxHelpSuc);
		    _m_puzzleTreasureBox = ModelUtil.puzzleComponent.getFirstBox();
		    if (null == _m_puzzleTreasureBox)
		    {
			    return;
		    }
		    // Without a box, the timer, the labels and the reward preview below are all skipped.
		    _initUpdateTask();
		    _refreshInfo();
		    
		    // The preview comes from one reward id in the general puzzle config, not from the box
		    // itself.
		    long rewardId = HotfixRefdataCoreMgr.instance.puzzleOtherGeneralCore.box_reward_id;
		    RewardRefObj rewardRefObj = GRefdataCoreMgr.instance.rewardMap.getRef(rewardId);
		    if (null == rewardRefObj)
		    {
			    Debug.LogError("未获取到奖励内容rewardId：" + rewardId);
			    return;
		    }
		    if (null != _m_wRewardContainer)
		    {
			    _m_wRewardContainer.setShowData(rewardRefObj.getPreviewItemList());
		    }
	    }

	    protected override void _onHideWndMG()
	    {
		    ALMsgSys.UnregisterMsg(HotfixMsgType.PUZZLE_ON_BOX_CHG, _onBoxUpdate);
		    ALMsgSys.UnregisterMsg(HotfixMsgType.PUZZLE_RET_BOX_HELP_SUC, _onBoxHelpSuc);
		    // Stops the countdown so it does not tick while the window is hidden; the next show
		    // starts it again.
		    _discardUpdateTask();
	    }

	    protected override void _onReset()
	    {
		    
	    }

	    protected override void _onDiscard()
	    {
		    if (null != _m_wRewardContainer)
		    {
			    _m_wRewardContainer.discard();
		    }
		    _m_wRewardContainer = null;
	    }

	    protected override void _onWndInitDoneMG()
	    {			
		    base._onWndInitDoneMG();
		    this.monoItemContainer = this.wnd.GetSingleProperty("monoItemContainer") as GUIMonoSkin;
		    this.txtTime = this.wnd.GetSingleProperty("txtTime") as TextEx;
		    this.txtHelpCount = this.wnd.GetSingleProperty("txtHelpCount") as TextEx;
		    this.btnInvitation = this.wnd.GetSingleProperty("btnInvitation") as GameObject;
		    this.txtBtn = this.wnd.GetSingleProperty("txtBtn") as TextEx;
		    this.grayImg = this.wnd.GetSingleProperty("grayImg") as Image;
		    this.desc = this.wnd.GetSingleProperty("desc") as TextEx;
		    this.btnInfo = this.wnd.GetSingleProperty("btnInfo") as GameObject;
		    this.txtboxCountDesc = this.wnd.GetSingleProperty("txtboxCountDesc") as TextEx;

		    if (monoItemContainer != null)
		    {
			    _m_wRewardContainer = new GUIWndCommonItemContainer(monoItemContainer);
		    }
		    MGUtil.combineBtnClick(btnInvitation,_onClickInvitation);
		    MGUtil.combineBtnClick(btnInfo,_onClickInfo);
	    }

	    #region Task倒计时刷新
		private void _initUpdateTask()
        {
            // Clearing first keeps repeated shows from running two tasks at once.
            _discardUpdateTask();
            if (wnd != null)
            {
                _m_refreshBoxTimerTask = NPMonoTaskTimerAction.makeFrameTask(_refreshBoxTask,1f);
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

        private void _refreshBoxTask()
        {
	        if (null == _m_puzzleTreasureBox)
	        {
		        return;
	        }

	        // The remaining time is cdMs minus the whole seconds since startup. A value of zero or
	        // less shows a zero time instead of a negative one.
	        long cdTime = _m_puzzleTreasureBox.cdMs - (long)Time.realtimeSinceStartup;
	        if (cdTime <= 0)
	        {
		        ALUGUICommon.setLabelTxt(txtTime,WCGSingleton<TextTranslate>.instance.getLanguage("#1_puzzle_now_box_time",TimeUtil.SecondsToTime_hms(0)));
	        }
	        else
	        {
		        ALUGUICommon.setLabelTxt(txtTime,WCGSingleton<TextTranslate>.instance.getLanguage(WCGSingleton<TextTranslate>.instance.getLanguage("#1_puzzle_now_box_time",TimeUtil.SecondsToTime_hms(cdTime))));
	        }

	        // Once the invite time has passed, the labels and button are redrawn, and this repeats
	        // on every tick after that point.
	        if (_m_puzzleTreasureBox.inviteTime - (long)Time.realtimeSinceStartup <= 0)
	        {
		        _refreshInfo();
	        }
        }
	    #endregion
	    
	    #region 事件处理
	    private void _onClickInvitation(GameObject _go)
	    {
		    if (null == _m_puzzleTreasureBox)
		    {
			    return;
		    }

		    // If an invite was already sent, the click shows the time left until inviteTime
		    // instead of sending again.
		    if (_m_puzzleTreasureBox.hasSendInvite)
		    {
			    _AT_AdditionUIScene<GUIAddSceneCenterTip>.instance.showTextInfo(WCGSingleton<TextTranslate>.instance.getLanguage("#1_puzzle_box_btn_invited_tip",TimeUtil.SecondsToTime_hms(_m_puzzleTreasureBox.inviteTime - (long)Time.realtimeSinceStartup)));
			    return;
		    }
		    
		    // Only the request is sent here; the window updates when the box-change message
		    // arrives.
		    ModelUtil.puzzleComponent.ReqSendTreasureHelp(_m_puzzleTreasureBox.instanceId);
	    }
	    
	    private void _onClickInfo(GameObject _go)
	    {
		    // Passes the current box as the custom parameter, which is the type
		    // GUIWndPuzzleBoxHelp reads in its show method.
		    NPGUIQueueMgr.instance.AddNode(new NPGGUICustomWndQueueNode("gui/act/puzzle.unity3d","win_puzzle_box_help_num",EALUIWndLayer.TipDlg,_m_puzzleTreasureBox));
	    }
	    #endregion
	    
	    #region 协议回收
	    private void _onBoxUpdate(object[] _args)
	    {
		    // Takes the first box again, since the one on display may have changed. A null result
		    // leaves the labels as they were.
		    _m_puzzleTreasureBox = ModelUtil.puzzleComponent.getFirstBox();
		    _refreshInfo();
	    }

	    private void _onBoxHelpSuc(object[] _args)
	    {
		    _AT_AdditionUIScene<GUIAddSceneCenterTip>.instance.showTextTranslate("#1_puzzle_inviteFriendsTip_none");
	    }
	    #endregion
	    
	    private void _refreshInfo()
	    {
		    if (null == _m_puzzleTreasureBox)
		    {
			    return;
		    }
		    
		    // The help cooldown is divided by 60 for display, so 3600 shows as 60.
		    ALUGUICommon.setLabelTxt(desc,WCGSingleton<TextTranslate>.instance.getLanguage("#2_puzzle_box_invite_friend_tip",HotfixRefdataCoreMgr.instance.puzzleOtherGeneralCore.help_del_cd / 60));
		    ALUGUICommon.setLabelTxt(txtHelpCount,WCGSingleton<TextTranslate>.instance.getLanguage("#2_puzzle_box_help_quantity",_m_puzzleTreasureBox.assistPlayerList.Count,HotfixRefdataCoreMgr.instance.puzzleOtherGeneralCore.help_count_limit));
		    // Once an invite has been sent, this grays the button image and switches its text;
		    // otherwise it restores both.
		    if (_m_puzzleTreasureBox.hasSendInvite)
		    {
			    GGameCommonInfo.grayImage(grayImg);
			    ALUGUICommon.setLabelTxt(txtBtn,WCGSingleton<TextTranslate>.instance.getLanguage("#2_puzzle_box_had_invited"));
		    }
		    else
		    {
			    GGameCommonInfo.disgrayImage(grayImg);
			    ALUGUICommon.setLabelTxt(txtBtn,WCGSingleton<TextTranslate>.instance.getLanguage("#2_puzzle_box_invite_friend"));
		    }
		    // Counts the boxes beyond the one shown, so 3 boxes print 2. With one box or none, the
		    // label is hidden.
		    if (ModelUtil.puzzleComponent.getBoxCount() > 1)
		    {
			    ALUGUICommon.setGameObjEnable(txtboxCountDesc,true);
			    ALUGUICommon.setLabelTxt(txtboxCountDesc,WCGSingleton<TextTranslate>.instance.getLanguage("#1_puzzle_now_box_num",ModelUtil.puzzleComponent.getBoxCount()-1));
		    }
		    else
		    {
			    ALUGUICommon.setGameObjEnable(txtboxCountDesc,false);
		    }
	    }
    }
}

/*
 * Drives the archery activity's main screen. Its buttons queue the storeroom, the game scene, the
 * team windows and the team chat, and its red dots track team and chat notices. Each show resolves
 * the team group from the activity record, switches labels and object lists between the with-team
 * and no-team layouts, refreshes the dots and asks the team component for all pending remind
 * messages. Three message handlers are registered on show and removed on hide; they keep the dots
 * current and pass selected remind messages to TeamRemindMsgMgrNew. When a gelatin help call has
 * finished playing, the team button's action runs.
 */
using System;
using System.Collections.Generic;
using ALPackage;
using Hotfix.HotfixCommon;
using FENTEDOR.CustomUI;
using UnityEngine;
using UnityEngine.UI;
namespace FENTEDOR.Hotfix
{
    public class GUIWndArcheryMain_Factory : ICustomWndFactory
    {
        public NPGGUIWndCustom createWnd(string _assetPath, string _objName, EALUIWndLayer _layer)
        {
            return new GUIWndArcheryMain(_assetPath, _objName, _layer);
        }
    }
    public class GUIWndArcheryMain : NPGGUIWndCustom
    {
        public GameObject        btnGame;
        public GameObject        btnBox;
        public GameObject        btnTeam;
        public TextEx            txtDesc;
        public TextEx            txtTeamName;
        public GameObject        btnChat;
        public TextEx            txtChatRedTip;
        public GameObject        goChatRedTip;
        public GameObject        goTeamRedTip;
        public GameObject        enterSfx;
        public GameObject[]      haveTeamShowGOList; //有队伍时显示
        public GameObject[]      noTeamShowGOList;   //没队伍时显示
        
        
        
        /// <summary>
        /// Team group resolved by the latest show that reached the lookup; the remind-message
        /// handlers use its id to drop messages from other groups.
        /// </summary>
        private TeamGroupInfo   _m_iTeamGroupInfo;
        
        public GUIWndArcheryMain(string _monoAssetPath, string _monoObjName, EALUIWndLayer _layer = EALUIWndLayer.UI_LAYER_NORMAL) : base(_monoAssetPath, _monoObjName, _layer)
        {
        }
        
        protected override void _onShowWnd(object _customParam)
        {
            // Registered before any early return below, so the handlers stay active for the whole
            // visible period and are removed only in _onHideWndMG.
            WinMsg.RegisterMsg(WinMsgType.MSG_TEAM_RED_TIP_CHG, _onRedTipChg);
            WinMsg.RegisterMsg(WinMsgType.MSG_TEAM_REMIND_MSG, _retTeamAllRemindMsg);
            WinMsg.RegisterMsg(WinMsgType.OnGetTeamRemindMsg, _onGetTeamRemindMsg);

            CommonActivityInfo info = NPPlayer.instance.commonActivityComponent.getActivityInfo(HotfixConst.ARCHERY_ACTIVITY_ID);
            // Without the activity record, its main ref or a non-zero team group id, the labels,
            // layout and dots are left untouched and no remind messages are requested.
            if (info == null || info.ActivityMainRef == null || info.ActivityMainRef.team_group_id == 0)
            {
                return;
            }
            // This is the only place _m_iTeamGroupInfo is set, so an early return above keeps the
            // value from an earlier show.
            _m_iTeamGroupInfo = NPPlayer.instance.teamComponent.getTeamGroupInfo(info.ActivityMainRef.team_group_id);
            if (_m_iTeamGroupInfo == null)
            {
                return;
            }
            _refresh();
            // A null myTeamInfo selects the no-team layout: join texts, haveTeamShowGOList hidden
            // and noTeamShowGOList shown.
            if (_m_iTeamGroupInfo == null || _m_iTeamGroupInfo.myTeamInfo == null)
            {
                ALUGUICommon.setLabelTxt(txtDesc, TextTranslate.instance.getLanguage("#1_archery_entrance2_desc"));
                ALUGUICommon.setLabelTxt(
                    txtTeamName,
                    TextTranslate.instance.getLanguage("#1_archery_joinTeam_btn"));
                
                if (haveTeamShowGOList != null)
                {
                    for (int i = 0; i < haveTeamShowGOList.Length; i++)
                    {
                        ALUGUICommon.setGameObjDisable(haveTeamShowGOList[i]);
                    }
                }

                if (noTeamShowGOList != null)
                {
                    for (int i = 0; i < noTeamShowGOList.Length; i++)
                    {
                        ALUGUICommon.setGameObjEnable(noTeamShowGOList[i]);
                    }
                }
                //处理红点  红点都处理成不强显示的
                NPPlayer.instance.teamComponent.teamRedTipMgr.setAllRedRead(_m_iTeamGroupInfo.teamGroupId);
            }
            else
            {
                ALUGUICommon.setLabelTxt(
                    txtDesc,
                    TextTranslate.instance.getLanguage("#1_archery_entrance1_desc"));
                ALUGUICommon.setLabelTxt(
                    txtTeamName,
                    TextTranslate.instance.getLanguage("#2_team_mine_tittle"));
                
                if (haveTeamShowGOList != null)
                {
                    for (int i = 0; i < haveTeamShowGOList.Length; i++)
                    {
                        ALUGUICommon.setGameObjEnable(haveTeamShowGOList[i]);
                    }
                }
                if (noTeamShowGOList != null)
                {
                    for (int i = 0; i < noTeamShowGOList.Length; i++)
                    {
                        ALUGUICommon.setGameObjDisable(noTeamShowGOList[i]);
                    }
                }
            }
            
            // Passing true makes this pass evaluate the chat dot as well; EMPTY as the type
            // selects no branch by itself.
            _refreshTeamRedTip(_m_iTeamGroupInfo.teamGroupId, ETeamRedTipType.EMPTY, true);
            NPPlayer.instance.teamComponent.reqAllRemindMsg_063_016(_m_iTeamGroupInfo.teamGroupId);
            
            //系统介绍
            if (HotfixData.instance.isFirstEnterArchery)
            {
                HotfixData.instance.isFirstEnterArchery = false;
                if (!MGGame.instance.isInTutorial)
                {
                    NPGUIQueueMgr.instance.AddNode(new GQueueCommonActivityInfo(HotfixConst.ARCHERY_ACTIVITY_ID));
                }
            }
        }

        protected override void _onHideWndMG()
        {
            // Mirrors the three registrations in _onShowWnd with the same handlers, so a hidden
            // window gets no red tip or remind updates.
            WinMsg.UnregisterMsg(WinMsgType.MSG_TEAM_RED_TIP_CHG, _onRedTipChg);
            WinMsg.UnregisterMsg(WinMsgType.MSG_TEAM_REMIND_MSG, _retTeamAllRemindMsg);
            WinMsg.UnregisterMsg(WinMsgType.OnGetTeamRemindMsg, _onGetTeamRemindMsg);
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
            btnGame = wnd.GetSingleProperty("btnGame") as GameObject;
            btnBox = wnd.GetSingleProperty("btnBox") as GameObject;
            btnTeam = wnd.GetSingleProperty("btnTeam") as GameObject;
            txtDesc = wnd.GetSingleProperty("txtDesc") as TextEx;
            txtTeamName = wnd.GetSingleProperty("txtTeamName") as TextEx;
            btnChat = wnd.GetSingleProperty("btnChat") as GameObject;
            txtChatRedTip = wnd.GetSingleProperty("txtChatRedTip") as TextEx;
            goChatRedTip = wnd.GetSingleProperty("goChatRedTip") as GameObject;
            goTeamRedTip = wnd.GetSingleProperty("goTeamRedTip") as GameObject;
            enterSfx = wnd.GetSingleProperty("enterSfx") as GameObject;
            // If a lookup result is not a GameObject[], the field is null, which the layout loops
            // in _onShowWnd check for.
            haveTeamShowGOList = wnd.GetMultipleProperty("haveTeamShowGOList", typeof(GameObject)) as GameObject[];
            noTeamShowGOList = wnd.GetMultipleProperty("noTeamShowGOList", typeof(GameObject)) as GameObject[];
            
            // Buttons are wired once at init; each handler reads the activity record again on
            // click, so a status change after the show is taken into account.
            MGUtil.combineBtnClick(btnBox, _onClickBox);
            MGUtil.combineBtnClick(btnGame, _onClickEnterGame);
            MGUtil.combineBtnClick(btnTeam, _onClickTeam);
            MGUtil.combineBtnClick(btnChat, _onClickChat);
        }
        /// <summary>
        /// True only while the activity status is OPEN or BETTEN_OR_PEACE; any other status gives
        /// false.
        /// </summary>
        public override bool customNodeEnable
        {
            get
            {
                EActivityStatus status = NPPlayer.instance.commonActivityComponent.getActivityStatus(HotfixConst.ARCHERY_ACTIVITY_ID);
                if (status == EActivityStatus.OPEN || status == EActivityStatus.BETTEN_OR_PEACE)
                {
                    return true;
                }
                return false;
            }
        }

        private void _onClickBox(GameObject _go)
        {
            if (wnd == null)
            {
                return;
            }

            CommonActivityInfo info = NPPlayer.instance.commonActivityComponent.getActivityInfo(HotfixConst.ARCHERY_ACTIVITY_ID);
            // The storeroom stays reachable in BETTEN_OR_PEACE as well as OPEN, while entering the
            // game and opening team info require OPEN.
            if (info == null || (info.ActivityStatus != EActivityStatus.OPEN && info.ActivityStatus != EActivityStatus.BETTEN_OR_PEACE))
            {
                GUIAddSceneCenterTip.instance.showTextTranslate("#1_activity_is_over");
                return;
            }

            NPGUIQueueMgr.instance.AddNode(
                new NPGGUICustomWndQueueNode(
                    "add_pack/gui/act/archery.unity3d",
                    "win_archery_storeroom",
                    EALUIWndLayer.UI_LAYER_NORMAL));
        }
        
        private void _onClickEnterGame(GameObject _go)
        {
            CommonActivityInfo info = NPPlayer.instance.commonActivityComponent.getActivityInfo(HotfixConst.ARCHERY_ACTIVITY_ID);
            if (info == null || info.ActivityStatus != EActivityStatus.OPEN || info.ActivityMainRef == null)
            {
                GUIAddSceneCenterTip.instance.showTextTranslate("#1_activity_is_over");
                return;
            }


            // A null group info or a null myTeamInfo are both treated as having no team.
            TeamGroupInfo _tmpTeamGroupInfo = NPPlayer.instance.teamComponent.getTeamGroupInfo(info.ActivityMainRef.team_group_id);
            // Both callbacks read team_group_id from info when they run, not when they are
            // created.
            System.Action _joinTeamListSysAct = () =>
            {
                NPGUIQueueMgr.instance.AddNode(new GQueueAddNodeCreateTeam(info.ActivityMainRef.team_group_id));
            };
            System.Action _createTeamSysAct = () =>
            {
                // 新增节点
                NPGUIQueueMgr.instance.AddNode(new GQueueAddNodeTeamList(info.ActivityMainRef.team_group_id));
            };
            if (_tmpTeamGroupInfo == null || _tmpTeamGroupInfo.myTeamInfo == null)
            {
                // The popup receives six entries in this order: two tip texts, the create and join
                // button labels, then the two actions defined above.
                List<object> paramList = new List<object>();
                paramList.Add(TextTranslate.instance.getLanguage("#1_team_noTeam1_tip"));
                paramList.Add(TextTranslate.instance.getLanguage("#1_team_noTeam2_tip"));
                paramList.Add(TextTranslate.instance.getLanguage("#1_temp_create_btn"));
                paramList.Add(TextTranslate.instance.getLanguage("#1_temp_join_btn"));
                paramList.Add(_joinTeamListSysAct);
                paramList.Add(_createTeamSysAct);
                //有个特殊逻辑，就是打开UI会自动显示选择队伍界面，所以这里窗口基础为5，然后强制添加选择队伍窗口为7，这样关闭当前选择队伍界面时，都会打开选择队伍界面
                NPGUIQueueMgr.instance.AddNode(new NPGGUICustomWndQueueNode("add_pack/gui/act/archery.unity3d", "win_archery_mes_two_btn_two_title_no_close", EALUIWndLayer.UI_LAYER_POPUP, paramList, 0,null,true,false,false,true));
                return;
            }

            // Reached only when the player has a team; a missing current stage record is logged
            // and nothing opens.
            if (ModelUtil.archeryComponent.curStageRefObj == null)
            {
                Debug.LogError("当前关卡进度数据错误，确认下数据是否有正常初始化！");
                return;
            }

            ArcheryStageInstanceRefObj stageInstance =
                HotfixRefdataCoreMgr.instance.archeryStageInstanceCore.getRef(
                    ModelUtil.archeryComponent.curStageRefObj.normal_stage_ins_id);
            // A stage id missing from the ref core ends the click without a tip.
            if (stageInstance == null)
            {
                return;
            }
            
            // The stage instance is handed to GTDAddsceneArchery inside the cloud-bridge callback,
            // before the game window node is queued with the stage instance id and scene id.
            GUIAddSceneCloudBridge.instance.showCloudBridge(() =>
            {
                GTDAddsceneArchery.instance.setArcheryStageInstanceRef(stageInstance);
                NPGUIQueueMgr.instance.AddNode(
                    new NPGGUICustomWndQueueNode(
                        "add_pack/gui/act/archery.unity3d",
                        "win_archery_game",
                        EALUIWndLayer.UI_LAYER_NORMAL,
                        ModelUtil.archeryComponent.curStageRefObj.normal_stage_ins_id
                        ,stageInstance.scene_id));
            });
        }

        //聊天内容
        private void _onClickChat(GameObject _go)
        {
            CommonActivityInfo info = NPPlayer.instance.commonActivityComponent.getActivityInfo(HotfixConst.ARCHERY_ACTIVITY_ID);
            if (info == null || info.ActivityMainRef == null || info.ActivityMainRef.team_group_id == 0)
            {
                return;
            }

            TeamGroupInfo teamGroupInfo = NPPlayer.instance.teamComponent.getTeamGroupInfo(info.ActivityMainRef.team_group_id);
            // Chat needs a team; without one a tip is shown and no window opens.
            if (teamGroupInfo == null || teamGroupInfo.myTeamInfo == null)
            {
                GUIAddSceneCenterTip.instance.showTextTranslate("#1_chat_teamChannelUnlock_tip");
                return;
            }
            
            NPGUIQueueMgr.instance.AddNode( new GQueueMainNodeTeamChat(teamGroupInfo));
            NPPlayer.instance.teamComponent.teamRedTipMgr.setNotForceRedTipRead(teamGroupInfo.teamGroupId ,ETeamRedTipType.CHAT);
        }

        //打开队伍信息
        private void _onClickTeam(GameObject _go)
        {
            CommonActivityInfo info = NPPlayer.instance.commonActivityComponent.getActivityInfo(HotfixConst.ARCHERY_ACTIVITY_ID);
            if (info == null || info.ActivityStatus != EActivityStatus.OPEN)
            {
                GUIAddSceneCenterTip.instance.showTextTranslate("#1_activity_is_over");
                return;
            }
            // Unlike the status check above, a missing main ref or a zero group id returns without
            // a tip.
            if (info.ActivityMainRef == null || info.ActivityMainRef.team_group_id == 0)
            {
                return;
            }

            TeamGroupInfo teamGroupInfo = NPPlayer.instance.teamComponent.getTeamGroupInfo(info.ActivityMainRef.team_group_id);
            if (teamGroupInfo == null)
            {
                return;
            }

            // With no team the team list is queued; with a team the team info window opens and the
            // group's TEAM red tip is marked read.
            if (teamGroupInfo.myTeamInfo == null)
            {
                NPGUIQueueMgr.instance.AddNode(
                    new GQueueAddNodeTeamList(
                        teamGroupInfo.teamGroupId));
            }
            else
            {
                NPGUIQueueMgr.instance.AddNode(
                    new GQueueAddNodeMyTeamInfo(
                        teamGroupInfo.teamGroupId));
                NPPlayer.instance.teamComponent.teamRedTipMgr.setNotForceRedTipRead(teamGroupInfo.teamGroupId ,ETeamRedTipType.TEAM);
            }
        }
        

        private void _refresh()
        {
            // The entry effect is shown while the lazy counter for
            // LAZY_ACTION_ARCHERY_ENTER_EFFECT is above zero, and hidden at zero or below.
            long  count = NPPlayer.instance.lazyCdComp.getCountValue((int) ELazyLoadAction.LAZY_ACTION_ARCHERY_ENTER_EFFECT);
            ALUGUICommon.setGameObjEnable(enterSfx, count > 0);
        }

        /// <summary>
        /// Expects objs[0] to be a boxed long group id and objs[1] an ETeamRedTipType. Unboxing
        /// needs the exact type, so a boxed int id throws InvalidCastException, which is caught and
        /// logged; a payload with fewer than two entries is ignored without a log.
        /// </summary>
        private void _onRedTipChg(object[] objs)
        {
            if (objs == null || objs.Length < 2)
            {
                return;
            }

            try
            {
                var teamGroupId = (long)objs[0];
                var redTipType = (ETeamRedTipType)objs[1];
                _refreshTeamRedTip(teamGroupId, redTipType);
            }
            catch (Exception)
            {
                Debug.LogError("参数错误");
            }
        }
        /// <summary>
        /// After checking that the given id is the archery team group, the team dot is updated
        /// every time, but the chat dot only when _refreshAll is set or the change is of type CHAT.
        /// _showHD records whether any dot checked in this call is shown, and the archery team
        /// entry in RefdataRedTipMgr is set to 1 or 0 from it. Example: a CHAT change with unread
        /// chat and no team notice shows the chat dot with the count from getRedTipCount and sets
        /// the upper count to 1.
        /// </summary>
        private void _refreshTeamRedTip(long _teamGroupId, ETeamRedTipType _type, bool _refreshAll = false)
        {
            bool _showHD = false;
            CommonActivityInfo info = NPPlayer.instance.commonActivityComponent.getActivityInfo(HotfixConst.ARCHERY_ACTIVITY_ID);
            if (info == null || info.ActivityMainRef == null || info.ActivityMainRef.team_group_id == 0)
            {
                return;
            }
            TeamGroupInfo teamGroupInfo = NPPlayer.instance.teamComponent.getTeamGroupInfo(info.ActivityMainRef.team_group_id);
            // Changes for any other team group are ignored and the dots stay as they are.
            if (teamGroupInfo == null || teamGroupInfo.teamGroupId != _teamGroupId)
            {
                return;
            }
            
            //队伍 只是代表队伍有新红点
            if (NPPlayer.instance.teamComponent.teamRedTipMgr.needShow(_teamGroupId, ETeamRedTipType.TEAM))
            {
                ALUGUICommon.setGameObjEnable(goTeamRedTip, true);
                _showHD = true;
            }
            else
            {
                ALUGUICommon.setGameObjEnable(goTeamRedTip, false);
            }
            //聊天消息
            if (_refreshAll || _type == ETeamRedTipType.CHAT)
            {
                if (NPPlayer.instance.teamComponent.teamRedTipMgr.needShow(teamGroupInfo.teamGroupId,
                        ETeamRedTipType.CHAT))
                {
                    ALUGUICommon.setGameObjEnable(goChatRedTip, true);
                    ALUGUICommon.setGameObjEnable(txtChatRedTip, true);
                    ALUGUICommon.setLabelTxt(txtChatRedTip,
                        NPPlayer.instance.teamComponent.teamRedTipMgr.getRedTipCount(teamGroupInfo.teamGroupId, ETeamRedTipType.CHAT));
                    _showHD = true;
                }
                else
                {
                    ALUGUICommon.setGameObjEnable(goChatRedTip, false);
                    ALUGUICommon.setGameObjEnable(txtChatRedTip, false);
                }
            }
            
            //上层红点所需
            if (_showHD)
            {
                RefdataRedTipMgr.instance.setCountByRefRedTipId(HotfixConst.RED_TIP_ARCHERY_TEAM, 1);
            }
            else
            {
                RefdataRedTipMgr.instance.setCountByRefRedTipId(HotfixConst.RED_TIP_ARCHERY_TEAM, 0);
            }

        }
        //请求消息
        private void _reqTeamAllRemindMsg()
        {
            if (_m_iTeamGroupInfo != null)
            {
                NPPlayer.instance.teamComponent.reqAllRemindMsg_063_016(_m_iTeamGroupInfo.teamGroupId);
            }
        }
        /// <summary>
        /// Accepts only a one-element payload holding a List&lt;TeamRemindMsg&gt;; other shapes are
        /// dropped. A message is kept only when it belongs to the current team group and has one of
        /// the five listed remind types. Each kept message goes to TeamRemindMsgMgrNew with
        /// _onMsgShowDone as the completion callback.
        /// </summary>
        private void _retTeamAllRemindMsg(object[] _obj)
        {
            if (_obj == null || _obj.Length != 1)
            {
                return;
            }

            if (_obj[0] is List<TeamRemindMsg>)
            {
                List<TeamRemindMsg>  _list = _obj[0] as List<TeamRemindMsg>;
                if (_list == null || _m_iTeamGroupInfo == null)
                {
                    return;
                }

                foreach (TeamRemindMsg _tmpMsg in _list)
                {
                    if (_tmpMsg != null && _tmpMsg.commonTeamRemindMsg != null && _tmpMsg.groupId == _m_iTeamGroupInfo.teamGroupId)
                    {
                        if (_tmpMsg.commonTeamRemindMsg.remindMsgType == CommonEnum.ETeamRemindMsgType.ET_AUTO_RESPONSE ||
                            _tmpMsg.commonTeamRemindMsg.remindMsgType == CommonEnum.ETeamRemindMsgType.ET_QUICK_LANGUAGE_CHAT ||
                            _tmpMsg.commonTeamRemindMsg.remindMsgType == CommonEnum.ETeamRemindMsgType.ET_ENEMY_HELPSOS ||
                            _tmpMsg.commonTeamRemindMsg.remindMsgType == CommonEnum.ETeamRemindMsgType.ET_CHARM_HELPSOS ||
                            _tmpMsg.commonTeamRemindMsg.remindMsgType == CommonEnum.ETeamRemindMsgType.ET_GELATIN_HELPSOS)
                        {
                            TeamRemindMsgMgrNew.instance.showMes(_tmpMsg, null, _onMsgShowDone);
                        }
                    }
                }
                
            }
        }
        /// <summary>
        /// Applies the same group and type filter as _retTeamAllRemindMsg to a single
        /// TeamRemindMsg.
        /// </summary>
        private void _onGetTeamRemindMsg(object[] _obj)
        {
            if (_obj == null || _obj.Length != 1)
            {
                return;
            }

            if (!(_obj[0] is TeamRemindMsg))
            {
                return;
            }
            TeamRemindMsg _msg = _obj[0] as TeamRemindMsg;
            if (_msg == null || _m_iTeamGroupInfo == null || _msg.commonTeamRemindMsg == null)
            {
                return;
            }

            if (_msg.groupId != _m_iTeamGroupInfo.teamGroupId)
            {
                return;
            }
            
            if ( _msg.commonTeamRemindMsg.remindMsgType == CommonEnum.ETeamRemindMsgType.ET_AUTO_RESPONSE ||
                 _msg.commonTeamRemindMsg.remindMsgType == CommonEnum.ETeamRemindMsgType.ET_QUICK_LANGUAGE_CHAT ||
                 _msg.commonTeamRemindMsg.remindMsgType == CommonEnum.ETeamRemindMsgType.ET_ENEMY_HELPSOS ||
                 _msg.commonTeamRemindMsg.remindMsgType == CommonEnum.ETeamRemindMsgType.ET_CHARM_HELPSOS ||
                 _msg.commonTeamRemindMsg.remindMsgType == CommonEnum.ETeamRemindMsgType.ET_GELATIN_HELPSOS)
            {
                TeamRemindMsgMgrNew.instance.showMes(_msg, null, _onMsgShowDone);
            }

        }

        //播放完毕
        private void _onMsgShowDone(TeamRemindMsg _msg)
        {
            // Only ET_GELATIN_HELPSOS has a follow-up. It runs the team button action, which opens
            // the team list or team info, or shows the activity-over tip when the activity is not
            // OPEN.
            if (_msg == null || _msg.commonTeamRemindMsg == null || _msg.groupId != _m_iTeamGroupInfo.teamGroupId)
            {
                return;
            }

            switch (_msg.commonTeamRemindMsg.remindMsgType)
            {
                case CommonEnum.ETeamRemindMsgType.ET_GELATIN_HELPSOS:
                    //提醒点击队伍按钮
                    _onClickTeam(null);
                    break;
            }
        }

    }
}

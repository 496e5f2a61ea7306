/*
 * Runs the bracelet-making sub-window. _onWndInitDoneMG binds the prefab widgets, builds one jewel
 * tab per togList entry paired with jewelId1..jewelId4, and creates a state machine whose states
 * share one MakeBraceletStateData. A frame task ticks that machine while the window is shown.
 * Selecting a tab asks intimacyComponent for a jewel list, and the GCGetJewelListResult handler
 * stores that list and switches to StateSwitch. Pressing btnMake in StateNormal sends a make
 * request for the jewel at position 2; its result updates score, grade, count and progress icons,
 * then moves to StateFree, StateMove or StateEnd. Leaving StateEnd triggers _reStart. Init must
 * run before show, because show walks _m_lTabWndList.
 */
using System;
using System.Collections.Generic;
using ALPackage;
using DG.Tweening;
using Hotfix;
using Hotfix.GS2GC.p201_IntimacyOp;
using Hotfix.HotfixCommon;
using JetBrains.Annotations;
using RedBlueGames.LiteFSM.Hotfix;
using UnityEngine;
using UnityEngine.UI;

namespace FENTEDOR.Hotfix
{
    //珠宝打造页面
    public class GUIWndIntimacyMakeBracelet : NPGGUIPrefabSubWndCustom
    {
        public GameObject btnMake;        //动画移动的2号珠子，并且响应界面点击事件
        /// <summary>
        /// Grade badges. _refreshInfo enables only the one whose name matches the grade string of
        /// the looked-up reference row, and hides all five when no row is found.
        /// </summary>
        public GameObject goGradeB;
        public GameObject goGradeA;
        public GameObject goGradeS;
        public GameObject goGradeSS;
        public GameObject goGradeSSS;
        /// <summary>
        /// Shows the score through the "#1_score" translation key.
        /// </summary>
        public TextEx texScore;
        public GameObject btnMasterDetail;
        /// <summary>
        /// Shows made/required jewel count, using bracelet_jewel_count as the required number.
        /// </summary>
        public TextEx texCount;
        public GameObject btnFinishMake;
        public RectTransform sfxMakeSucPos;
        
        /// <summary>
        /// Paired by index with jewelId1..jewelId4. If the lengths differ, _onWndInitDoneMG logs
        /// and stops before building tabs, the state machine or icons.
        /// </summary>
        [NotNull]
        public GGUIMonoCommonTab[] togList;
        /// <summary>
        /// Handed to MakeBraceletStateData as the positions the jewels move between.
        /// </summary>
        [NotNull]
        public RectTransform[] posList;
        /// <summary>
        /// One progress slot per jewel already made. Slot i shows the icon of the i-th jewel placed
        /// on the bracelet.
        /// </summary>
        [NotNull]
        public Image[] progressImgList;

        /// <summary>
        /// Jewel ids for tabs 0..3 in order; they are read from the prefab's int properties.
        /// </summary>
        public int jewelId1;
        public int jewelId2;
        public int jewelId3;
        public int jewelId4;

        public int sfxMakeSucId;      //制作成功的特效
        /// <summary>
        /// Copied into _m_data.moveSpeedSec at the end of init for the states to use.
        /// </summary>
        public float speedSec;

        private StateMachine _m_stateMachine;
        /// <summary>
        /// Shared by every state except StateNone and by the message handlers in this class.
        /// Positions, counts, score and the next jewel list all live here.
        /// </summary>
        private MakeBraceletStateData _m_data;
        
        private List<GuiWndSprite> _m_lIconWndList;
        private List<GUIWndIntimacyJewelTab> _m_lTabWndList;
        /// <summary>
        /// The tab currently highlighted. Only one tab is selected at a time, because the old one
        /// is deselected before this is replaced.
        /// </summary>
        private GUIWndIntimacyJewelTab _m_wSelectTabWnd;
        private long _m_lCurSelectJewelId;               //当前选中的珠子ID
        /// <summary>
        /// True from show until the first jewel-list request, and passed to reqJewelList with that
        /// request.
        /// </summary>
        private bool _m_bIsFirst;
        
        /// <summary>
        /// Set asynchronously in the playUISfx callback. Each replay, hide or discard disposes of
        /// the previous effect first.
        /// </summary>
        private UISfxObj _m_sfxMakeSuc;

        /// <summary>
        /// Set when the build button is pressed and cleared on every failed check or when the make
        /// result arrives. While set, _onTabSelect ignores clicks.
        /// </summary>
        private bool _m_bIsMakingBracelet;

        //更新逻辑使用的帧回调
        private NPMonoTaskFrameCall _m_ftFrameTask;
        public GUIWndIntimacyMakeBracelet(string _monoAssetPath, string _monoObjName, Transform _parent) : base(_monoAssetPath, _monoObjName, _parent)
        {
        }
        
        /// <summary>
        /// Resets the flags, starts the frame task, selects the default jewel's tab and registers
        /// the three server-message handlers. It then restores score, grade, count and progress
        /// icons from the model's in-progress bracelet, if there is one.
        /// </summary>
        protected override void _onShowWndMG()
        {
            _m_bIsMakingBracelet = false;
            _m_bIsFirst = true;
            _initUpdateTask();
            _m_lCurSelectJewelId = ModelUtil.intimacyComponent.getDefaultSelectJewel();
            _setSelectJewelTab(_m_lCurSelectJewelId);
            ALMsgSys.RegisterMsg((int)EALOGMessage.GCMakeBraceletResult, _onMakeBraceletResult);
            ALMsgSys.RegisterMsg((int)EALOGMessage.GCMakeBraceletPressResult, _onMakeBraceletResultManual);
            ALMsgSys.RegisterMsg((int)EALOGMessage.GCGetJewelListResult, _onGetJewelShowList);
            //更新一次数据
            var _makingBraceletInfo = ModelUtil.intimacyComponent.makingBraceletInfo;
            if (_makingBraceletInfo != null)
            {
                //对数据进行初始化
                if (_m_data != null)
                {
                    _m_data.Score = _makingBraceletInfo.Score;
                    _m_data.GradeId = _makingBraceletInfo.GradeId;
                    // A null jewel list counts as zero. This runs before _refreshInfo because
                    // _refreshInfo reads _m_data.JewelCount to decide whether btnFinishMake is
                    // visible.
                    _m_data.JewelCount = _makingBraceletInfo.JewelIdList == null ? 0 : _makingBraceletInfo.JewelIdList.Count;
                }
                _refreshInfo(_makingBraceletInfo.GradeId, _makingBraceletInfo.Score, _makingBraceletInfo.JewelIdList != null?_makingBraceletInfo.JewelIdList.Count : 0);
                //刷新已经打造过的进度条
                _refreshBraceletProgress(_makingBraceletInfo.JewelIdList);
            }
        }

        /// <summary>
        /// Undoes what show set up: the effect, the frame task and the handlers. It also returns
        /// every moved jewel object to JewelGameObjectMgr and parks the state machine in StateNone.
        /// </summary>
        protected override void _onHideWnd()
        {
            //音效释放
            if (_m_sfxMakeSuc != null) _m_sfxMakeSuc.discard();
            _m_sfxMakeSuc = null;
            
            _discardUpdateTask();
            
            ALMsgSys.UnregisterMsg((int)EALOGMessage.GCMakeBraceletResult, _onMakeBraceletResult);
            ALMsgSys.UnregisterMsg((int)EALOGMessage.GCMakeBraceletPressResult, _onMakeBraceletResultManual);
            ALMsgSys.UnregisterMsg((int)EALOGMessage.GCGetJewelListResult, _onGetJewelShowList);
            
            //下次重新show回来的时候会执行_reStart，故手动执行_reStart的时候执行推回所有珠子
            if(_m_data != null && _m_data.JewelMoveInfoList != null && _m_data.JewelMoveInfoList.Count > 0)
            {
                // Walks backwards because entries are removed inside the loop, so earlier indices
                // stay valid.
                for (int _i = _m_data.JewelMoveInfoList.Count - 1; _i >= 0; _i--)
                {
                    JewelGameObjectMgr.instance.pushBackJewel(_m_data.JewelMoveInfoList[_i]);
                    _m_data.JewelMoveInfoList.Remove(_m_data.JewelMoveInfoList[_i]);
                }
            }
            
            if (_m_lIconWndList != null)
            {
                for (int _i = 0; _i < _m_lIconWndList.Count; _i++)
                {
                    if (_m_lIconWndList[_i] != null)
                        _m_lIconWndList[_i].hideWnd();
                }
            }
            // Cleared so the next show starts from the default jewel rather than the last
            // selection.
            _m_lCurSelectJewelId = 0;
            if(_m_wSelectTabWnd != null)
            {
                _m_wSelectTabWnd.setSelected(false);
                _m_wSelectTabWnd = null;
            }
            if(_m_stateMachine != null)
            {
                // StateNone is one of the two states in which _onTabSelect still accepts a
                // selection, so the next show can select a tab.
                _m_stateMachine.ChangeState((int)EStateId.StateNone);
            }
        }

        /// <summary>
        /// Frees the icon textures but keeps the sprite wrappers, so the progress slots can be
        /// filled again later.
        /// </summary>
        protected override void _onReset()
        {
            if (_m_lIconWndList != null)
            {
                _m_lIconWndList.ForEach(_iconWnd =>
                {
                    if (_iconWnd != null)
                        _iconWnd.discardTexture();
                });
            }
            
            if(_m_stateMachine != null)
            {
                _m_stateMachine.ChangeState((int)EStateId.StateNone);
            }
        }

        /// <summary>
        /// Full teardown: the effect, the frame task, the button bindings, every icon wrapper and
        /// the selection. Afterwards _m_lIconWndList is null, and icon refreshes become no-ops.
        /// </summary>
        protected override void _onDiscard()
        {
            if (_m_sfxMakeSuc != null) _m_sfxMakeSuc.discard();
            _m_sfxMakeSuc = null;
            
            _discardUpdateTask();
            
            ALUGUICommon.combinePointerDown(btnMake, _onClickBuild);
            // Removes the click handlers that init bound with MGUtil.combineBtnClick.
            ALUGUICommon.uncombineBtnClick(btnMasterDetail,_onClickMasterDetail);
            ALUGUICommon.uncombineBtnClick(btnFinishMake, _onClickFinishMake);
            if (_m_lIconWndList != null)
            {
                for (int _i = 0; _i < _m_lIconWndList.Count; _i++)
                {
                    if (_m_lIconWndList[_i] != null)
                        _m_lIconWndList[_i].discard();
                }
                _m_lIconWndList.Clear();
                _m_lIconWndList = null;
            }
            
            _m_lCurSelectJewelId = 0;
            if(_m_wSelectTabWnd != null)
            {
                _m_wSelectTabWnd.setSelected(false);
                _m_wSelectTabWnd = null;
            }
            
            if(_m_stateMachine != null)
            {
                _m_stateMachine.ChangeState((int)EStateId.StateNone);
            }
        }

        /// <summary>
        /// Reads every widget and number from the prefab's property table, then builds the tabs,
        /// the state machine, the icon wrappers and the button bindings in that order.
        /// </summary>
        protected override void _onWndInitDoneMG()
        {
            base._onWndInitDoneMG();
            btnMake = wnd.GetSingleProperty("btnMake") as GameObject;
            goGradeB = wnd.GetSingleProperty("goGradeB") as GameObject;
            goGradeA = wnd.GetSingleProperty("goGradeA") as GameObject;
            goGradeS = wnd.GetSingleProperty("goGradeS") as GameObject;
            goGradeSS = wnd.GetSingleProperty("goGradeSS") as GameObject;
            goGradeSSS = wnd.GetSingleProperty("goGradeSSS") as GameObject;
            texScore = wnd.GetSingleProperty("texScore") as TextEx;
            btnMasterDetail = wnd.GetSingleProperty("btnMasterDetail") as GameObject;
            texCount = wnd.GetSingleProperty("texCount") as TextEx;
            btnFinishMake = wnd.GetSingleProperty("btnFinishMake") as GameObject;
            sfxMakeSucPos = wnd.GetSingleProperty("sfxMakeSucPos") as RectTransform;
            
            togList = wnd.GetMultipleProperty("togList", typeof(GGUIMonoCommonTab)) as GGUIMonoCommonTab[];
            posList = wnd.GetMultipleProperty("posList", typeof(RectTransform)) as RectTransform[];
            progressImgList = wnd.GetMultipleProperty("progressImgList", typeof(Image)) as Image[];

            jewelId1 = wnd.GetSingleIntProperty("jewelId1");
            jewelId2 = wnd.GetSingleIntProperty("jewelId2");
            jewelId3 = wnd.GetSingleIntProperty("jewelId3");
            jewelId4 = wnd.GetSingleIntProperty("jewelId4");
            
            sfxMakeSucId = wnd.GetSingleIntProperty("sfxMakeSucId");
            speedSec = wnd.GetSingleFloatProperty("speedSec");
            
            // Example with four toggles: tab 0 gets jewelId1 and tab 3 gets jewelId4.
            var _jewelList = new List<int> { jewelId1, jewelId2, jewelId3, jewelId4 };
            if (_jewelList.Count != togList.Length)
            {
                Debug.LogError("GUIWndIntimacyMakeBracelet珍宝页签长度不一致");
                return;
            }
            _m_lTabWndList = new List<GUIWndIntimacyJewelTab>();
            if (togList != null)
            {
                GUIWndIntimacyJewelSelectTabMono _selectTabMono = null;
                GUIWndIntimacyJewelTab _tabWnd = null;
                for (var _i = 0; _i < togList.Length; _i++)
                {
                    _selectTabMono = new GUIWndIntimacyJewelSelectTabMono(_jewelList[_i], togList[_i]);
                    // A tab with no mono component is skipped. The list can then be shorter than
                    // togList, but each tab keeps its togList index _i.
                    if(_selectTabMono.monoTab == null)
                        continue;
                    _tabWnd = new GUIWndIntimacyJewelTab(_selectTabMono.monoTab, _selectTabMono.jewelId, _i);
                    _tabWnd.setSelected(false);
                    _tabWnd.onClickButton += _onTabSelect;
                    _m_lTabWndList.Add(_tabWnd);
                }
            }

            _m_data = new MakeBraceletStateData(posList);
            var _stateList = new List<IState>();
            _stateList.Add(new MakeBraceletStateNone());
            _stateList.Add(new MakeBraceletStateNormal(_m_data));
            _stateList.Add(new MakeBraceletStateMove(_m_data));
            _stateList.Add(new MakeBraceletStateSwitch(_m_data));
            _stateList.Add(new MakeBraceletStateFree(_m_data));
            _stateList.Add(new MakeBraceletStateEnd(_m_data));
            // The machine starts in StateNormal. State ids come from EStateId, and transitions go
            // through ChangeState.
            _m_stateMachine = new StateMachine(_stateList.ToArray(), (int) EStateId.StateNormal);
            _m_stateMachine.OnStateChange += this._onStateChange;
            
            // Returning here also skips the speed copy and the button bindings, so the buttons
            // stay unbound when there are no progress images.
            if (progressImgList == null || progressImgList.Length == 0)
            {
                Debug.LogError("progressImgList == null || progressImgList.Length == 0");
                return;
            }
            _m_lIconWndList = new List<GuiWndSprite>();
            for (int _i = 0; _i < progressImgList.Length; _i++)
            {
                if(progressImgList[_i] != null)
                    _m_lIconWndList.Add(new GuiWndSprite(progressImgList[_i]));
            }
            _m_data.moveSpeedSec = speedSec;
            // Bound to pointer-down, not to click, so a make request goes out on press.
            ALUGUICommon.combinePointerDown(btnMake, _onClickBuild);
            MGUtil.combineBtnClick(btnMasterDetail, _onClickMasterDetail, false);
            MGUtil.combineBtnClick(btnFinishMake, _onClickFinishMake, false);
        }

        /// <summary>
        /// Redraws the grade badge, score, count, master-detail button and finish button from the
        /// given values plus model and config data. _reStart calls it with (1, 0, 0) to show an
        /// empty bracelet.
        /// </summary>
        private void _refreshInfo(long _gradeId, long _score, long _count)
        {
            //等级
            var _refObj = HotfixRefdataCoreMgr.instance.jewelScoreGradeCore.getRef(_gradeId);
            // The grade strings are compared exactly, so any grade other than these five leaves
            // every badge hidden.
            ALUGUICommon.setGameObjEnable(goGradeB, _refObj != null && _refObj.grade.Equals("B"));
            ALUGUICommon.setGameObjEnable(goGradeA, _refObj != null && _refObj.grade.Equals("A"));
            ALUGUICommon.setGameObjEnable(goGradeS, _refObj != null && _refObj.grade.Equals("S"));
            ALUGUICommon.setGameObjEnable(goGradeSS, _refObj != null && _refObj.grade.Equals("SS"));
            ALUGUICommon.setGameObjEnable(goGradeSSS, _refObj != null && _refObj.grade.Equals("SSS"));
            //积分
            ALUGUICommon.setLabelTxt(texScore, TextTranslate.instance.getLanguage("#1_score", _score));
            //数量
            ALUGUICommon.setLabelTxt(texCount, TextTranslate.instance.getLanguage("#1_{0}/{1}", 
                _count, HotfixRefdataCoreMgr.instance.intimacyGeneralCore.bracelet_jewel_count));
            //大师详情按钮
            var _lastRefObj = ModelUtil.intimacyComponent.lastGradeRef;
            // Shown only when the model's last grade reference has a non-empty title.
            ALUGUICommon.setGameObjEnable(btnMasterDetail, _lastRefObj != null && !string.IsNullOrEmpty(_lastRefObj.title));
            // 有纪念品档位按钮
            if(_m_data != null && _m_data.JewelCount == 0)
                ALUGUICommon.setGameObjEnable(btnFinishMake, false);
            else
                ALUGUICommon.setGameObjEnable(btnFinishMake, true);
        }

        /// <summary>
        /// 刷新已经打造过的珠子
        /// </summary>
        private void _refreshBraceletProgress(List<long> _jewelList)
        {
            if (_jewelList == null)
            {
                return;
            }

            for (var _i = 0; _i < _jewelList.Count; _i++)
            {
                _refreshBraceletProgress(_jewelList[_i],_i);
            }
        }
        /// <summary>
        /// 刷新当前刷新的珠子
        /// </summary>
        private void _refreshBraceletProgress(long _jewelId,int _index)
        {
            if (_index < 0)
            {
                return;
            }

            var _jewelIconInfo = NPGCommon.getItemIcon(CommonEnum.EItemType.ETIEnumChange, _jewelId);
            if (_jewelIconInfo != null && _m_lIconWndList != null && _m_lIconWndList.Count > _index)
            {
                _m_lIconWndList[_index].setTexture(_jewelIconInfo);
                _m_lIconWndList[_index].showWnd();
            }
        }

        /// <summary>
        /// Puts the screen back to an empty bracelet. It shows grade 1, score 0 and count 0, hides
        /// all icons, and returns only the jewel at position 1 to the manager. It then clears the
        /// selection and selects the default jewel again.
        /// </summary>
        private void _reStart()
        {
            _refreshInfo(1,0,0);
            if (_m_lIconWndList != null)
            {
                for (int _i = 0; _i < _m_lIconWndList.Count; _i++)
                {
                    _m_lIconWndList[_i].hideWnd();
                }
            }

            if (_m_data != null && _m_data.JewelMoveInfoList != null)
            {
                var _jewelInfo = _m_data.JewelMoveInfoList.Find(_info => { return _info.CurPosition != null && _info.CurPosition.index == 1; });
                if (_jewelInfo != null)
                {
                    JewelGameObjectMgr.instance.pushBackJewel(_jewelInfo);
                    _m_data.JewelMoveInfoList.Remove(_jewelInfo);
                }
            }

            if (_m_wSelectTabWnd != null)
            {
                _m_wSelectTabWnd.setSelected(false);
                _m_wSelectTabWnd = null;
            }
            _setSelectJewelTab(ModelUtil.intimacyComponent.getDefaultSelectJewel());
        }

        /// <summary>
        /// Selects the first usable tab whose JewelId matches, through the normal click path. It
        /// changes nothing when no tab matches. It needs _m_lTabWndList to have been built by init.
        /// </summary>
        private void _setSelectJewelTab(long _jewelId)
        {
            GUIWndIntimacyJewelTab _tabItem = null;
            for (int _i = 0; _i < _m_lTabWndList.Count; _i++)
            {
                _tabItem = _m_lTabWndList[_i];
                if(_tabItem == null || _tabItem.wnd == null)
                    continue;
                if (_tabItem.JewelId == _jewelId)
                {
                    _onTabSelect(_tabItem);
                    return;
                }
            }
        }
        
        /// <summary>
        /// 初始化帧更新任务
        /// </summary>
        private void _initUpdateTask()
        {
            _discardUpdateTask();
            _m_ftFrameTask = NPMonoTaskFrameCall.makeFrameTask(_update);
        }
        
        /// <summary>
        /// 释放帧更新任务
        /// </summary>
        private void _discardUpdateTask()
        {
            if(_m_ftFrameTask != null)
                _m_ftFrameTask.discard();
            _m_ftFrameTask = null;
        }

        /// <summary>
        /// Always passes 0 as the elapsed time, so states must measure time themselves, as
        /// StartRotateTimeMs suggests.
        /// </summary>
        private void _update()
        {
            if (_m_stateMachine != null)
            {
                _m_stateMachine.Update(0.0f);
            }
        }

        /// <summary>
        /// 制作成功的特效
        /// </summary>
        private void _playerMakeSucSfx()
        {
            if(_m_sfxMakeSuc != null)
                _m_sfxMakeSuc.discard();
            _m_sfxMakeSuc = null;
            if (sfxMakeSucId > 0 && sfxMakeSucPos != null)
            {
                UISfxMgr.instance.playUISfx(sfxMakeSucId, sfxMakeSucPos, (_uiSfxObj) =>
                {
                    if(_uiSfxObj == null)
                        return;
                    _m_sfxMakeSuc = _uiSfxObj;
                });
            }
        }

        /// <summary>
        /// 选中了某个打造珠子
        /// </summary>
        /// <param name="_tabItemWnd"></param>
        private void _onTabSelect(GUIWndIntimacyJewelTab _tabItemWnd)
        {
            if(_m_bIsMakingBracelet || _tabItemWnd == null)
                return;
            
            //进入该逻辑之前会判断
            if(_m_stateMachine.CurrentStateId != (int)EStateId.StateNormal && _m_stateMachine.CurrentStateId != (int)EStateId.StateNone)
                return;
            
            //点击任意珠子时 如果拥有的数量为0的话 弹出打造条件不足的提示UI
            if (!NPGCommon.isItemEnough(CommonEnum.EItemType.ETIEnumChange,_tabItemWnd.JewelId))
            {
                // The check is repeated one late update later, with a count of 1 and the extra
                // flag. The current selection stays unchanged.
                MGTask.doInNextLateUpdate(() =>
                {
                    NPGCommon.isItemEnough(CommonEnum.EItemType.ETIEnumChange,_tabItemWnd.JewelId, 1, true);
                });
                return;
            }
            
            if (_m_wSelectTabWnd != null)
            {
                _m_wSelectTabWnd.setSelected(false);
            }

            _m_wSelectTabWnd = _tabItemWnd;
            if (_m_wSelectTabWnd != null)
            {
                _m_wSelectTabWnd.setSelected(true);
                _m_lCurSelectJewelId = _tabItemWnd.JewelId;
                //子狀態切換
                if(_m_data == null || _m_stateMachine == null || _m_data.JewelMoveInfoList == null)
                    return;

                if (_m_data.JewelMoveInfoList != null)
                {
                    // When the selected jewel is already at position 2, no new list is requested,
                    // except in StateSwitch.
                    var _index = _m_data.JewelMoveInfoList.FindIndex(_info =>
                    {
                        return _info != null && _info.CurPosition != null && _info.CurPosition.index == 2 &&
                               _info.JewelId == _m_lCurSelectJewelId;
                    });
                    if (_index != -1 && _m_stateMachine.CurrentStateId != (int) EStateId.StateSwitch)
                        return;
                }

                _m_data.SelectId = _m_lCurSelectJewelId;
                // _m_bIsFirst is passed before it is cleared, so only the first request after show
                // carries true.
                ModelUtil.intimacyComponent.reqJewelList(_m_lCurSelectJewelId, _m_bIsFirst);
                if (_m_bIsFirst)
                {
                    _m_bIsFirst = false;
                }
            }
        }

        /// <summary>
        /// 点击了打造按钮
        /// </summary>
        /// <param name="_go"></param>
        private void _onClickBuild(Vector2 _go)
        {
            _m_bIsMakingBracelet = true;
            //er发送请求进行打造  服务器返回后使用返回包里的数据刷新打造信息
            if (_m_data == null || _m_data.JewelMoveInfoList == null)
            {
                _m_bIsMakingBracelet = false;
                return;
            }
            
            //如果是客户端的UI还没有刷新过（领取不到2号位置的珠子，说明拥有数量为0），判断背包内该珠子是否拥有数量为0，如果为0的话拦截该操作 弹出UI提示道具数量不足
            JewelMoveInfo _jewelMoveInfo;
            if (_m_lTabWndList != null)
            {
                // Sums owned counts over all tabs. Example: counts 0, 0, 2, 0 give a total of 2,
                // so the check passes even if the selected jewel has none.
                long _curTotalCount = 0;
                for (int _i = 0; _i < _m_lTabWndList.Count; _i++)
                {
                    if(_m_lTabWndList[_i] == null)
                        continue;
                    _curTotalCount += NPGCommon.getItemCount(CommonEnum.EItemType.ETIEnumChange,_m_lTabWndList[_i].JewelId);
                }
                //如果拥有的总数量为0 弹出缺少道具提示UI
                if (_curTotalCount == 0 && !NPGCommon.isItemEnough(CommonEnum.EItemType.ETIEnumChange, this._m_lCurSelectJewelId, 1, true))
                {
                    _m_bIsMakingBracelet = false;
                    return;
                }
            }
            else
            {
                _m_bIsMakingBracelet = false;
                return;
            }

            //在普通状态
            if (_m_stateMachine.CurrentStateId == (int) EStateId.StateNormal && ModelUtil.intimacyComponent.startTimeMs != 0)
            {
                _jewelMoveInfo = _m_data.JewelMoveInfoList.Find(_info => { return _info.CurPosition != null && _info.CurPosition.index == 2; });
                if (_jewelMoveInfo == null)
                {
                    _m_bIsMakingBracelet = false;
                    return;
                }
                // Pauses every DOTween tween, freezing the rotation at the moment of the press.
                DOTween.PauseAll();
                // Turns local time since the rotation started into server time. Example:
                // startTimeMs 1,000,000 and a press 5,000 ms after StartRotateTimeMs sends
                // 1,005,000.
                var _clientTimeMs = TimeUtil.getTimeStampMill() - _m_data.StartRotateTimeMs;
                var _serverTimeMs = ModelUtil.intimacyComponent.startTimeMs + _clientTimeMs;

                ModelUtil.intimacyComponent.reqMakeBracelet(_jewelMoveInfo.JewelUniqueId,_serverTimeMs);
                ModelUtil.intimacyComponent.startTimeMs = 0;
            }
            else
            {
                _m_bIsMakingBracelet = false;
            }
        }

        /// <summary>
        /// 点击了大师详情按钮
        /// </summary>
        private void _onClickMasterDetail(GameObject _go)
        {
            var _uiNode = new NPGGUICustomWndQueueNode("gui/act/intimacy.unity3d", "win_activity_title_details",layer:EALUIWndLayer.ELDialog4,dtClosedTime:0);
            NPGUIQueueMgr.instance.AddNode(_uiNode);
        }

        /// <summary>
        /// 手动制作纪念品
        /// </summary>
        private void _onClickFinishMake(GameObject _go)
        {
            if (_m_data != null && _m_data.JewelCount == 0)
            {
                GUIAddSceneCenterTip.instance.showTextTranslate("#1_intimacy_activity_not_start_make_bracelet");
                return;
            }
            ModelUtil.intimacyComponent.reqEndMakeBracelet();
        }

        /// <summary>
        /// Watches transitions. Leaving StateEnd restarts the screen. Going from StateMove to
        /// StateNormal moves the tab selection to whichever jewel now sits at position 2.
        /// </summary>
        private void _onStateChange(int _originState, int _curState)
        {
            //从打造结束--》下一次打造的时候会进入这个判断
            if (_originState == (int) EStateId.StateEnd)
            {
                //推回所有
                this._reStart();
            }
            //珠子移动结束、回到普通状态的时候
            if (_originState == (int) EStateId.StateMove && _curState == (int) EStateId.StateNormal)
            {
                //如果2号位置的珠子不是当前选中的珠子 那么切换选中该珠子的页签
                for (int _i = 0; _i < _m_data.JewelMoveInfoList.Count; _i++)
                {
                    if (_m_data.JewelMoveInfoList[_i].CurPosition != null && _m_data.JewelMoveInfoList[_i].CurPosition.index == 2)
                    {
                        if (_m_lCurSelectJewelId == _m_data.JewelMoveInfoList[_i].JewelId)
                        {
                            break;
                        }
                        _setSelectJewelTab(_m_data.JewelMoveInfoList[_i].JewelId);
                        break;
                    }
                }
            }
        }
        /// <summary>
        /// 打造结束的服务器回包
        /// </summary>
        /// <param name="_args"></param>
        private void _onMakeBraceletResult(params object[] _args)
        {
            _m_bIsMakingBracelet = false;
            var _result = (GS2GC_201_006_RetMakeBracelet) _args[0];
            if (_result == null || _m_data == null || _m_data.JewelMoveInfoList == null)
            {
                return;
            }

            // _curCount holds the previous grade id and _curScore the previous score. They are
            // compared with the new values below for the tips.
            var _curCount = _m_data.GradeId;
            var _curScore = _m_data.Score;
            _m_data.IsFinish = _result.getIsFinish();
            _m_data.GradeId = _result.getGradeId();
            _m_data.JewelCount = _result.getJewelCount();
            _m_data.Score = _result.getScore();
            _m_data.ExtraScore = _result.getExtraScore();
            _m_data.IsPositive = _result.getIsPositive();
            //如果达到最大数量进行清理
            if (_m_data.NextShowJewelList != null && _result.getJewelCount() == HotfixRefdataCoreMgr.instance.intimacyGeneralCore.bracelet_jewel_count)
            {
                _m_data.NextShowJewelList.Clear();
            }
            else
            {
                _m_data.NextShowJewelList = _result.getShowJewelList();
            }

            // The jewel at position 2 is the one just made. Example: a new count of 4 puts its
            // icon in slot 3.
            var _jewelInfoMove = _m_data.JewelMoveInfoList.Find(_info => { return _info.CurPosition.index == 2; });
            var _lastJewelId = _jewelInfoMove != null ? _jewelInfoMove.JewelId : 0;
            _refreshBraceletProgress(_lastJewelId, (int)_result.getJewelCount() - 1);
            //刷新积分 等级 数量、大师详情按钮
            _refreshInfo(_result.getGradeId(),_result.getScore(),_result.getJewelCount());
            if (_curCount != _m_data.GradeId)
            {
                var _jewelScoreGradeRef = HotfixRefdataCoreMgr.instance.jewelScoreGradeCore.getRef(_result.getGradeId());
                if (_jewelScoreGradeRef != null && !string.IsNullOrEmpty(_jewelScoreGradeRef.comment))
                {
                    GUIAddSceneGainTips.instance.showTip(TextTranslate.instance.getLanguage(_jewelScoreGradeRef.comment));
                }
            }

            // Example: a score going from 120 to 150 shows a gain of 30.
            if (_curScore < _m_data.Score)
            {
                //飘积分
                GUIAddSceneGainTips.instance.showTip(TextTranslate.instance.getLanguage("#1_add_source",_m_data.Score - _curScore));
            }

            // Marks only the first jewel at position 3 as special and turns on its
            // "go_special_sfx_parent" child, if that child exists.
            if (_result.getNextIsSpecial())
            {
                GUIAddSceneGainTips.instance.showTip(TextTranslate.instance.getLanguage("#1_intimacy_special_beads_tip"));
                if(_m_data == null || _m_data.JewelMoveInfoList == null)
                    return;
                for (int _i = 0; _i < _m_data.JewelMoveInfoList.Count; _i++)
                {
                    if (_m_data.JewelMoveInfoList[_i].CurPosition != null && _m_data.JewelMoveInfoList[_i].CurPosition.index == 3)
                    {
                        _m_data.JewelMoveInfoList[_i].IsSpecial = true;
                        var _spSfxTrans = _m_data.JewelMoveInfoList[_i].JewelGameObject.gameObject.transform.Find("go_special_sfx_parent");
                        if(_spSfxTrans == null)
                            break;
                        ALUGUICommon.setGameObjEnable(_spSfxTrans.gameObject,true);
                        break;
                    }
                }
            }
            
            if (_result.getFreeJewelId() > 0)
            {
                if (_m_stateMachine != null)
                {
                    _m_stateMachine.ChangeState((int)EStateId.StateFree,_result.getFreeJewelId());
                    this._playerMakeSucSfx();
                }
                // With a free jewel, the slot before the newest one also gets _lastJewelId.
                // Example: a count of 5 sets slot 4 above and slot 3 here.
                _refreshBraceletProgress(_lastJewelId, (int)_result.getJewelCount() - 2);
            }
            else
            {
                if (_m_stateMachine != null)
                {
                    // StateEnd is chosen only for a finish below the full count. At the full count
                    // the machine goes to StateMove even when IsFinish is true.
                    if(_result.getJewelCount() != HotfixRefdataCoreMgr.instance.intimacyGeneralCore.bracelet_jewel_count && _result.getIsFinish())
                    {
                        _m_stateMachine.ChangeState((int) EStateId.StateEnd);
                        return;
                    }
                    _m_stateMachine.ChangeState((int)EStateId.StateMove);
                    this._playerMakeSucSfx();
                }
            }
            
        }

        /// <summary>
        /// 手动结束纪念品的服务器回包
        /// </summary>
        /// <param name="_args"></param>
        private void _onMakeBraceletResultManual(params object[] _args)
        {
            var _result = (GS2GC_201_013_RetEndMakeBracelet) _args[0];
            if (_result == null || _m_data == null || _m_data.JewelMoveInfoList == null)
            {
                return;
            }

            _m_data.IsFinish = true;
            _m_data.GradeId = _result.getGradeId();
            _m_data.JewelCount = _result.getJewelCount();
            _m_data.Score = _result.getScore();
            _m_data.ExtraScore = _result.getExtraScore();
            
            var _jewelInfoMove = _m_data.JewelMoveInfoList.Find(_info => { return _info.CurPosition.index == 2; });
            var _lastJewelId = _jewelInfoMove != null ? _jewelInfoMove.JewelId : 0;
            _refreshBraceletProgress(_lastJewelId, (int)_result.getJewelCount() - 1);
            //刷新积分 等级 数量、大师详情按钮
            _refreshInfo(_result.getGradeId(),_result.getScore(),_result.getJewelCount());

            var _jewelScoreGradeRef = HotfixRefdataCoreMgr.instance.jewelScoreGradeCore.getRef(_result.getGradeId());

            if (_m_stateMachine != null)
            {
                // Leaving StateEnd later triggers _reStart through _onStateChange.
                _m_stateMachine.ChangeState((int)EStateId.StateEnd);
            }
        }

        /// <summary>
        /// Expects the args in this order: jewel list, positive flag, next-is-special flag. Fewer
        /// than three args, or an empty list, leave the state unchanged.
        /// </summary>
        private void _onGetJewelShowList(params object[] _args)
        {
            if (_m_data == null || _args == null || _args.Length < 3)
            {
                return;
            }
            var _nextInfoJewelList = (List<Intimacy_nextShowJewel>) _args[0];
            var _bIsPositive = (bool) _args[1];
            var _bNextIsSpecial = (bool) _args[2];
            if (_nextInfoJewelList == null || _nextInfoJewelList.Count == 0)
            {
                Debug.LogError("服务器返回需要展示的珠子列表为空");
                return;
            }

            _m_data.NextShowJewelList = _nextInfoJewelList;
            _m_data.IsPositive = _bIsPositive;
            _m_data.nextIsSpecial = _bNextIsSpecial;
            if (_m_stateMachine != null)
            {
                // StateSwitch reads the stored list and flags from _m_data, so they are assigned
                // first.
                _m_stateMachine.ChangeState((int)EStateId.StateSwitch);
            }
        }
    }
}

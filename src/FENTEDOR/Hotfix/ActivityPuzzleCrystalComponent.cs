/*
 * Keeps the client-side state of the PUZZLE4 crystal puzzle activity and keeps the puzzle's
 * red-tip badge counts in step with it. On init it registers activity and achievement handlers and
 * sends an init request. The GS2GC_204_101 reply is consumed by onRetPuzzleInfo, which rebuilds
 * every list from the server. After that, the GS2GC push handlers patch the same fields in place.
 * Each handler recomputes the badges its change touches and then broadcasts a CConstHotfix message
 * for the UI. A timer task started in _onInitDone polls the treasure-box and free-chance badges,
 * comparing stored deadlines with Time.realtimeSinceStartup.
 */
using ALPackage;
using Hotfix;
using Hotfix.GC2GS.p204_PuzzleDiamondOp;
using Hotfix.GS2GC.p204_PuzzleDiamondOp;
using Hotfix.HotfixCommon;
using Hotfix.HotfixEnum;
using System.Collections.Generic;
using UnityEngine;
namespace FENTEDOR.Hotfix
{
    /// <summary>
    /// 水晶谜题
    /// </summary>
    public class ActivityPuzzleCrystalComponent : BaseComponent
    {
        public const string NAME = "ActivityPuzzleCrystalComponent";

        /// <summary>
        /// Set to true only by onRetPuzzleInfo, and set back to false by clear(), so isInited
        /// reports whether server data has arrived since the last clear.
        /// </summary>
        private bool _m_bIsInited = false;

        //免费机会剩余
        private int _m_freeDice = 0;
        //水晶谜题地图
        private CrystalPuzzleMapRefObj _m_CrystalPuzzleMapRefObj = null;
        //立方体数组
        private Dictionary<long, int> _m_openedCubeIndexList = new Dictionary<long, int>();
        //地图获得免费机会 剩余时间
        private long _m_leftGainFreeChanceTime = -1;
        //已领取线段奖励id
        private List<long> _m_takenLineBoxList = new List<long>();
        //增益
        private List<PuzzleBuffInfo> _m_buffList = new List<PuzzleBuffInfo>();
        //宝藏箱
        private List<PuzzleTreasureBox> _m_treasureBoxList = new List<PuzzleTreasureBox>();
        //是否地图清除
        private bool _m_isMapClean = false;
        //是否领取成就奖励
        private bool _m_isGainMapCleanReward = false;

        /// <summary>
        /// Handle of the timer task that runs setOnTimeRed. It must be discarded through
        /// _discardUpdateTaskRed so that no old task keeps running after a restart or a clear.
        /// </summary>
        private NPMonoTaskTimerAction _m_ftTimerTaskRed = null;

        //每次打开水晶谜题界面 产生的日志
        private List<Common_PuzzleCrackLog> _m_commonPuzzleCrackLogList = new List<Common_PuzzleCrackLog>();


        public override string componentName
        {
            get { return NAME; }
        }

        public bool isInited
        {
            get
            {
                return _m_bIsInited;
            }
        }

        /// <summary>
        /// Empties the cube, line, buff and box lists but leaves the map reference and flags alone.
        /// Those are overwritten when the init reply arrives. The handlers are registered before
        /// the first request so that activity events arriving meanwhile are not missed.
        /// </summary>
        protected override void _dealInit()
        {
            if (_AALMonoMain.instance.showDebugOutput)
            {
                Debug.Log(string.Format("【{0}】[Hotfix] ActivityPuzzleCrystalComponent deal init", Time.frameCount));
            }

            if (this._m_openedCubeIndexList != null)
            {
                this._m_openedCubeIndexList.Clear();
            }

            if (this._m_takenLineBoxList != null)
            {
                this._m_takenLineBoxList.Clear();
            }

            if (this._m_buffList != null)
            {
                this._m_buffList.Clear();
            }

            if (this._m_treasureBoxList != null)
            {
                this._m_treasureBoxList.Clear();
            }

            WinMsg.RegisterMsg(WinMsgType.ACTIVITY_START, _onActivityStart);
            WinMsg.RegisterMsg(WinMsgType.ACHIEVE_CHG, _onAchieveChg);
            WinMsg.RegisterMsg(WinMsgType.ACTIVITY_END, _onActivityEndClose);
            WinMsg.RegisterMsg(WinMsgType.ACTIVITY_CLOSE, _onActivityEndClose);

            _setAchievementRewardCount();

            // Asks the server for the full puzzle state. isInited stays false until
            // onRetPuzzleInfo handles the reply.
            this.reqActivityData();

        }

        /// <summary>
        /// Unregisters exactly the four handlers that _dealInit registered, so the delegates no
        /// longer reach a discarded component. It then resets the state and stops the timer through
        /// clear().
        /// </summary>
        protected override void _onDiscard()
        {
            WinMsg.UnregisterMsg(WinMsgType.ACTIVITY_START, _onActivityStart);
            WinMsg.UnregisterMsg(WinMsgType.ACHIEVE_CHG, _onAchieveChg);
            WinMsg.UnregisterMsg(WinMsgType.ACTIVITY_END, _onActivityEndClose);
            WinMsg.UnregisterMsg(WinMsgType.ACTIVITY_CLOSE, _onActivityEndClose);

            this.clear();
            if (_AALMonoMain.instance.showDebugOutput)
            {
                Debug.Log(string.Format("【{0}】[Hotfix] ActivityPuzzleCrystalComponent discard", Time.frameCount));
            }
        }

        /// <summary>
        /// Starts the badge polling only now, because before this point the box and deadline fields
        /// are not yet filled from the server.
        /// </summary>
        protected override void _onInitDone()
        {
            _initUpdateTaskRed();
            ALMsgSys.SendMsg(CConstHotfix.MSG_PUZZLE_INIT_DONE);
        }

        protected override void _onInitFail()
        {

        }

        /// <summary>
        /// Resets all puzzle state and stops the timer task, and it is also used on discard.
        /// _m_freeDice and the crack log list are not touched here.
        /// </summary>
        public void clear()
        {
            _discardUpdateTaskRed();

            if (_m_openedCubeIndexList != null)
            {
                _m_openedCubeIndexList.Clear();
            }

            if (_m_takenLineBoxList != null)
            {
                _m_takenLineBoxList.Clear();
            }

            if (_m_buffList != null)
            {
                _m_buffList.Clear();
            }

            if (_m_treasureBoxList != null)
            {
                _m_treasureBoxList.Clear();
            }

            _m_CrystalPuzzleMapRefObj = null;
            _m_bIsInited = false;
            _m_leftGainFreeChanceTime = -1;

            _m_isMapClean = false;
            _m_isGainMapCleanReward = false;
        }

        private void _discardUpdateTaskRed()
        {
            if (null != _m_ftTimerTaskRed)
            {
                _m_ftTimerTaskRed.discard();
            }
            _m_ftTimerTaskRed = null;
        }

        /// <summary>
        /// Discarding first keeps at most one timer task alive, even if init completes more than
        /// once.
        /// </summary>
        private void _initUpdateTaskRed()
        {
            _discardUpdateTaskRed();//确保之前的停掉
            _m_ftTimerTaskRed = NPMonoTaskTimerAction.makeFrameTask(setOnTimeRed, 1.0f);
        }

        /// <summary>
        /// Checks only the first treasure box in the list. Its badge is 1 when that box's cdMs is
        /// smaller than the whole seconds since startup, and 0 when there is no box or cdMs is not
        /// smaller. It then re-checks the free-chance deadline on the same tick.
        /// </summary>
        private void setOnTimeRed()
        {
            PuzzleTreasureBox box = getFirstBox();
            if(box == null)
            {
                RefdataRedTipMgr.instance.setCountByRefRedTipId((long)EPuzzleRedTipType.TREASURE_BOX, 0);
            }
            else
            {
                if (box.cdMs - (long)Time.realtimeSinceStartup < 0)
                {
                    RefdataRedTipMgr.instance.setCountByRefRedTipId((long)EPuzzleRedTipType.TREASURE_BOX, 1);
                }
                else
                {
                    RefdataRedTipMgr.instance.setCountByRefRedTipId((long)EPuzzleRedTipType.TREASURE_BOX, 0);
                }
            }

            //宝箱里有机会的红点
            _checkFreeRed();
        }

        /// <summary>
        /// Turns the stored free-chance deadline into the FREE_TIME badge. The value -1 means no
        /// pending deadline, and the check then returns without changing the badge. When the
        /// activity is not running, the badge is forced to 0 before the deadline is looked at.
        /// </summary>
        private void _checkFreeRed()
        {
            if(!NPPlayer.instance.commonActivityComponent.isActivityRunning((long)(ECommonActivity.PUZZLE4)))
            {
                RefdataRedTipMgr.instance.setCountByRefRedTipId((long)EPuzzleRedTipType.FREE_TIME, 0);
                return;
            }

            if (this._m_leftGainFreeChanceTime == -1)
            {
                return;
            }
            // Example: a deadline of 103 with realtimeSinceStartup at 102.4 gives 103 - 102 = 1,
            // so the badge stays 0. At 103.0 the difference is 0 and the badge fires.
            if ((this._m_leftGainFreeChanceTime - (long)Time.realtimeSinceStartup) <= 0)
            {
                // Resetting to -1 makes the badge and the MSG_PUZZLE_GAIN_BOX_TIMER broadcast fire
                // once per deadline. They fire again only after a new deadline comes from
                // onRetPuzzleInfo or FreeDiceChged.
                this._m_leftGainFreeChanceTime = -1;
                RefdataRedTipMgr.instance.setCountByRefRedTipId((long)EPuzzleRedTipType.FREE_TIME, 1);
                ALMsgSys.SendMsg(CConstHotfix.MSG_PUZZLE_GAIN_BOX_TIMER);
            }
            else
            {
                RefdataRedTipMgr.instance.setCountByRefRedTipId((long)EPuzzleRedTipType.FREE_TIME, 0);
            }
        }

        /// <summary>
        /// The first parameter must hold a boxed long activity id, because unboxing any other type
        /// with (long) throws InvalidCastException. Only PUZZLE4 triggers a data request. The
        /// achievement badge and the CLEANUP_SCREEN message are handled for any activity that
        /// starts.
        /// </summary>
        private void _onActivityStart(object[] _params)
        {
            if(_params == null || _params.Length < 1)
            {
                return;
            }

            if((long)(_params[0]) == (long)(ECommonActivity.PUZZLE4))
            {
                reqActivityData();
            }

            _setAchievementRewardCount();
            WinMsg.SendMsg(WinMsgType.CLEANUP_SCREEN);
        }

        /// <summary>
        /// For PUZZLE4 it drops progress data and then recomputes each badge from the emptied
        /// state. The map reference and the buff list are kept. For other activities it only sends
        /// CLEANUP_SCREEN, and with empty parameters it sends nothing.
        /// </summary>
        private void _onActivityEndClose(object[] _params)
        {
            if(_params == null || _params.Length == 0)
            {
                return;
            }

            if((long)_params[0] == (long)(ECommonActivity.PUZZLE4))
            {
                this._m_freeDice = 0;
                this._m_leftGainFreeChanceTime = -1;

                if (this._m_commonPuzzleCrackLogList != null)
                {
                    this._m_commonPuzzleCrackLogList.Clear();
                }

                if (this._m_openedCubeIndexList != null)
                {
                    this._m_openedCubeIndexList.Clear();
                }

                if (this._m_takenLineBoxList != null)
                {
                    this._m_takenLineBoxList.Clear();
                }

                if (this._m_treasureBoxList != null)
                {
                    this._m_treasureBoxList.Clear();
                }

                this._m_isMapClean = false;
                this._m_isGainMapCleanReward = false;

                // Badge recompute after the reset: FREE_COUNT becomes 0. The line reward count can
                // only fall to 0 here (or be skipped when no map is set), since every cube now
                // reads as unopened.
                _setRedFreeCount();
                _setRedLineReward();
                _checkFreeRed();
                _refreshMapDoneRewardRed();
                _setAchievementRewardCount();
            }

            WinMsg.SendMsg(WinMsgType.CLEANUP_SCREEN);
        }

        /// <summary>
        /// Same parameter rule as _onActivityStart: the first element must be a boxed long.
        /// </summary>
        private void _onAchieveChg(object[] _params)
        {
            if (_params == null || _params.Length == 0)
            {
                return;
            }

            // Only achievement changes of PUZZLE4 itself recompute the PUZZLE4 achievement badge.
            if(((long)_params[0]) != (long)(ECommonActivity.PUZZLE4))
            {
                return;
            }

            _setAchievementRewardCount();
        }

        /// <summary>
        /// Shows the activity's achievement reward count while PUZZLE4 is RUNNING or END. Any other
        /// status, or no activity info at all, sets the ACH_REWARD badge to 0.
        /// </summary>
        private void _setAchievementRewardCount()
        {
            CommonActivityInfo info = NPPlayer.instance.commonActivityComponent.getActivityInfo((long)(ECommonActivity.PUZZLE4));
            if(info != null)
            {
                if(info.ActivityStatus == EActivityStatus.RUNNING || info.ActivityStatus == EActivityStatus.END)
                {
                    RefdataRedTipMgr.instance.setCountByRefRedTipId((long)(EPuzzleRedTipType.ACH_REWARD), info.getAchievementRewardCount());
                    return;
                }
            }
            RefdataRedTipMgr.instance.setCountByRefRedTipId((long)(EPuzzleRedTipType.ACH_REWARD), 0);
        }

        private void _setRedFreeCount()
        {
            RefdataRedTipMgr.instance.setCountByRefRedTipId((long)(EPuzzleRedTipType.FREE_COUNT), this._m_freeDice);
        }

        /// <summary>
        /// The MAP_DONE_GET badge is 1 only when the map is cleared and its clear reward has not
        /// yet been taken.
        /// </summary>
        private void _refreshMapDoneRewardRed()
        {
            if(this._m_isMapClean && !this._m_isGainMapCleanReward)
            {
                RefdataRedTipMgr.instance.setCountByRefRedTipId((long)EPuzzleRedTipType.MAP_DONE_GET, 1);
                return;
            }
            RefdataRedTipMgr.instance.setCountByRefRedTipId((long)EPuzzleRedTipType.MAP_DONE_GET, 0);
        }

        /// <summary>
        /// Counts the claimable line rewards of the current map. A line qualifies when its
        /// map_reward_type_id matches the map's, its id is not in the taken list, and every cube
        /// index it lists has a crack count above 0. With no map set, it returns without touching
        /// the REWARD badge, so the old count stays.
        /// </summary>
        private void _setRedLineReward()
        {
            if(this._m_CrystalPuzzleMapRefObj == null)
            {
                return;
            }

            List<CrystalPuzzleLineRefObj> lineList = HotfixRefdataCoreMgr.instance.crystalPuzzleLineCore.refList;
            if(lineList != null)
            {
                int rewardCount = 0;
                foreach (CrystalPuzzleLineRefObj crystalPuzzleLineRefObj in lineList)
                {
                    if (crystalPuzzleLineRefObj != null)
                    {
                        //有可以领取的奖励
                        if (crystalPuzzleLineRefObj.map_reward_type_id == this._m_CrystalPuzzleMapRefObj.map_reward_type_id &&
                            !this._m_takenLineBoxList.Contains(crystalPuzzleLineRefObj.id))
                        {
                            bool b_allopened = true;

                            // Example: a line with cube_list [3, 7] and opened counts {3: 2, 7: 0}
                            // fails on index 7 and is not counted. A line with an empty cube_list
                            // counts as fully opened.
                            foreach (long index in crystalPuzzleLineRefObj.cube_list)
                            {
                                int openedCount = 0;
                                if (!this._m_openedCubeIndexList.TryGetValue(index, out openedCount) || openedCount == 0)
                                {
                                    b_allopened = false;
                                    break;
                                }
                            }

                            if (b_allopened)
                            {
                                ++rewardCount;
                            }
                        }
                    }
                }

                RefdataRedTipMgr.instance.setCountByRefRedTipId((long)(EPuzzleRedTipType.REWARD), rewardCount);
                return;
            }
            RefdataRedTipMgr.instance.setCountByRefRedTipId((long)(EPuzzleRedTipType.REWARD), 0);
        }

        public int getFreeDice()
        {
            return this._m_freeDice;
        }         

        public bool getIsMapClean()
        {
            return this._m_isMapClean;
        }

        public bool getIsGainMapCleanReward()
        {
            return this._m_isGainMapCleanReward;
        }

        public CrystalPuzzleMapRefObj getCrystalPuzzleMapRefObj()
        {
            return _m_CrystalPuzzleMapRefObj;
        }

        public long getMapId()
        {
            if (this._m_CrystalPuzzleMapRefObj == null)
            {
                return 0;
            }
            return this._m_CrystalPuzzleMapRefObj.id;
        }

        /// <summary>
        /// Counts as contained only when the stored crack count is above 0. An index stored with 0
        /// returns false here, while getCubeOpenCount returns that 0.
        /// </summary>
        public bool ContainsCubeIndex(long _index)
        {
            if (this._m_openedCubeIndexList == null || this._m_openedCubeIndexList.Count == 0)
            {
                return false;
            }
            return this._m_openedCubeIndexList.ContainsKey(_index) && this._m_openedCubeIndexList[_index] > 0;
        }

        public int getCubeOpenCount(long _index)
        {
            if(this._m_openedCubeIndexList == null || this._m_openedCubeIndexList.Count == 0)
            {
                return 0;
            }

            if (!this._m_openedCubeIndexList.ContainsKey(_index))
            {
                return 0;
            }

            return this._m_openedCubeIndexList[_index];
        }

        public bool ContainsLineId(long _id)
        {
            if (this._m_takenLineBoxList == null || this._m_takenLineBoxList.Count == 0)
            {
                return false;
            }
            return this._m_takenLineBoxList.Contains(_id);
        }

        /// <summary>
        /// Appends this component's taken line ids to the caller's list, so the argument is the
        /// destination. The caller's existing entries are kept, and a null argument does nothing.
        /// </summary>
        public void AddRangeTakenLineBoxList(List<long> _takenLineBoxList)
        {
            if(_takenLineBoxList != null && this._m_takenLineBoxList != null)
            {
                _takenLineBoxList.AddRange(this._m_takenLineBoxList);
            }
        }

        /// <summary>
        /// Appends the current buffs to the caller's list; the argument is filled, not read.
        /// </summary>
        public void AddRangeBuffList(List<PuzzleBuffInfo> _buffList)
        {
            if (_buffList != null && this._m_buffList != null)
            {
                _buffList.AddRange(this._m_buffList);
            }
        }

        /// <summary>
        /// Appends the current treasure boxes to the caller's list in stored order, so the element
        /// at index 0 matches getFirstBox.
        /// </summary>
        public void AddRangeTreasureBoxList(List<PuzzleTreasureBox> _treasureBoxList)
        {
            if (_treasureBoxList != null && this._m_treasureBoxList != null)
            {
                _treasureBoxList.AddRange(this._m_treasureBoxList);
            }
        }

        /// <summary>
        /// Returns the element at index 0. Boxes from the init reply come first in server order and
        /// later gains are appended, so this is the earliest held box.
        /// </summary>
        public PuzzleTreasureBox getFirstBox()
        {
            if(this._m_treasureBoxList == null || this._m_treasureBoxList.Count == 0)
            {
                return null;
            }
            return this._m_treasureBoxList[0];
        }

        public int getBoxCount()
        {
            if(this._m_treasureBoxList == null || this._m_treasureBoxList.Count == 0)
            {
                return 0;
            }
            return this._m_treasureBoxList.Count;
        }

        /// <summary>
        /// Returns the first non-null buff whose type matches, or null when there is no match.
        /// </summary>
        public PuzzleBuffInfo GetBuffInfo(EPuzzleBuffType _buffType)
        {
            if(this._m_buffList == null || this._m_buffList.Count == 0)
            {
                return null;
            }

            foreach(PuzzleBuffInfo info in this._m_buffList)
            {
                if(info != null)
                {
                    if(info.buffType == _buffType)
                    {
                        return info;
                    }
                }
            }

            return null;
        }

        /// <summary>
        /// Replaces all state with the server snapshot. _msg must not be null. Cubes whose id has
        /// no cube-map ref are skipped. Two cubes mapping to the same index make Dictionary.Add
        /// throw ArgumentException, so each cube id must map to a distinct index.
        /// </summary>
        public void onRetPuzzleInfo(GS2GC_204_101_RetPuzzleInit _msg)
        {
            this._m_bIsInited = true;
            if (_AALMonoMain.instance.showDebugOutput)
            {
                Debug.Log(string.Format("【{0}】[Hotfix] ActivityPuzzleCrystalComponent got server data", Time.frameCount));
            }

            this._m_freeDice = _msg.getFreeDice();

            this._m_openedCubeIndexList.Clear();
            this._m_takenLineBoxList.Clear();
            this._m_buffList.Clear();
            this._m_treasureBoxList.Clear();

            foreach (Common_PuzzleCube pcube in _msg.getOpenedCubes())
            {
                CrystalPuzzleCubeMapRefObj refobj = HotfixRefdataCoreMgr.instance.crystalPuzzleCubeMapCore.getRef(pcube.getCubeId());

                if (refobj != null)
                {
                    this._m_openedCubeIndexList.Add(refobj.index, pcube.getCrackNum());
                }
            }

            this._m_takenLineBoxList.AddRange(_msg.getTakenLineBoxes());
            // May be null when the map id has no ref. _setRedLineReward then leaves the REWARD
            // badge unchanged and getMapId returns 0.
            this._m_CrystalPuzzleMapRefObj = HotfixRefdataCoreMgr.instance.crystalPuzzleMapCore.getRef(_msg.getMapId());

            foreach (Puzzle_Buff bf in _msg.getBuffList())
            {
                this._m_buffList.Add(new PuzzleBuffInfo(bf));
            }

            foreach (Puzzle_TreasureBox tbox in _msg.getTreasureBoxes())
            {
                this._m_treasureBoxList.Add(new PuzzleTreasureBox(tbox));
            }

            // Stores the deadline as whole seconds on the realtimeSinceStartup clock, rounded up.
            // Example: 2500 ms left at 100.3 s gives 2.5 + 100.3 = 102.8, so 103. A value of 0 ms
            // still gives a deadline, at ceil(now).
            this._m_leftGainFreeChanceTime = (long)System.Math.Ceiling(_msg.getLeftGainFreeChanceTimeMs() / 1000.0f + Time.realtimeSinceStartup);

            this._m_isMapClean = _msg.getIsMapClean();
            this._m_isGainMapCleanReward = _msg.getIsGainMapCleanReward();

            // The FREE_TIME badge is not set here; the timer's next _checkFreeRed sets it. The
            // flags and lists are filled before this point because each badge reads them.
            _setRedFreeCount();
            _setRedLineReward();
            _refreshMapDoneRewardRed();
            this.setInitDone();
        }

        /// <summary>
        /// Forwards the roll result to the UI unchanged, with no error-code check. Cube and dice
        /// changes are applied by the push handlers such as OnRevealCube and FreeDiceChged.
        /// </summary>
        public void RetRollOne(GS2GC_204_102_RetRollOne _msg)
        {
            ALMsgSys.SendMsg(CConstHotfix.MSG_PUZZLE_ROLL_ONE, _msg);
        }

        public void RetRolTen(GS2GC_204_103_RetRolTen _msg)
        {
            ALMsgSys.SendMsg(CConstHotfix.MSG_PUZZLE_ROLL_TEN, _msg);
        }

        /// <summary>
        /// A non-zero error code shows the server error tip and skips the broadcast, so UI
        /// listeners only see successful selections.
        /// </summary>
        public void RetSelectBuffChoices(GS2GC_204_104_RetSelectBuffChoices _msg)
        {
            if (_msg.getErrCode() != 0)
            {
                GUIAddSceneCenterTip.instance.showErrorInfo(_msg.getErrCode());
                return;
            }

            ALMsgSys.SendMsg(CConstHotfix.MSG_PUZZLE_SELECT_BUFF, _msg);
        }

        public void RetEnterPuzzle(GS2GC_204_110_RetEnterPuzzle _msg)
        {
            if (_msg.getErrCode() != 0)
            {
                GUIAddSceneCenterTip.instance.showErrorInfo(_msg.getErrCode());
            }
        }

        /// <summary>
        /// Only reports errors. The taken line id is stored only when OnLineBoxTaken arrives.
        /// </summary>
        public void RetTakeLineBox(GS2GC_204_105_RetTakeLineBox _msg)
        {
            if (_msg.getErrCode() != 0)
            {
                GUIAddSceneCenterTip.instance.showErrorInfo(_msg.getErrCode());
            }
        }

        public void RetSendTreasureHelp(GS2GC_204_106_RetSendTreasureHelp _msg)
        {
            if (_msg.getErrCode() != 0)
            {
                GUIAddSceneCenterTip.instance.showErrorInfo(_msg.getErrCode());
                return;
            }

            ALMsgSys.SendMsg(CConstHotfix.MSG_PUZZLE_SEND_FRIEND_HELP, _msg);
        }

        /// <summary>
        /// Only reports errors. Box removal is applied in OnTreasureBoxRemoved.
        /// </summary>
        public void RetTakeTreasureBox(GS2GC_204_107_RetTakeTreasureBox _msg)
        {
            if (_msg.getErrCode() != 0)
            {
                GUIAddSceneCenterTip.instance.showErrorInfo(_msg.getErrCode());
            }
        }

        /// <summary>
        /// Inserts or overwrites the crack count for the revealed cube's index. An unknown cube id
        /// changes no state but still broadcasts and recomputes the line reward badge.
        /// </summary>
        public void OnRevealCube(GS2GC_204_152_OnRevealCube _msg)
        {
            if (_msg == null || _msg.getCubeInfo() == null)
            {
                return;
            }

            if (this._m_openedCubeIndexList == null)
            {
                this._m_openedCubeIndexList = new Dictionary<long, int>();
            }

            CrystalPuzzleCubeMapRefObj refobj = HotfixRefdataCoreMgr.instance.crystalPuzzleCubeMapCore.getRef(_msg.getCubeInfo().getCubeId());
            if (refobj != null)
            {
                if (this._m_openedCubeIndexList.ContainsKey(refobj.index))
                {
                    this._m_openedCubeIndexList[refobj.index] = _msg.getCubeInfo().getCrackNum();
                }
                else
                {
                    this._m_openedCubeIndexList.Add(refobj.index, _msg.getCubeInfo().getCrackNum());
                }
            }

            // The UI hears of the reveal before the REWARD badge is recomputed from the new count.
            ALMsgSys.SendMsg(CConstHotfix.MSG_PUZZLE_ON_REVEAL_CUBE, _msg);

            _setRedLineReward();
        }

        /// <summary>
        /// Replaces any buff of the same type, so the list holds at most one buff per type. The
        /// replaced buff moves to the end of the list.
        /// </summary>
        public void OnGainBuff(GS2GC_204_153_OnGainBuff _msg)
        {
            if (this._m_buffList == null)
            {
                this._m_buffList = new List<PuzzleBuffInfo>();
            }

            foreach (PuzzleBuffInfo info in this._m_buffList)
            {
                if (info.buffType == _msg.getBuff().getBuffType())
                {
                    // The break must follow Remove, because continuing a foreach over a changed
                    // List throws InvalidOperationException.
                    this._m_buffList.Remove(info);
                    break;
                }
            }

            this._m_buffList.Add(new PuzzleBuffInfo(_msg.getBuff()));
            ALMsgSys.SendMsg(CConstHotfix.MSG_PUZZLE_ON_GAIN_BUFF);
        }

        /// <summary>
        /// Updates the matching buff in place. When no buff of that type is held nothing is added,
        /// but MSG_PUZZLE_ON_GAIN_BUFF is still sent.
        /// </summary>
        public void OnBuffChoiceUpdated(GS2GC_204_154_OnBuffChoiceUpdated _msg)
        {
            if (this._m_buffList == null)
            {
                this._m_buffList = new List<PuzzleBuffInfo>();
            }

            foreach (PuzzleBuffInfo info in this._m_buffList)
            {
                if (info.buffType == _msg.getBuff().getBuffType())
                {
                    info.update(_msg.getBuff());
                    break;
                }
            }

            ALMsgSys.SendMsg(CConstHotfix.MSG_PUZZLE_ON_GAIN_BUFF);
        }

        /// <summary>
        /// Removes the first buff of the given type. The same MSG_PUZZLE_ON_GAIN_BUFF message is
        /// used for gain, update and removal.
        /// </summary>
        public void OnRemoveBuff(GS2GC_204_155_OnRemoveBuff _msg)
        {
            if (this._m_buffList == null)
            {
                this._m_buffList = new List<PuzzleBuffInfo>();
            }

            foreach (PuzzleBuffInfo info in this._m_buffList)
            {
                if (info.buffType == _msg.getBuffType())
                {
                    this._m_buffList.Remove(info);
                    break;
                }
            }
            ALMsgSys.SendMsg(CConstHotfix.MSG_PUZZLE_ON_GAIN_BUFF);
        }

        /// <summary>
        /// Appends without checking instanceId, so a repeated push adds a second entry with the
        /// same id.
        /// </summary>
        public void OnGainTreasureBox(GS2GC_204_156_OnGainTreasureBox _msg)
        {
            if(this._m_treasureBoxList == null)
            {
                this._m_treasureBoxList = new List<PuzzleTreasureBox>();
            }

            this._m_treasureBoxList.Add(new PuzzleTreasureBox(_msg.getBox()));            
            ALMsgSys.SendMsg(CConstHotfix.MSG_PUZZLE_ON_TREASURE_BOX_GAIN);
        }

        /// <summary>
        /// Boxes are matched by instanceId. An unknown id changes nothing, but listeners are still
        /// told.
        /// </summary>
        public void OnTreasureBoxUpdated(GS2GC_204_157_OnTreasureBoxUpdated _msg)
        {
            if (this._m_treasureBoxList == null)
            {
                this._m_treasureBoxList = new List<PuzzleTreasureBox>();
            }

            foreach (PuzzleTreasureBox box in this._m_treasureBoxList)
            {
                if (box.instanceId == _msg.getBox().getInstanceId())
                {
                    box.update(_msg.getBox());
                    break;
                }
            }

            ALMsgSys.SendMsg(CConstHotfix.MSG_PUZZLE_ON_TREASURE_BOX_GAIN);
        }

        /// <summary>
        /// Removes the first box with the instanceId. Removing the box at index 0 changes which box
        /// setOnTimeRed checks next.
        /// </summary>
        public void OnTreasureBoxRemoved(GS2GC_204_158_OnTreasureBoxRemoved _msg)
        {
            if (this._m_treasureBoxList == null)
            {
                this._m_treasureBoxList = new List<PuzzleTreasureBox>();
            }

            foreach (PuzzleTreasureBox box in this._m_treasureBoxList)
            {
                if (box.instanceId == _msg.getInstanceId())
                {
                    this._m_treasureBoxList.Remove(box);
                    break;
                }
            }

            ALMsgSys.SendMsg(CConstHotfix.MSG_PUZZLE_ON_TREASURE_BOX_GAIN);
        }

        /// <summary>
        /// Adds the id without a duplicate check. The lookups only use Contains, so a repeated id
        /// has no further effect on the badge.
        /// </summary>
        public void OnLineBoxTaken(GS2GC_204_159_OnLineBoxTaken _msg)
        {
            if (this._m_takenLineBoxList == null)
            {
                this._m_takenLineBoxList = new List<long>();
            }

            this._m_takenLineBoxList.Add(_msg.getBoxId());
            _setRedLineReward();

            ALMsgSys.SendMsg(CConstHotfix.MSG_PUZZLE_ON_LINE_BOX_UPDATE);
        }

        /// <summary>
        /// Starts a new map: opened cubes, taken lines and both clear flags are reset, while buffs,
        /// treasure boxes and free dice are kept.
        /// </summary>
        public void OnMapReset(GS2GC_204_160_OnMapReset _msg)
        {
            if (this._m_openedCubeIndexList != null)
            {
                this._m_openedCubeIndexList.Clear();
            }
            if (this._m_takenLineBoxList != null)
            {
                this._m_takenLineBoxList.Clear();
            }

            this._m_isMapClean = false;
            this._m_isGainMapCleanReward = false;
            // Set before the badge refresh so that _setRedLineReward counts lines for the new
            // map's reward type.
            this._m_CrystalPuzzleMapRefObj = HotfixRefdataCoreMgr.instance.crystalPuzzleMapCore.getRef(_msg.getMapId());            

            _setRedFreeCount();
            _setRedLineReward();
            _checkFreeRed();
            _refreshMapDoneRewardRed();


            ALMsgSys.SendMsg(CConstHotfix.MSG_PUZZLE_ON_MAP_RESET);
        }

        /// <summary>
        /// Replaces both the dice count and the deadline. This re-arms _checkFreeRed even after it
        /// has reset the deadline to -1. The FREE_TIME badge itself changes on the next timer
        /// check.
        /// </summary>
        public void FreeDiceChged(GS2GC_204_161_FreeDiceChged _msg)
        {
            this._m_freeDice = _msg.getFreeDice();
            this._m_leftGainFreeChanceTime = (long)System.Math.Ceiling(_msg.getLeftGainFreeChanceTimeMs() / 1000.0f + Time.realtimeSinceStartup);

            _setRedFreeCount();
            ALMsgSys.SendMsg(CConstHotfix.MSG_PUZZLE_FREE_DICE_CHG);
        }

        /// <summary>
        /// Success only broadcasts. The clear flags and the MAP_DONE_GET badge change when
        /// OnMapClean reports them.
        /// </summary>
        public void RetTakeMapCleanReward(GS2GC_204_112_RetTakeMapCleanReward _msg)
        {
            if (_msg == null)
            {
                return;
            }

            if(_msg.getErrCode() != 0)
            {
                GUIAddSceneCenterTip.instance.showErrorInfo(_msg.getErrCode());
                return;
            }

            ALMsgSys.SendMsg(CConstHotfix.MSG_PUZZLE_RET_TAKE_MAP_CLEAN_REWARD);
        }

        /// <summary>
        /// Both flags come from the server together, and the badge is recomputed from them before
        /// the UI is told.
        /// </summary>
        public void OnMapClean(GS2GC_204_164_OnMapClean _msg)
        {
            if (_msg == null)
            {
                return;
            }
            this._m_isMapClean = _msg.getIsMapClean();
            this._m_isGainMapCleanReward = _msg.getIsGainMapCleanReward();

            _refreshMapDoneRewardRed();

            ALMsgSys.SendMsg(CConstHotfix.MSG_PUZZLE_ON_MAP_CLEAN);
        }

        /// <summary>
        /// The GS2GC_204_101 reply type is what onRetPuzzleInfo consumes. That reply resets every
        /// list.
        /// </summary>
        public void reqActivityData()
        {
            NPGSClientListener.sendMsgByLog(new GC2GS_204_101_ReqPuzzleInit());
        }

        public void ReqRollOne()
        {
            NPGSClientListener.sendMsgByLog(new GC2GS_204_102_ReqRollOne());
        }

        public void ReqRollTen()
        {
            NPGSClientListener.sendMsgByLog(new GC2GS_204_103_ReqRollTen());
        }

        /// <summary>
        /// Sends the chosen buff type with the list of choice ids. The result arrives through
        /// RetSelectBuffChoices.
        /// </summary>
        public void ReqSelectBuffChoices(EPuzzleBuffType _buffType, List<long> _list)
        {
            NPGSClientListener.sendMsgByLog(new GC2GS_204_104_ReqSelectBuffChoices(_buffType, _list));
        }

        public void ReqTakeLineBox(long _lineId)
        {
            NPGSClientListener.sendMsgByLog(new GC2GS_204_105_ReqTakeLineBox(_lineId));
        }

        public void ReqSendTreasureHelp(long _instanceId)
        {
            NPGSClientListener.sendMsgByLog(new GC2GS_204_106_ReqSendTreasureHelp(_instanceId));
        }

        public void ReqTakeTreasureBox(long _instanceId)
        {
            NPGSClientListener.sendMsgByLog(new GC2GS_204_107_ReqTakeTreasureBox(_instanceId));
        }

        /// <summary>
        /// 请求进入水晶谜题时，产生的宝箱日志(如冲放)
        /// </summary>
        public void ReqEnterPuzzle()
        {
            NPGSClientListener.sendMsgByLog(new GC2GS_204_110_ReqEnterPuzzle());
        }

        /// <summary>
        /// The index list goes to the server as given, and the reply is handled by
        /// RetTakeMapCleanReward.
        /// </summary>
        public void ReqTakeMapCleanReward(List<int> _indexList)
        {
            NPGSClientListener.sendMsgByLog(new GC2GS_204_112_ReqTakeMapCleanReward(_indexList));
        }

    }
}

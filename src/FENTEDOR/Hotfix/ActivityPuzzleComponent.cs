/*
 * Keeps the client-side state of a puzzle activity (free dice, VIP score, opened cubes, taken line
 * rewards, buffs, treasure boxes, help seekers and crack logs) and turns it into red-tip counts
 * and local broadcasts. Data arrives from the game server in two forms: onRetPuzzleInit replaces
 * the whole snapshot, and the many On* handlers apply incremental pushes to the same collections.
 * Each change is followed by recomputing the affected red tips and sending an ALMsgSys message so
 * open windows can redraw. _dealInit registers activity-event handlers and requests the snapshot,
 * onRetPuzzleInit ends with setInitDone, and _onInitDone starts the timer that polls box and
 * free-dice countdowns. Req* methods only send requests; their results come back through the
 * matching Ret* handlers.
 */
using ALPackage;
using CommonEnum;
using Hotfix.GC2GS.p204_PuzzleOp;
using Hotfix.GS2GC.p204_PuzzleOp;
using Hotfix.HotfixCommon;
using Hotfix.HotfixEnum;
using System;
using System.Collections.Generic;
using UnityEngine;

namespace FENTEDOR.Hotfix
{
	public class ActivityPuzzleComponent : BaseComponent
	{
		public const string NAME = "ActivityPuzzleComponent";

		/// <summary>
		/// Set true only when the server snapshot has been applied in onRetPuzzleInit, and back to
		/// false by clear().
		/// </summary>
		private bool _m_bIsInited = false;

		private int _m_freeDice;

		private int _m_vipScore;

		/// <summary>
		/// Keyed by the cube map index (PuzzleCubeMapRefObj.index, not the cube id), with the crack
		/// count as value; a count of 0 is treated as not opened.
		/// </summary>
		private Dictionary<long, int> _m_openedCubeIndexList = new Dictionary<long, int>();

		/// <summary>
		/// Ids of line rewards already taken on the current map; _setRedLineReward skips these when
		/// counting claimable lines.
		/// </summary>
		private List<long> _m_takenLineBoxList = new List<long>();

		/// <summary>
		/// Reference data for the current map; null before the snapshot or after clear(), in which
		/// case getMapId returns 0 and _setRedLineReward leaves its tip untouched.
		/// </summary>
		private PuzzleMapRefObj _m_puzzleMapRefObj;

		private List<PuzzleBuffInfo> _m_buffList = new List<PuzzleBuffInfo>();

		private List<PuzzleTreasureBox> _m_treasureBoxList = new List<PuzzleTreasureBox>();

		/// <summary>
		/// Deadline in whole seconds of Time.realtimeSinceStartup for the next free-dice chance, or
		/// -1 when no countdown is pending; _checkFreeRed resets it to -1 once the deadline passes.
		/// </summary>
		private long _m_leftGainFreeChanceTime;

		private List<Common_PuzzleCrackLog> _m_commonPuzzleCrackLogList = new List<Common_PuzzleCrackLog>();

		private bool _m_isMapClean;

		private bool _m_isGainMapCleanReward;

		private List<Puzzle_PlayerInfo> _m_helpPlayerList = new List<Puzzle_PlayerInfo>();

		/// <summary>
		/// Timer task that drives setOnTimeRed; held so _discardUpdateTaskRed can stop it before a
		/// new one is made or the component is cleared.
		/// </summary>
		private NPMonoTaskTimerAction _m_ftTimerTaskRed;

		public override string componentName => NAME;

		public bool isInited => this._m_bIsInited;

		/// <summary>
		/// Empties the collections so a re-init starts from nothing, subscribes to activity start,
		/// end and achievement events, sets the achievement tip from the shared activity info and
		/// asks the server for the snapshot that onRetPuzzleInit will apply.
		/// </summary>
		protected override void _dealInit()
		{
			if (_AALMonoMain.instance.showDebugOutput)
			{
				Debug.Log(string.Format("【{0}】[Hotfix] ActivityPuzzleComponent deal init", Time.frameCount));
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
			if (this._m_helpPlayerList != null)
			{
				this._m_helpPlayerList.Clear();
			}
			WinMsg.RegisterMsg(WinMsgType.ACTIVITY_START_ANNOUNCE, new BroadcastCallBack(_onActivityStart));
			WinMsg.RegisterMsg(WinMsgType.ACHIEVE_REWARD_GAIN_STATE_CHG, new BroadcastCallBack(_onAchieveChg));
			WinMsg.RegisterMsg(WinMsgType.ACTIVITY_END_ANNOUNCE_CLOSE, new BroadcastCallBack(_onActivityEndClose));
			WinMsg.RegisterMsg(WinMsgType.ACTIVITY_END_ANNOUNCE_FORCE_CLOSE, new BroadcastCallBack(_onActivityEndClose));
			this._setAchievementRewardCount();
			this.reqActivityData();
		}

		/// <summary>
		/// Removes the four handlers added in _dealInit, then clear() stops the red-tip timer and
		/// drops cached state.
		/// </summary>
		protected override void _onDiscard()
		{
			WinMsg.UnregisterMsg(WinMsgType.ACTIVITY_START_ANNOUNCE, new BroadcastCallBack(_onActivityStart));
			WinMsg.UnregisterMsg(WinMsgType.ACHIEVE_REWARD_GAIN_STATE_CHG, new BroadcastCallBack(_onAchieveChg));
			WinMsg.UnregisterMsg(WinMsgType.ACTIVITY_END_ANNOUNCE_CLOSE, new BroadcastCallBack(_onActivityEndClose));
			WinMsg.UnregisterMsg(WinMsgType.ACTIVITY_END_ANNOUNCE_FORCE_CLOSE, new BroadcastCallBack(_onActivityEndClose));
			this.clear();
			if (_AALMonoMain.instance.showDebugOutput)
			{
				Debug.Log(string.Format("【{0}】[Hotfix] ActivityPuzzleComponent discard", Time.frameCount));
			}
		}

		/// <summary>
		/// Starts red-tip polling only here, after the snapshot is in place, so setOnTimeRed never
		/// runs against empty pre-init data, then announces that the puzzle data is ready.
		/// </summary>
		protected override void _onInitDone()
		{
			this._initUpdateTaskRed();
			ALMsgSys.SendMsg(HotfixMsgType.PUZZLE_ON_ACTIVITY_INIT);
		}

		protected override void _onInitFail()
		{
		}

		/// <summary>
		/// Stops the timer and resets map, cube, line, buff, box and help state; free dice, VIP
		/// score and the crack log are left as they are.
		/// </summary>
		public void clear()
		{
			this._discardUpdateTaskRed();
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
			if (this._m_helpPlayerList != null)
			{
				this._m_helpPlayerList.Clear();
			}
			this._m_puzzleMapRefObj = null;
			this._m_bIsInited = false;
			this._m_leftGainFreeChanceTime = -1L;
			this._m_isMapClean = false;
			this._m_isGainMapCleanReward = false;
		}

		private void _discardUpdateTaskRed()
		{
			if (this._m_ftTimerTaskRed != null)
			{
				this._m_ftTimerTaskRed.discard();
			}
			this._m_ftTimerTaskRed = null;
		}

		/// <summary>
		/// Discarding first guarantees at most one timer task calls setOnTimeRed, even if init
		/// completes more than once.
		/// </summary>
		private void _initUpdateTaskRed()
		{
			this._discardUpdateTaskRed();
			this._m_ftTimerTaskRed = NPMonoTaskTimerAction.makeFrameTask(new Action(this.setOnTimeRed), 1f);
		}

		/// <summary>
		/// Sets the box tip from the first treasure box only: the tip is 1 when cdMs minus the
		/// truncated seconds since startup is negative. With cdMs 100, at 100.7s the difference is
		/// 100 - 100 = 0 and the tip stays 0; at 101.0s it is -1 and the tip becomes 1. It then
		/// checks the free-dice countdown.
		/// </summary>
		private void setOnTimeRed()
		{
			PuzzleTreasureBox firstBox = this.getFirstBox();
			if (firstBox == null)
			{
				RefdataRedTipMgr.instance.setCountByRefRedTipId(HotfixConst.RED_TIP_PUZZLE_BOX, 0L);
			}
			else if (firstBox.cdMs - (long)Time.realtimeSinceStartup < 0L)
			{
				RefdataRedTipMgr.instance.setCountByRefRedTipId(HotfixConst.RED_TIP_PUZZLE_BOX, 1L);
			}
			else
			{
				RefdataRedTipMgr.instance.setCountByRefRedTipId(HotfixConst.RED_TIP_PUZZLE_BOX, 0L);
			}
			this._checkFreeRed();
		}

		/// <summary>
		/// When the activity is not running the free-receive tip is forced to 0. When a countdown
		/// is pending, the deadline is compared with the truncated current second; with a deadline
		/// of 18, a tick at 18.0s gives 0, which is not above zero, so the tip is set to 1,
		/// PUZZLE_FREE_TIME_DONE is sent and the field becomes -1 so the message goes out once.
		/// With no countdown pending (-1) the tip is left unchanged.
		/// </summary>
		private void _checkFreeRed()
		{
			if (!NPPlayer.instance.commonActivityComponent.isActivityRunning(HotfixConst.PUZZLE_ACTIVITY_ID))
			{
				RefdataRedTipMgr.instance.setCountByRefRedTipId(HotfixConst.RED_TIP_PUZZLE_FREE_RECEIVE, 0L);
			}
			else if (this._m_leftGainFreeChanceTime != -1L)
			{
				if (this._m_leftGainFreeChanceTime - (long)Time.realtimeSinceStartup <= 0L)
				{
					this._m_leftGainFreeChanceTime = -1L;
					RefdataRedTipMgr.instance.setCountByRefRedTipId(HotfixConst.RED_TIP_PUZZLE_FREE_RECEIVE, 1L);
					ALMsgSys.SendMsg(HotfixMsgType.PUZZLE_FREE_TIME_DONE);
				}
				else
				{
					RefdataRedTipMgr.instance.setCountByRefRedTipId(HotfixConst.RED_TIP_PUZZLE_FREE_RECEIVE, 0L);
				}
			}
		}

		/// <summary>
		/// The map-done tip is 1 only while the map is cleared and its reward has not yet been
		/// collected.
		/// </summary>
		private void _refreshMapDoneRewardRed()
		{
			if (this._m_isMapClean && !this._m_isGainMapCleanReward)
			{
				RefdataRedTipMgr.instance.setCountByRefRedTipId(HotfixConst.RED_TIP_PUZZLE_MAP_DONE_REWARD, 1L);
			}
			else
			{
				RefdataRedTipMgr.instance.setCountByRefRedTipId(HotfixConst.RED_TIP_PUZZLE_MAP_DONE_REWARD, 0L);
			}
		}

		/// <summary>
		/// The first parameter must be a boxed long, as the unboxing cast would otherwise throw.
		/// Only the puzzle activity id triggers a fresh snapshot request, but the achievement tip
		/// and the global red-tip refresh are updated for any activity start.
		/// </summary>
		private void _onActivityStart(object[] _params)
		{
			if (_params != null && _params.Length >= 1)
			{
				if ((long)_params[0] == HotfixConst.PUZZLE_ACTIVITY_ID)
				{
					this.reqActivityData();
				}
				this._setAchievementRewardCount();
				WinMsg.SendMsg(WinMsgType.HOTFIX_RED_TIP_REFRESH);
			}
		}

		/// <summary>
		/// Either puzzle activity id drops that activity's help seekers. The list is copied before
		/// iteration because removing from the list being enumerated would throw. Only the main
		/// puzzle id also resets dice, countdown, crack log, cubes, lines, boxes and map-clean
		/// flags and recomputes every tip; buffs and the map reference are kept.
		/// </summary>
		private void _onActivityEndClose(object[] _params)
		{
			if (_params != null && _params.Length != 0)
			{
				long activityId = (long)_params[0];
				if (activityId == HotfixConst.PUZZLE_ACTIVITY_ID || activityId == HotfixConst.PUZZLE_ACTIVITY_CRYSTAL_ID)
				{
					if (this._m_helpPlayerList != null)
					{
						List<Puzzle_PlayerInfo> list = new List<Puzzle_PlayerInfo>();
						list.AddRange(this._m_helpPlayerList);
						foreach (Puzzle_PlayerInfo item in list)
						{
							if (item != null && item.getActivityId() == activityId)
							{
								this._m_helpPlayerList.Remove(item);
							}
						}
					}
					this._setHelpRed();
				}
				if (activityId == HotfixConst.PUZZLE_ACTIVITY_ID)
				{
					this._m_freeDice = 0;
					this._m_leftGainFreeChanceTime = -1L;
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
					this._setRedFreeCount();
					this._setRedVIPExpCount();
					this._setRedLineReward();
					this._checkFreeRed();
					this._refreshMapDoneRewardRed();
					this._setAchievementRewardCount();
					WinMsg.SendMsg(WinMsgType.HOTFIX_RED_TIP_REFRESH);
				}
			}
		}

		private void _onAchieveChg(object[] _params)
		{
			if (_params != null && _params.Length != 0)
			{
				long activityId = (long)_params[0];
				if (activityId == HotfixConst.PUZZLE_ACTIVITY_ID)
				{
					this._setAchievementRewardCount();
				}
			}
		}

		/// <summary>
		/// The achievement tip shows the activity's reward count only while the activity is running
		/// or announcing its end; a missing activity or any other status gives 0.
		/// </summary>
		private void _setAchievementRewardCount()
		{
			CommonActivityInfo activityInfo = NPPlayer.instance.commonActivityComponent.getActivityInfo(HotfixConst.PUZZLE_ACTIVITY_ID);
			if (activityInfo != null)
			{
				if (activityInfo.ActivityStatus == EActivityStatus.AS_RUN || activityInfo.ActivityStatus == EActivityStatus.AS_END_ANNOUNCE)
				{
					RefdataRedTipMgr.instance.setCountByRefRedTipId(HotfixConst.RED_TIP_PUZZLE_ACHIEVEMENT, activityInfo.getAchievementRewardCount());
					return;
				}
			}
			RefdataRedTipMgr.instance.setCountByRefRedTipId(HotfixConst.RED_TIP_PUZZLE_ACHIEVEMENT, 0L);
		}

		private void _setRedFreeCount()
		{
			RefdataRedTipMgr.instance.setCountByRefRedTipId(HotfixConst.RED_TIP_PUZZLE_FREE, this._m_freeDice);
		}

		/// <summary>
		/// The tip is the number of whole vip_exp units in the score, by integer division; for
		/// example a score of 250 with vip_exp 100 gives 2. vip_exp must be non-zero, since integer
		/// division by zero throws.
		/// </summary>
		private void _setRedVIPExpCount()
		{
			int vipCount = this._m_vipScore / HotfixRefdataCoreMgr.instance.puzzleOtherGeneralCore.vip_exp;
			RefdataRedTipMgr.instance.setCountByRefRedTipId(HotfixConst.RED_TIP_PUZZLE_VIP_EXP, vipCount);
		}

		private void _setHelpRed()
		{
			if (this._m_helpPlayerList == null)
			{
				RefdataRedTipMgr.instance.setCountByRefRedTipId(HotfixConst.RED_TIP_PUZZLE_HELP, 0L);
			}
			else
			{
				RefdataRedTipMgr.instance.setCountByRefRedTipId(HotfixConst.RED_TIP_PUZZLE_HELP, this._m_helpPlayerList.Count);
			}
		}

		/// <summary>
		/// Counts line rewards that belong to the current map's reward type, are not yet taken, and
		/// have every cube in cube_list opened with a non-zero crack count. A line with cubes {3,
		/// 7} and opened counts {3: 2, 7: 0} is not counted because cube 7 is 0. A line whose
		/// cube_list is empty counts as complete. A null reference list sets the tip to 0.
		/// </summary>
		private void _setRedLineReward()
		{
			if (this._m_puzzleMapRefObj == null)
			{
				return;
			}
			List<PuzzleLineRefObj> refList = HotfixRefdataCoreMgr.instance.puzzleLineCore.refList;
			if (refList != null)
			{
				int lineRewardCount = 0;
				foreach (PuzzleLineRefObj item in refList)
				{
					if (item != null && item.map_reward_type_id == this._m_puzzleMapRefObj.map_reward_type_id && !this._m_takenLineBoxList.Contains(item.id))
					{
						bool isAllOpen = true;
						foreach (long cube in item.cube_list)
						{
							int value = 0;
							if (!this._m_openedCubeIndexList.TryGetValue(cube, out value) || value == 0)
							{
								isAllOpen = false;
								break;
							}
						}
						if (isAllOpen)
						{
							lineRewardCount++;
						}
					}
				}
				RefdataRedTipMgr.instance.setCountByRefRedTipId(HotfixConst.RED_TIP_PUZZLE_LINE_REWARD, lineRewardCount);
			}
			else
			{
				RefdataRedTipMgr.instance.setCountByRefRedTipId(HotfixConst.RED_TIP_PUZZLE_LINE_REWARD, 0L);
			}
		}

		/// <summary>
		/// Appends the base info of each cached help seeker to the caller's list without clearing
		/// it first, so repeated calls add duplicates.
		/// </summary>
		public void addRangeHelpList(List<Puzzle_PlayerBaseInfo> _playerBase)
		{
			if (_playerBase != null && this._m_helpPlayerList != null)
			{
				foreach (Puzzle_PlayerInfo helpPlayer in this._m_helpPlayerList)
				{
					_playerBase.Add(helpPlayer.getBaseInfo());
				}
			}
		}

		public int getFreeDice()
		{
			return this._m_freeDice;
		}

		public int getVipScore()
		{
			return this._m_vipScore;
		}

		public bool getIsMapClean()
		{
			return this._m_isMapClean;
		}

		public bool getIsGainMapCleanReward()
		{
			return this._m_isGainMapCleanReward;
		}

		public PuzzleMapRefObj getPuzzleMapRefObj()
		{
			return this._m_puzzleMapRefObj;
		}

		public long getMapId()
		{
			if (this._m_puzzleMapRefObj == null)
			{
				return 0L;
			}
			return this._m_puzzleMapRefObj.id;
		}

		/// <summary>
		/// True only when the index is present with a crack count above zero; getCubeOpenCount
		/// returns the raw count instead.
		/// </summary>
		public bool ContainsCubeIndex(long _index)
		{
			if (this._m_openedCubeIndexList != null && this._m_openedCubeIndexList.Count != 0)
			{
				if (this._m_openedCubeIndexList.ContainsKey(_index))
				{
					return this._m_openedCubeIndexList[_index] > 0;
				}
				return false;
			}
			return false;
		}

		public int getCubeOpenCount(long _index)
		{
			if (this._m_openedCubeIndexList != null && this._m_openedCubeIndexList.Count != 0)
			{
				if (!this._m_openedCubeIndexList.ContainsKey(_index))
				{
					return 0;
				}
				return this._m_openedCubeIndexList[_index];
			}
			return 0;
		}

		public bool ContainsLineId(long _id)
		{
			if (this._m_takenLineBoxList != null && this._m_takenLineBoxList.Count != 0)
			{
				return this._m_takenLineBoxList.Contains(_id);
			}
			return false;
		}

		/// <summary>
		/// Like the other AddRange* helpers, copies cached entries onto the end of the caller's
		/// list so the caller cannot alter the cached list itself.
		/// </summary>
		public void AddRangeTakenLineBoxList(List<long> _takenLineBoxList)
		{
			if (_takenLineBoxList != null && this._m_takenLineBoxList != null)
			{
				_takenLineBoxList.AddRange(this._m_takenLineBoxList);
			}
		}

		public void AddRangeBuffList(List<PuzzleBuffInfo> _buffList)
		{
			if (_buffList != null && this._m_buffList != null)
			{
				_buffList.AddRange(this._m_buffList);
			}
		}

		public void AddRangeTreasureBoxList(List<PuzzleTreasureBox> _treasureBoxList)
		{
			if (_treasureBoxList != null && this._m_treasureBoxList != null)
			{
				_treasureBoxList.AddRange(this._m_treasureBoxList);
			}
		}

		/// <summary>
		/// The box at position 0 is the one setOnTimeRed uses for the box tip; order is the server
		/// snapshot order followed by boxes appended in OnGainTreasureBox.
		/// </summary>
		public PuzzleTreasureBox getFirstBox()
		{
			if (this._m_treasureBoxList != null && this._m_treasureBoxList.Count != 0)
			{
				return this._m_treasureBoxList[0];
			}
			return null;
		}

		public int getBoxCount()
		{
			if (this._m_treasureBoxList == null || this._m_treasureBoxList.Count == 0)
			{
				return 0;
			}
			return this._m_treasureBoxList.Count;
		}

		/// <summary>
		/// Returns the first buff whose type matches, or null when none does.
		/// </summary>
		public PuzzleBuffInfo GetBuffInfo(EPuzzleBuffType _buffType)
		{
			if (this._m_buffList == null || this._m_buffList.Count == 0)
			{
				return null;
			}
			foreach (PuzzleBuffInfo buff in this._m_buffList)
			{
				if (buff != null && buff.buffType == _buffType)
				{
					return buff;
				}
			}
			return null;
		}

		/// <summary>
		/// Turns each cached crack log into a localized line by marquee type: gained items show the
		/// item name coloured by its quality (black when no quality is found), boxes and map clears
		/// show the box or treasure label. The diamond activity type picks the diamond variant of
		/// each label key. Entries of any other marquee type, and null entries, are skipped.
		/// </summary>
		public void getLogList(List<string> _list)
		{
			if (_list != null)
			{
				foreach (Common_PuzzleCrackLog item in this._m_commonPuzzleCrackLogList)
				{
					if (item == null)
					{
						continue;
					}
					if (item.getMarqueeType() == EPuzzleMarqueeType.GAIN_ITEM)
					{
						QualityRefObj quality = GRefdataCoreMgr.instance.getQuality(EQualityClass.QC_ITEM, NPGCommon.getItemQuality((EItemType)item.getGainItem().getItemType(), item.getGainItem().getSubId()));
						_list.Add(TextTranslate.instance.getLanguage("#1_puzzle_notice_get_hightest_price", item.getCName(), (item.getActivityType() != EPuzzleActivityType.DIAMOND) ? "#2_puzzle_payTreasure_btn" : "#2_puzzle_diamondTreasure_btn", NPGCommon.addColorForRichText(NPGCommon.getItemName(new CommonCostItem(item.getGainItem()).item), (!(quality != null)) ? Color.black : quality.font_color)));
					}
					else if (item.getMarqueeType() == EPuzzleMarqueeType.GAIN_BOX)
					{
						_list.Add(TextTranslate.instance.getLanguage("#1_puzzle_notice_get_box", item.getCName(), (item.getActivityType() != EPuzzleActivityType.DIAMOND) ? "#2_puzzle_title_box" : "#2_puzzle_diamondBoxName_title"));
					}
					else if (item.getMarqueeType() == EPuzzleMarqueeType.MAP_CLEARD)
					{
						_list.Add(TextTranslate.instance.getLanguage("#1_puzzle_notice_break_all_grid", item.getCName(), (item.getActivityType() != EPuzzleActivityType.DIAMOND) ? "#2_puzzle_payTreasure_btn" : "#2_puzzle_diamondTreasure_btn"));
					}
				}
			}
		}

		/// <summary>
		/// Replaces the cached state with the server snapshot. Cubes with no cube map reference are
		/// skipped, and two cubes sharing one index would make Dictionary.Add throw. The free-dice
		/// deadline is stored as ceiling(ms / 1000 + seconds since startup): 5000 ms at 12.3s gives
		/// ceiling(17.3) = 18. The crack log is not touched, and the free-receive tip is left for
		/// the timer to set.
		/// </summary>
		public void onRetPuzzleInfo(GS2GC_204_001_RetPuzzleInit _msg)
		{
			this._m_bIsInited = true;
			if (_AALMonoMain.instance.showDebugOutput)
			{
				Debug.Log(string.Format("【{0}】[Hotfix] ActivityPuzzleComponent got server data", Time.frameCount));
			}
			this._m_freeDice = _msg.getFreeDice();
			this._m_vipScore = _msg.getVipScore();
			this._m_openedCubeIndexList.Clear();
			this._m_takenLineBoxList.Clear();
			this._m_buffList.Clear();
			this._m_treasureBoxList.Clear();
			List<Common_PuzzleCube> openedCubes = _msg.getOpenedCubes();
			foreach (Common_PuzzleCube item in openedCubes)
			{
				PuzzleCubeMapRefObj cubeMap = HotfixRefdataCoreMgr.instance.puzzleCubeMapCore.getRef(item.getCubeId());
				if (cubeMap != null)
				{
					this._m_openedCubeIndexList.Add(cubeMap.index, item.getCrackNum());
				}
			}
			this._m_takenLineBoxList.AddRange(_msg.getTakenLineBoxes());
			this._m_puzzleMapRefObj = HotfixRefdataCoreMgr.instance.puzzleMapCore.getRef(_msg.getMapId());
			List<Puzzle_Buff> buffList = _msg.getBuffList();
			foreach (Puzzle_Buff buff in buffList)
			{
				this._m_buffList.Add(new PuzzleBuffInfo(buff));
			}
			List<Puzzle_TreasureBox> treasureBoxes = _msg.getTreasureBoxes();
			foreach (Puzzle_TreasureBox treasureBox in treasureBoxes)
			{
				this._m_treasureBoxList.Add(new PuzzleTreasureBox(treasureBox));
			}
			this._m_leftGainFreeChanceTime = (long)Math.Ceiling((double)(_msg.getLeftGainFreeChanceTimeMs() / 1000f + Time.realtimeSinceStartup));
			this._m_isMapClean = _msg.getIsMapClean();
			this._m_isGainMapCleanReward = _msg.getIsGainMapCleanReward();
			this._m_helpPlayerList.Clear();
			this._m_helpPlayerList.AddRange(_msg.getReceivedBoxHelpSeeker());
			this._setRedFreeCount();
			this._setRedVIPExpCount();
			this._setRedLineReward();
			this._setHelpRed();
			this._refreshMapDoneRewardRed();
			// Called last, after every collection and tip is updated, so anything reacting to init
			// completion sees the full snapshot.
			this.setInitDone();
		}

		/// <summary>
		/// Roll results change no cached state here; the raw message is forwarded to listeners.
		/// </summary>
		public void RetRollOne(GS2GC_204_002_RetRollOne _msg)
		{
			ALMsgSys.SendMsg(HotfixMsgType.PUZZLE_RET_ROLL_ONE, new object[1]
			{
				_msg
			});
		}

		public void RetRolTen(GS2GC_204_003_RetRolTen _msg)
		{
			ALMsgSys.SendMsg(HotfixMsgType.PUZZLE_RET_ROLL_TEN, new object[1]
			{
				_msg
			});
		}

		/// <summary>
		/// A non-zero error code shows the error tip and sends nothing; only success forwards the
		/// message.
		/// </summary>
		public void RetSelectBuffChoices(GS2GC_204_004_RetSelectBuffChoices _msg)
		{
			if (_msg.getErrCode() != 0)
			{
				GUIAddSceneCenterTip.instance.showErrorInfo(_msg.getErrCode());
			}
			else
			{
				ALMsgSys.SendMsg(HotfixMsgType.PUZZLE_ON_BUFF_CHOOSE, new object[1]
				{
					_msg
				});
			}
		}

		/// <summary>
		/// These handlers only surface errors; success changes no cached state here.
		/// </summary>
		public void RetEnterPuzzle(GS2GC_204_010_RetEnterPuzzle _msg)
		{
			if (_msg.getErrCode() != 0)
			{
				GUIAddSceneCenterTip.instance.showErrorInfo(_msg.getErrCode());
			}
		}

		public void RetTakeLineBox(GS2GC_204_005_RetTakeLineBox _msg)
		{
			if (_msg.getErrCode() != 0)
			{
				GUIAddSceneCenterTip.instance.showErrorInfo(_msg.getErrCode());
			}
		}

		public void RetSendTreasureHelp(GS2GC_204_006_RetSendTreasureHelp _msg)
		{
			if (_msg.getErrCode() != 0)
			{
				GUIAddSceneCenterTip.instance.showErrorInfo(_msg.getErrCode());
			}
			else
			{
				ALMsgSys.SendMsg(HotfixMsgType.PUZZLE_RET_BOX_HELP_SUC, new object[1]
				{
					_msg
				});
			}
		}

		public void RetTakeTreasureBox(GS2GC_204_007_RetTakeTreasureBox _msg)
		{
			if (_msg.getErrCode() != 0)
			{
				GUIAddSceneCenterTip.instance.showErrorInfo(_msg.getErrCode());
			}
		}

		public void RetHelpFriends(GS2GC_204_008_RetHelpFriends _msg)
		{
			if (_msg.getErrCode() != 0)
			{
				GUIAddSceneCenterTip.instance.showErrorInfo(_msg.getErrCode());
			}
		}

		public void RetTakePotion(GS2GC_204_009_RetTakePotion _msg)
		{
			if (_msg.getErrCode() != 0)
			{
				GUIAddSceneCenterTip.instance.showErrorInfo(_msg.getErrCode());
			}
			else
			{
				ALMsgSys.SendMsg(HotfixMsgType.PUZZLE_RET_VIP_EXCHANG, new object[1]
				{
					_msg
				});
			}
		}

		/// <summary>
		/// Stores the new score, recomputes the VIP tip and forwards the message.
		/// </summary>
		public void OnVipScoreChged(GS2GC_204_051_OnVipScoreChged _msg)
		{
			this._m_vipScore = _msg.getVipScore();
			this._setRedVIPExpCount();
			ALMsgSys.SendMsg(HotfixMsgType.PUZZLE_ON_VIP_SCORE_CHG, new object[1]
			{
				_msg
			});
		}

		/// <summary>
		/// Inserts or overwrites the crack count for the cube's index. PUZZLE_ON_CUBE_CHG is sent
		/// even when the cube has no map reference and nothing was stored, and the line-reward tip
		/// is recomputed afterwards.
		/// </summary>
		public void OnRevealCube(GS2GC_204_052_OnRevealCube _msg)
		{
			if (_msg != null && _msg.getCubeInfo() != null)
			{
				if (this._m_openedCubeIndexList == null)
				{
					this._m_openedCubeIndexList = new Dictionary<long, int>();
				}
				PuzzleCubeMapRefObj refObj = HotfixRefdataCoreMgr.instance.puzzleCubeMapCore.getRef(_msg.getCubeInfo().getCubeId());
				if (refObj != null)
				{
					if (this._m_openedCubeIndexList.ContainsKey(refObj.index))
					{
						this._m_openedCubeIndexList[refObj.index] = _msg.getCubeInfo().getCrackNum();
					}
					else
					{
						this._m_openedCubeIndexList.Add(refObj.index, _msg.getCubeInfo().getCrackNum());
					}
				}
				ALMsgSys.SendMsg(HotfixMsgType.PUZZLE_ON_CUBE_CHG, new object[1]
				{
					_msg
				});
				this._setRedLineReward();
			}
		}

		/// <summary>
		/// Keeps at most one buff per type: an existing buff of the same type is removed before the
		/// new one is added. The break right after Remove ends the enumeration before the changed
		/// list would make it throw.
		/// </summary>
		public void OnGainBuff(GS2GC_204_053_OnGainBuff _msg)
		{
			if (this._m_buffList == null)
			{
				this._m_buffList = new List<PuzzleBuffInfo>();
			}
			foreach (PuzzleBuffInfo buff in this._m_buffList)
			{
				if (buff.buffType == _msg.getBuff().getBuffType())
				{
					this._m_buffList.Remove(buff);
					break;
				}
			}
			this._m_buffList.Add(new PuzzleBuffInfo(_msg.getBuff()));
			ALMsgSys.SendMsg(HotfixMsgType.PUZZLE_ON_BUFF_CHG);
		}

		/// <summary>
		/// Updates the matching buff in place; when no buff of that type exists nothing is added,
		/// but PUZZLE_ON_BUFF_CHG is still sent.
		/// </summary>
		public void OnBuffChoiceUpdated(GS2GC_204_054_OnBuffChoiceUpdated _msg)
		{
			if (this._m_buffList == null)
			{
				this._m_buffList = new List<PuzzleBuffInfo>();
			}
			foreach (PuzzleBuffInfo buff in this._m_buffList)
			{
				if (buff.buffType == _msg.getBuff().getBuffType())
				{
					buff.update(_msg.getBuff());
					break;
				}
			}
			ALMsgSys.SendMsg(HotfixMsgType.PUZZLE_ON_BUFF_CHG);
		}

		/// <summary>
		/// Removes the first buff of the given type, breaking at once so the enumeration does not
		/// continue over the changed list.
		/// </summary>
		public void OnRemoveBuff(GS2GC_204_055_OnRemoveBuff _msg)
		{
			if (this._m_buffList == null)
			{
				this._m_buffList = new List<PuzzleBuffInfo>();
			}
			foreach (PuzzleBuffInfo buff in this._m_buffList)
			{
				if (buff.buffType == _msg.getBuffType())
				{
					this._m_buffList.Remove(buff);
					break;
				}
			}
			ALMsgSys.SendMsg(HotfixMsgType.PUZZLE_ON_BUFF_CHG);
		}

		public void OnGainTreasureBox(GS2GC_204_056_OnGainTreasureBox _msg)
		{
			if (this._m_treasureBoxList == null)
			{
				this._m_treasureBoxList = new List<PuzzleTreasureBox>();
			}
			this._m_treasureBoxList.Add(new PuzzleTreasureBox(_msg.getBox()));
			ALMsgSys.SendMsg(HotfixMsgType.PUZZLE_ON_BOX_CHG);
		}

		/// <summary>
		/// Boxes are matched by instanceId; an unknown id leaves the list unchanged but still sends
		/// PUZZLE_ON_BOX_CHG.
		/// </summary>
		public void OnTreasureBoxUpdated(GS2GC_204_057_OnTreasureBoxUpdated _msg)
		{
			if (this._m_treasureBoxList == null)
			{
				this._m_treasureBoxList = new List<PuzzleTreasureBox>();
			}
			foreach (PuzzleTreasureBox treasureBox in this._m_treasureBoxList)
			{
				if (treasureBox.instanceId == _msg.getBox().getInstanceId())
				{
					treasureBox.update(_msg.getBox());
					break;
				}
			}
			ALMsgSys.SendMsg(HotfixMsgType.PUZZLE_ON_BOX_CHG);
		}

		/// <summary>
		/// Removes the box with the given instanceId; removing the first box changes which one
		/// setOnTimeRed checks next.
		/// </summary>
		public void OnTreasureBoxRemoved(GS2GC_204_058_OnTreasureBoxRemoved _msg)
		{
			if (this._m_treasureBoxList == null)
			{
				this._m_treasureBoxList = new List<PuzzleTreasureBox>();
			}
			foreach (PuzzleTreasureBox treasureBox in this._m_treasureBoxList)
			{
				if (treasureBox.instanceId == _msg.getInstanceId())
				{
					this._m_treasureBoxList.Remove(treasureBox);
					break;
				}
			}
			ALMsgSys.SendMsg(HotfixMsgType.PUZZLE_ON_BOX_CHG);
		}

		/// <summary>
		/// The id is appended without a duplicate check; ContainsLineId and _setRedLineReward only
		/// test membership, so a duplicate has no effect on them.
		/// </summary>
		public void OnLineBoxTaken(GS2GC_204_059_OnLineBoxTaken _msg)
		{
			if (this._m_takenLineBoxList == null)
			{
				this._m_takenLineBoxList = new List<long>();
			}
			this._m_takenLineBoxList.Add(_msg.getBoxId());
			this._setRedLineReward();
			ALMsgSys.SendMsg(HotfixMsgType.PUZZLE_ON_LINE_CHG);
		}

		/// <summary>
		/// Clears opened cubes and taken lines, resets the clear flags and loads the new map
		/// reference before recomputing the tips, so the line-reward count is based on the new map.
		/// Buffs, boxes and help seekers are kept.
		/// </summary>
		public void OnMapReset(GS2GC_204_060_OnMapReset _msg)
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
			this._m_puzzleMapRefObj = HotfixRefdataCoreMgr.instance.puzzleMapCore.getRef(_msg.getMapId());
			this._setRedFreeCount();
			this._setRedVIPExpCount();
			this._setRedLineReward();
			this._checkFreeRed();
			this._refreshMapDoneRewardRed();
			ALMsgSys.SendMsg(HotfixMsgType.PUZZLE_ON_MAP_REST);
		}

		/// <summary>
		/// Sets the dice count and a new deadline with the same ceiling formula as onRetPuzzleInit;
		/// the free-receive tip is not set here but on the next timer tick through _checkFreeRed.
		/// </summary>
		public void FreeDiceChged(GS2GC_204_061_FreeDiceChged _msg)
		{
			this._m_freeDice = _msg.getFreeDice();
			this._m_leftGainFreeChanceTime = (long)Math.Ceiling((double)(_msg.getLeftGainFreeChanceTimeMs() / 1000f + Time.realtimeSinceStartup));
			this._setRedFreeCount();
			ALMsgSys.SendMsg(HotfixMsgType.PUZZLE_ON_FREE_CHG);
		}

		/// <summary>
		/// Only map-clear marquees are shown. The marquee manager is given an empty list first if
		/// it has none, so the message can be added.
		/// </summary>
		public void OnPuzzleMarquee(GS2GC_204_063_OnPuzzleMarquee _msg)
		{
			if (_msg != null && _msg.getMarqueeType() == EPuzzleMarqueeType.MAP_CLEARD)
			{
				if (HorseLampMgr.instance.msgList == null)
				{
					HorseLampMgr.instance.initData(new List<HorseLampInfo>());
				}
				HorseLampMgr.instance.addMsgAndTryShowWnd(TextTranslate.instance.getLanguage("#1_puzzle_notice_break_all_grid", _msg.getPlayerName(), (_msg.getActivityType() != EPuzzleActivityType.DIAMOND) ? "#2_puzzle_payTreasure_btn" : "#2_puzzle_diamondTreasure_btn"));
			}
		}

		/// <summary>
		/// Replaces the cached log only when the serial id of the last incoming entry differs from
		/// that of the last cached entry. With a cached last id of 120 and an incoming last id of
		/// 120, nothing changes and no message is sent. An empty cache compares against 0, so an
		/// incoming list whose last id is 0 is not taken.
		/// </summary>
		public void RetPuzzleCrackLog(List<Common_PuzzleCrackLog> _infoList)
		{
			if (_infoList != null && _infoList.Count != 0)
			{
				long lastSerialId = 0L;
				if (this._m_commonPuzzleCrackLogList.Count > 0)
				{
					lastSerialId = this._m_commonPuzzleCrackLogList.GetLast().getSerailId();
				}
				if (lastSerialId != _infoList.GetLast().getSerailId())
				{
					this._m_commonPuzzleCrackLogList.Clear();
					this._m_commonPuzzleCrackLogList.AddRange(_infoList);
					ALMsgSys.SendMsg(4015);
				}
			}
		}

		public void RetTakeMapCleanReward(GS2GC_204_012_RetTakeMapCleanReward _msg)
		{
			if (_msg != null)
			{
				if (_msg.getErrCode() != 0)
				{
					GUIAddSceneCenterTip.instance.showErrorInfo(_msg.getErrCode());
				}
				else
				{
					ALMsgSys.SendMsg(HotfixMsgType.PUZZLE_RET_MAP_CLEAN_REWARD);
				}
			}
		}

		/// <summary>
		/// Both flags come straight from the push, and the map-done tip is recomputed from them.
		/// </summary>
		public void OnMapClean(GS2GC_204_064_OnMapClean _msg)
		{
			if (_msg != null)
			{
				this._m_isMapClean = _msg.getIsMapClean();
				this._m_isGainMapCleanReward = _msg.getIsGainMapCleanReward();
				this._refreshMapDoneRewardRed();
				ALMsgSys.SendMsg(HotfixMsgType.PUZZLE_ON_MAP_CLEAN_CHG);
			}
		}

		/// <summary>
		/// Removes seekers of the given activity whose cid is in the pushed list, iterating over a
		/// copy so removal from the cached list does not break the loop, then refreshes the help
		/// tip and sends message 4010 as OnHelpSeekerAdd does.
		/// </summary>
		public void OnHelpSeekerRemove(GS2GC_204_066_OnHelpSeekerRemove _msg)
		{
			if (_msg != null && this._m_helpPlayerList != null)
			{
				List<Puzzle_PlayerInfo> list = new List<Puzzle_PlayerInfo>();
				list.AddRange(this._m_helpPlayerList);
				foreach (Puzzle_PlayerInfo item in list)
				{
					if (item != null && item.getActivityId() == _msg.getActivityId() && _msg.getCidList().Contains(item.getBaseInfo().getCid()))
					{
						this._m_helpPlayerList.Remove(item);
					}
				}
				this._setHelpRed();
				ALMsgSys.SendMsg(4010);
			}
		}

		/// <summary>
		/// Appends the seeker without checking for an existing entry, so the help tip counts each
		/// push.
		/// </summary>
		public void OnHelpSeekerAdd(GS2GC_204_065_OnHelpSeekerAdd _msg)
		{
			if (_msg != null)
			{
				if (this._m_helpPlayerList == null)
				{
					this._m_helpPlayerList = new List<Puzzle_PlayerInfo>();
				}
				this._m_helpPlayerList.Add(_msg.getPlayerInfo());
				this._setHelpRed();
				ALMsgSys.SendMsg(4010);
			}
		}

		/// <summary>
		/// Sends the 204_001 request whose reply, GS2GC_204_001_RetPuzzleInit, is applied by
		/// onRetPuzzleInit.
		/// </summary>
		public void reqActivityData()
		{
			NPGSClientListener.sendMsgByLog(new GC2GS_204_001_ReqPuzzleInit());
		}

		/// <summary>
		/// The Req* methods only build and send a request; none of them changes cached state.
		/// </summary>
		public void ReqRollOne()
		{
			NPGSClientListener.sendMsgByLog(new GC2GS_204_002_ReqRollOne());
		}

		public void ReqRollTen()
		{
			NPGSClientListener.sendMsgByLog(new GC2GS_204_003_ReqRollTen());
		}

		public void ReqSelectBuffChoices(EPuzzleBuffType _buffType, List<long> _list)
		{
			NPGSClientListener.sendMsgByLog(new GC2GS_204_004_ReqSelectBuffChoices(_buffType, _list));
		}

		public void ReqTakeLineBox(long _lineId)
		{
			NPGSClientListener.sendMsgByLog(new GC2GS_204_005_ReqTakeLineBox(_lineId));
		}

		public void ReqSendTreasureHelp(long _instanceId)
		{
			NPGSClientListener.sendMsgByLog(new GC2GS_204_006_ReqSendTreasureHelp(_instanceId));
		}

		public void ReqTakeTreasureBox(long _instanceId)
		{
			NPGSClientListener.sendMsgByLog(new GC2GS_204_007_ReqTakeTreasureBox(_instanceId));
		}

		public void ReqHelpFriends()
		{
			NPGSClientListener.sendMsgByLog(new GC2GS_204_008_ReqHelpFriends());
		}

		public void ReqTakePotion()
		{
			NPGSClientListener.sendMsgByLog(new GC2GS_204_009_ReqTakePotion());
		}

		public void ReqEnterPuzzle()
		{
			NPGSClientListener.sendMsgByLog(new GC2GS_204_010_ReqEnterPuzzle());
		}

		public void ReqPuzzleCrackLog()
		{
			NPGSClientListener.sendMsgByLog(new GC2GS_204_011_ReqPuzzleCrackLog());
		}

		/// <summary>
		/// The index list is passed to the request unchanged; the result arrives in
		/// RetTakeMapCleanReward and the flags in OnMapClean.
		/// </summary>
		public void ReqTakeMapCleanReward(List<int> _indexList)
		{
			NPGSClientListener.sendMsgByLog(new GC2GS_204_012_ReqTakeMapCleanReward(_indexList));
		}
	}
}

/*
 * Keeps the client-side state of the archery activity: current stage level and score, skill
 * energy, spoils, reward stages, live targets, the stage being played and rank scores. On init it
 * asks the server for the full state if the activity is open, otherwise it marks itself done
 * straight away. Each GS2GC handler updates the fields from a server reply or push and then
 * broadcasts an ALMsgSys message, usually carrying old and new values, for the UI. The Req methods
 * only send GC2GS requests; state changes arrive later through the matching Ret or On handler. Red
 * tips are recomputed from the same fields and from the lazy-CD type 6 counter.
 */
using ALPackage;
using Hotfix;
using Hotfix.GC2GS.p209_ArcheryOp;
using Hotfix.GS2GC.p209_ArcheryOp;
using System;
using System.Collections.Generic;

namespace FENTEDOR.Hotfix
{
	public class ActivityArcheryComponent : BaseComponent
	{
		public const string NAME = "ActivityArcheryComponent";

		private const float default_stage_enemy_refresh_interval = 5f;

		private ArcheryStageRefObj _m_curStageRef;

		private ArcheryStageRefObj _m_nextStageRef;

		private long _m_level;

		private int _m_score;

		private int _m_skillEnergyValue;

		private int _m_spoilsValue;

		private List<long> _m_gainSpoilsList;

		private List<long> _m_listRewardStageId;

		private long _m_playingRewardStageInstanceId;

		private List<ArcheryEnemyInfo> _m_listEnemyInfo;

		/// <summary>
		/// Lowest level found in the stage table by _init; it stays 0 when the table is empty.
		/// </summary>
		private long _m_min_level;

		/// <summary>
		/// Set only by RetStartStage_209_008 and sent with the create, destroy and hit target
		/// requests, so those requests need a started stage.
		/// </summary>
		private long _m_enterStageInstanceId;

		private ArcheryStageInstanceRefObj _m_enterStageInstance;

		/// <summary>
		/// Arrows left in a reward stage; normal stages read the lazy-CD type 6 count instead (see
		/// isArrowCountEnough).
		/// </summary>
		private int _m_rewardChapterArrowCount;

		private long _m_skillId;

		/// <summary>
		/// Grows locally with each hit reply and is replaced by the server value in
		/// RetRankScore_209_007.
		/// </summary>
		private long _m_myScore;

		private int _m_myRank;

		private long _m_teamScore;

		private int _m_teamRank;

		private CommonActivityInfo _m_archeryActivityInfo;

		private long _m_boxId;

		public override string componentName
		{
			get
			{
				return "ActivityArcheryComponent";
			}
		}

		public long level
		{
			get
			{
				return this._m_level;
			}
		}

		/// <summary>
		/// Returns the stage score, the value calcStageMaxExp is meant to be compared against.
		/// </summary>
		public int exp
		{
			get
			{
				return this._m_score;
			}
		}

		public ArcheryStageRefObj curStageRefObj
		{
			get
			{
				return this._m_curStageRef;
			}
		}

		public ArcheryStageRefObj nextStageRefObj
		{
			get
			{
				return this._m_nextStageRef;
			}
		}

		/// <summary>
		/// Also true before init data arrives and after _clear, since both leave _m_nextStageRef
		/// null.
		/// </summary>
		public bool isLevelMax
		{
			get
			{
				return this._m_nextStageRef == null;
			}
		}

		public ArcheryStageInstanceRefObj enterStageInstance
		{
			get
			{
				return this._m_enterStageInstance;
			}
		}

		public int rewardChapterArrowCount
		{
			get
			{
				return this._m_rewardChapterArrowCount;
			}
		}

		public int spoilsItemCount
		{
			get
			{
				return this._m_gainSpoilsList.Count;
			}
		}

		public int spoilsValue
		{
			get
			{
				return this._m_spoilsValue;
			}
		}

		public int skillEnergyValue
		{
			get
			{
				return this._m_skillEnergyValue;
			}
		}

		public List<long> rewardStageIdList
		{
			get
			{
				return this._m_listRewardStageId;
			}
		}

		public long playingRewardStageInstanceId
		{
			get
			{
				return this._m_playingRewardStageInstanceId;
			}
		}

		public long myScore
		{
			get
			{
				return this._m_myScore;
			}
		}

		public long myRank
		{
			get
			{
				return this._m_myRank;
			}
		}

		public long teamScore
		{
			get
			{
				return this._m_teamScore;
			}
		}

		public long teamRank
		{
			get
			{
				return this._m_teamRank;
			}
		}

		public long skillId
		{
			get
			{
				return this._m_skillId;
			}
		}

		public long boxId
		{
			get
			{
				return this._m_boxId;
			}
		}

		public ActivityArcheryComponent() : base()
		{
		}

		/// <summary>
		/// _init runs first so the lists exist before any server reply can fill them. The init
		/// request goes out only for an open activity; otherwise setInitDone is called here and the
		/// state stays empty until _onActivityStart sends the request.
		/// </summary>
		protected override void _dealInit()
		{
			this._init();
			this._m_archeryActivityInfo = NPPlayer.instance.commonActivityComponent.getActivityInfo(HotfixConst.ARCHERY_ACTIVITY_ID);
			if (this._m_archeryActivityInfo != null && this._m_archeryActivityInfo.ActivityMainRef != null && this._m_archeryActivityInfo.ActivityStatus == EActivityStatus.EAS_Open)
			{
				this.ReqArcheryInit_209_001();
			}
			else
			{
				this.setInitDone();
			}
			WinMsg.RegisterMsg(WinMsgType.WMT_CommonActivityStart, new BroadcastCallBack(this._onActivityStart));
			WinMsg.RegisterMsg(WinMsgType.WMT_CommonActivityEnd, new BroadcastCallBack(this._onActivityEnd));
			WinMsg.RegisterMsg(WinMsgType.WMT_CommonActivityClose, new BroadcastCallBack(this._onActivityClose));
			WinMsg.RegisterMsg(WinMsgType.WMT_TEAM_MEMBER_CHG_REMOVE, new BroadcastCallBack(this._onTeamChgRemove));
			WinMsg.RegisterMsg(WinMsgType.WMT_COMMON_RANK_REWARD_CHG, new BroadcastCallBack(this._onCommonRankRewardChg));
			PlayerLazyCDComponent lazyCdComp = NPPlayer.instance.lazyCdComp;
			// Delegate.Combine chains this handler onto any existing ones instead of replacing
			// them.
			lazyCdComp.onCountChg = (Action<PlayerLazyCDInfo>)Delegate.Combine(lazyCdComp.onCountChg, new Action<PlayerLazyCDInfo>(this._onLazyCDCountChg));
		}

		/// <summary>
		/// Mirrors _dealInit: resets state and detaches every listener it registered.
		/// </summary>
		protected override void _onDiscard()
		{
			this._clear();
			WinMsg.UnregisterMsg(WinMsgType.WMT_CommonActivityStart, new BroadcastCallBack(this._onActivityStart));
			WinMsg.UnregisterMsg(WinMsgType.WMT_CommonActivityEnd, new BroadcastCallBack(this._onActivityEnd));
			WinMsg.UnregisterMsg(WinMsgType.WMT_CommonActivityClose, new BroadcastCallBack(this._onActivityClose));
			WinMsg.UnregisterMsg(WinMsgType.WMT_TEAM_MEMBER_CHG_REMOVE, new BroadcastCallBack(this._onTeamChgRemove));
			WinMsg.UnregisterMsg(WinMsgType.WMT_COMMON_RANK_REWARD_CHG, new BroadcastCallBack(this._onCommonRankRewardChg));
			PlayerLazyCDComponent lazyCdComp = NPPlayer.instance.lazyCdComp;
			// Delegate.Remove drops the matching handler and leaves any other subscribers in
			// place.
			lazyCdComp.onCountChg = (Action<PlayerLazyCDInfo>)Delegate.Remove(lazyCdComp.onCountChg, new Action<PlayerLazyCDInfo>(this._onLazyCDCountChg));
		}

		/// <summary>
		/// Red tips need the server state, so they are built only once init has completed.
		/// </summary>
		protected override void _onInitDone()
		{
			this._initRedTip();
		}

		protected override void _onInitFail()
		{
		}

		/// <summary>
		/// Scans the whole stage table for the smallest level. Example: levels 3, 1, 2 give
		/// _m_min_level = 1.
		/// </summary>
		private void _init()
		{
			this._m_listEnemyInfo = new List<ArcheryEnemyInfo>();
			this._m_gainSpoilsList = new List<long>();
			this._m_listRewardStageId = new List<long>();
			ArcheryStageRefObj archeryStageRefObj = null;
			foreach (ArcheryStageRefObj current in HotfixRefdataCoreMgr.instance.archeryStageCore.refList)
			{
				if (archeryStageRefObj == null || archeryStageRefObj.level > current.level)
				{
					archeryStageRefObj = current;
				}
			}
			if (archeryStageRefObj != null)
			{
				this._m_min_level = archeryStageRefObj.level;
			}
		}

		/// <summary>
		/// Lists are cleared, not recreated, so any reference a caller holds to rewardStageIdList
		/// stays valid. _m_min_level, _m_boxId, _m_playingRewardStageInstanceId and the activity
		/// info are kept.
		/// </summary>
		private void _clear()
		{
			if (this._m_listEnemyInfo != null)
			{
				this._m_listEnemyInfo.Clear();
			}
			if (this._m_gainSpoilsList != null)
			{
				this._m_gainSpoilsList.Clear();
			}
			if (this._m_listRewardStageId != null)
			{
				this._m_listRewardStageId.Clear();
			}
			this._m_level = 0L;
			this._m_score = 0;
			this._m_curStageRef = null;
			this._m_nextStageRef = null;
			this._m_skillEnergyValue = 0;
			this._m_spoilsValue = 0;
			this._m_enterStageInstanceId = 0L;
			this._m_enterStageInstance = null;
			this._m_rewardChapterArrowCount = 0;
			this._m_skillId = 0L;
			this._m_myScore = 0L;
			this._m_myRank = 0;
			this._m_teamScore = 0L;
			this._m_teamRank = 0;
		}

		/// <summary>
		/// The arrow tip starts from the current lazy-CD type 6 count; later changes come in
		/// through _onLazyCDCountChg.
		/// </summary>
		private void _initRedTip()
		{
			this._setNormalArrowRedTip(NPPlayer.instance.lazyCdComp.getCountValue(6, 0L));
			this._setHasRewardStageRedTip();
			this._refreshTeamRedTip();
			this._refreshRankRed();
		}

		/// <summary>
		/// With an activity that is missing or not open the tip is forced to 0. Otherwise it lights
		/// only when the count reaches the max: for a max of 10, a count of 10 gives 1 and 9 gives
		/// 0.
		/// </summary>
		private void _setNormalArrowRedTip(long _arrowCount)
		{
			if (this._m_archeryActivityInfo == null || this._m_archeryActivityInfo.ActivityMainRef == null || this._m_archeryActivityInfo.ActivityStatus != EActivityStatus.EAS_Open)
			{
				RefdataRedTipMgr.instance.setCountByRefRedTipId(HotfixConst.RED_TIP_ARCHERY_GAME_NORMAL_ARROW_FULL, 0L);
				return;
			}
			long maxCountValue = NPPlayer.instance.lazyCdComp.getMaxCountValue(6, 0L);
			RefdataRedTipMgr.instance.setCountByRefRedTipId(HotfixConst.RED_TIP_ARCHERY_GAME_NORMAL_ARROW_FULL, (_arrowCount >= maxCountValue) ? 1L : 0L);
		}

		/// <summary>
		/// Lights while at least one reward stage is held; callers must run it after every change
		/// to _m_listRewardStageId.
		/// </summary>
		private void _setHasRewardStageRedTip()
		{
			if (this._m_archeryActivityInfo == null || this._m_archeryActivityInfo.ActivityMainRef == null || this._m_archeryActivityInfo.ActivityStatus != EActivityStatus.EAS_Open)
			{
				RefdataRedTipMgr.instance.setCountByRefRedTipId(HotfixConst.RED_TIP_ARCHERY_GAME_HAS_REWARD_STAGE, 0L);
				return;
			}
			RefdataRedTipMgr.instance.setCountByRefRedTipId(HotfixConst.RED_TIP_ARCHERY_GAME_HAS_REWARD_STAGE, (this._m_listRewardStageId.Count > 0) ? 1L : 0L);
		}

		/// <summary>
		/// When the activity is closed the tip is zeroed and every team red tip of the activity's
		/// team group is marked read, so none linger once it ends.
		/// </summary>
		private void _refreshTeamRedTip()
		{
			if (this._m_archeryActivityInfo == null || this._m_archeryActivityInfo.ActivityMainRef == null || this._m_archeryActivityInfo.ActivityStatus != EActivityStatus.EAS_Open)
			{
				RefdataRedTipMgr.instance.setCountByRefRedTipId(HotfixConst.RED_TIP_ARCHERY_TEAM, 0L);
				ActivityMainRefObj refByActivityId = GRefdataCoreMgr.instance.activityMainRefCore.getRef(HotfixConst.ARCHERY_ACTIVITY_ID, true);
				if (refByActivityId != null)
				{
					NPPlayer.instance.teamComponent.teamRedTipMgr.setAllRedRead(refByActivityId.team_group_id);
				}
				return;
			}
			// While open, the tip follows whether the team red tip manager wants to show the
			// new-commission-not-applied hint.
			if (NPPlayer.instance.teamComponent.teamRedTipMgr.needShow(this._m_archeryActivityInfo.ActivityMainRef.team_group_id, ETeamRedTipType.ETRT_NEW_COMMISS_NOT_APPLY))
			{
				RefdataRedTipMgr.instance.setCountByRefRedTipId(HotfixConst.RED_TIP_ARCHERY_TEAM, 1L);
				return;
			}
			RefdataRedTipMgr.instance.setCountByRefRedTipId(HotfixConst.RED_TIP_ARCHERY_TEAM, 0L);
		}

		/// <summary>
		/// Only a start event for the archery activity id triggers a fresh init request; the first
		/// parameter must be a boxed long.
		/// </summary>
		private void _onActivityStart(object[] _params)
		{
			if (_params == null || _params.Length < 1)
			{
				return;
			}
			if ((long)_params[0] == HotfixConst.ARCHERY_ACTIVITY_ID)
			{
				this.ReqArcheryInit_209_001();
			}
		}

		private void _onActivityEnd(object[] _params)
		{
			if (_params == null || _params.Length < 1)
			{
				return;
			}
			// Red tips are recomputed before the fields are reset, and the stored old-stage
			// setting is cleared first.
			if ((long)_params[0] == HotfixConst.ARCHERY_ACTIVITY_ID)
			{
				HotfixAccountSettingMgr.instance.hotfixAccountSetting.clearArcheryOldStage();
				this._initRedTip();
				this._clear();
			}
		}

		private void _onActivityClose(object[] _params)
		{
			if (_params == null || _params.Length < 1)
			{
				return;
			}
			if ((long)_params[0] == HotfixConst.ARCHERY_ACTIVITY_ID)
			{
				this._clear();
			}
		}

		/// <summary>
		/// Expects exactly two parameters with a TeamGroupInfo first. Skill energy is dropped only
		/// when the removed group is the archery activity's team group.
		/// </summary>
		private void _onTeamChgRemove(object[] _obj)
		{
			if (_obj == null || _obj.Length != 2)
			{
				return;
			}
			if (!(_obj[0] is TeamGroupInfo))
			{
				return;
			}
			TeamGroupInfo teamGroupInfo = _obj[0] as TeamGroupInfo;
			if (teamGroupInfo == null)
			{
				return;
			}
			TeamGroupRefObj teamGroupRefByActivityId = GRefdataCoreMgr.instance.getTeamGroupRefByActivityId(HotfixConst.ARCHERY_ACTIVITY_ID);
			if (teamGroupRefByActivityId == null)
			{
				return;
			}
			if (teamGroupInfo.teamGroupId == teamGroupRefByActivityId.group_id)
			{
				this._clearSkillEnergyValue();
			}
		}

		private void _onLazyCDCountChg(PlayerLazyCDInfo _cdInfo)
		{
			if (_cdInfo == null)
			{
				return;
			}
			// Only the lazy-CD type 6 counter feeds the arrow tip; other types are ignored.
			if (_cdInfo.lazyCdType == 6)
			{
				this._setNormalArrowRedTip(_cdInfo.Count);
			}
		}

		/// <summary>
		/// Resets only the entered-stage fields; level, score and lists are untouched.
		/// </summary>
		public void clearEnterStage()
		{
			this._m_enterStageInstanceId = 0L;
			this._m_enterStageInstance = null;
			this._m_rewardChapterArrowCount = 0;
			this._m_skillId = 0L;
		}

		public bool isEnterRewardStage()
		{
			return this._m_enterStageInstance != null && this._m_enterStageInstance.is_reward_stage;
		}

		/// <summary>
		/// Returns true only for an entered normal stage, at a level above the minimum, not yet
		/// recorded as old in account settings, whose stage row and normal stage instance both
		/// exist.
		/// </summary>
		public bool judgePopStageUp()
		{
			if (this._m_enterStageInstance == null || this._m_enterStageInstance.is_reward_stage)
			{
				return false;
			}
			if (this._m_level == this._m_min_level)
			{
				return false;
			}
			if (HotfixAccountSettingMgr.instance.hotfixAccountSetting.isArcheryOldStage(this._m_level))
			{
				return false;
			}
			ArcheryStageRefObj @ref = HotfixRefdataCoreMgr.instance.archeryStageCore.getRef(this._m_level);
			return !(@ref == null) && !(HotfixRefdataCoreMgr.instance.archeryStageInstanceCore.getRef(@ref.normal_stage_ins_id) == null);
		}

		public bool checkArcheryActivityStart()
		{
			return NPPlayer.instance.commonActivityComponent.getActivityStatus(HotfixConst.ARCHERY_ACTIVITY_ID) == EActivityStatus.EAS_Open;
		}

		/// <summary>
		/// Reward stages spend their own arrow pool and normal stages the lazy-CD type 6 count.
		/// Example: cost_arrow 3 and 2 arrows gives false and, when _pop is set, a centre tip
		/// quoting the cost. No entered stage or an unknown skill id also gives false.
		/// </summary>
		public bool isArrowCountEnough(bool _pop)
		{
			if (this._m_enterStageInstance == null)
			{
				return false;
			}
			ArcherySkillRefObj @ref = HotfixRefdataCoreMgr.instance.archerySkillCore.getRef(this._m_skillId);
			if (@ref == null)
			{
				return false;
			}
			long arrowCount = 0L;
			if (this._m_enterStageInstance.is_reward_stage)
			{
				arrowCount = this._m_rewardChapterArrowCount;
			}
			else
			{
				arrowCount = NPPlayer.instance.lazyCdComp.getCountValue(6, 0L);
			}
			bool isEnough = arrowCount >= @ref.cost_arrow;
			if (!isEnough && _pop)
			{
				_AT_AdditionUIScene<GUIAddSceneCenterTip>.instance.showTextTranslate(global::WCGSingleton<TextTranslate>.instance.getLanguage("#1_arrow_not_enough_tip", new object[]
				{
					@ref.cost_arrow
				}));
			}
			return isEnough;
		}

		/// <summary>
		/// Linear search by dbId; returns null when no target matches.
		/// </summary>
		public ArcheryEnemyInfo getEnemyInfo(long _dbId)
		{
			return this._m_listEnemyInfo.Find((ArcheryEnemyInfo _item) => _item.dbId == _dbId);
		}

		/// <summary>
		/// The enemy is added to the list and broadcast only when ArcheryGameMgr invokes the
		/// callback, so the list follows what the game manager accepted.
		/// </summary>
		public void addTarget(global::Hotfix.HotfixCommon.Common_TargetInfo _targetInfo)
		{
			if (_targetInfo == null)
			{
				return;
			}
			ArcheryGameMgr.instance.onAddTarget(_targetInfo, delegate
			{
				ArcheryEnemyInfo archeryEnemyInfo = new ArcheryEnemyInfo(_targetInfo);
				this._m_listEnemyInfo.Add(archeryEnemyInfo);
				ALMsgSys.SendMsg(HotfixMsgType.ARCHERY_TARGET_ADD, new object[]
				{
					archeryEnemyInfo
				});
			});
		}

		/// <summary>
		/// A missing dbId is ignored, with an error log only when _log is set; no remove message is
		/// broadcast here.
		/// </summary>
		public void removeTarget(long _dbId, bool _log = false)
		{
			ArcheryEnemyInfo enemyInfo = this.getEnemyInfo(_dbId);
			if (enemyInfo == null)
			{
				if (_log)
				{
					global::Debug.LogError("找不到ArcheryEnemyInfo,  dbId:   " + _dbId);
				}
				return;
			}
			this._m_listEnemyInfo.Remove(enemyInfo);
		}

		public long calcCurStageMaxExp()
		{
			return this.calcStageMaxExp(this._m_level);
		}

		/// <summary>
		/// Returns 0 when the level or the next level has no row, so the top level yields 0.
		/// Otherwise level_up_score is summed for levels 1 to _level + 1, stopping at the first
		/// gap. Example: level 2 with scores 10, 20, 30 for levels 1 to 3 gives 60.
		/// </summary>
		public long calcStageMaxExp(long _level)
		{
			if (HotfixRefdataCoreMgr.instance.archeryStageCore.getRef(_level) == null)
			{
				return 0L;
			}
			if (HotfixRefdataCoreMgr.instance.archeryStageCore.getRef(_level + 1L) == null)
			{
				return 0L;
			}
			long maxExp = 0L;
			for (int i = 1; i <= _level + 1L; i++)
			{
				ArcheryStageRefObj @ref = HotfixRefdataCoreMgr.instance.archeryStageCore.getRef(i);
				if (@ref == null)
				{
					break;
				}
				maxExp += @ref.level_up_score;
			}
			return maxExp;
		}

		/// <summary>
		/// Returns 0 with an error log when either the current stage or its normal instance is
		/// missing.
		/// </summary>
		public long getcurNormalStageInstanceSceneId()
		{
			if (this._m_curStageRef == null)
			{
				global::Debug.LogError("Error~ _m_curStageRef == null");
				return 0L;
			}
			ArcheryStageInstanceRefObj @ref = HotfixRefdataCoreMgr.instance.archeryStageInstanceCore.getRef(this._m_curStageRef.normal_stage_ins_id);
			if (@ref == null)
			{
				global::Debug.LogError("Error~ 找不到ArcheryStageInstanceRefObj,  id:  " + this._m_curStageRef.normal_stage_ins_id);
				return 0L;
			}
			return @ref.scene_id;
		}

		/// <summary>
		/// Falls back to 5 when no stage is entered, the same value as
		/// default_stage_enemy_refresh_interval.
		/// </summary>
		public float getStageEnemyRefreshInterval()
		{
			if (this._m_enterStageInstance == null)
			{
				return 5f;
			}
			return (float)this._m_enterStageInstance.refresh_enemy_time;
		}

		/// <summary>
		/// Reverse lookup from a reward stage instance id to its stage row; the first match wins
		/// and null means none.
		/// </summary>
		public ArcheryStageRefObj getStageByRewardStageId(long _rewardInstanceId)
		{
			foreach (ArcheryStageRefObj current in HotfixRefdataCoreMgr.instance.archeryStageCore.refList)
			{
				if (current.reward_stage_ins_id == _rewardInstanceId)
				{
					return current;
				}
			}
			return null;
		}

		/// <summary>
		/// Follows stage, then normal stage instance, then the enemy instance named by enemy_score,
		/// and returns its kill_score; any missing link logs and gives 0.
		/// </summary>
		public int getStageEnemySkillScore(long _stageLevel)
		{
			ArcheryStageRefObj @ref = HotfixRefdataCoreMgr.instance.archeryStageCore.getRef(_stageLevel);
			if (@ref == null)
			{
				global::Debug.LogError("找不到ArcheryStageRefObj, id:  " + _stageLevel);
				return 0;
			}
			ArcheryStageInstanceRefObj stageInstanceRef = HotfixRefdataCoreMgr.instance.archeryStageInstanceCore.getRef(@ref.normal_stage_ins_id);
			if (stageInstanceRef == null)
			{
				global::Debug.LogError("找不到ArcheryStageInstanceRefObj, id:  " + @ref.normal_stage_ins_id);
				return 0;
			}
			ArcheryEnemyInstanceRefObj enemyInstanceRef = HotfixRefdataCoreMgr.instance.archeryEnemyInstanceCore.getRef(stageInstanceRef.enemy_score);
			if (enemyInstanceRef == null)
			{
				global::Debug.LogError("找不到ArcheryStageInstanceRefObj, id:  " + stageInstanceRef.enemy_score);
				return 0;
			}
			return enemyInstanceRef.kill_score;
		}

		public void clearStageUpBoxId()
		{
			this._setStageUpBoxId(0L);
		}

		/// <summary>
		/// When the level has no row, _m_curStageRef becomes null while _m_level and
		/// _m_nextStageRef keep their old values.
		/// </summary>
		private void _setCurStage(long _level)
		{
			this._m_curStageRef = HotfixRefdataCoreMgr.instance.archeryStageCore.getRef(_level);
			if (this._m_curStageRef == null)
			{
				global::Debug.LogError("找不到ArcheryStageRefObj, level:  " + _level);
				return;
			}
			this._m_level = _level;
			this._m_nextStageRef = HotfixRefdataCoreMgr.instance.archeryStageCore.getRef(_level + 1L);
		}

		private void _setCurScore(int _score)
		{
			this._m_score = _score;
		}

		private void _setSkillEnergyValue(int _value)
		{
			this._m_skillEnergyValue = _value;
		}

		private void _clearSkillEnergyValue()
		{
			this._m_skillEnergyValue = 0;
		}

		private void _setPlayingRewardStageInstanceId(long _stageInstanceId)
		{
			this._m_playingRewardStageInstanceId = _stageInstanceId;
		}

		private void _setSpoilsValue(int _value)
		{
			this._m_spoilsValue = _value;
		}

		private void _setMyScore(long _score)
		{
			this._m_myScore = _score;
		}

		private void _onCommonRankRewardChg(params object[] _obj)
		{
			this._refreshRankRed();
		}

		/// <summary>
		/// The rank tip is lit only in EAS_Reward status and when the personal, alliance or team
		/// rank has an unclaimed reward; in every other case it is set to 0.
		/// </summary>
		private void _refreshRankRed()
		{
			CommonActivityInfo activityInfo = NPPlayer.instance.commonActivityComponent.getActivityInfo(HotfixConst.ARCHERY_ACTIVITY_ID);
			if (activityInfo != null && activityInfo.ActivityMainRef != null && activityInfo.ActivityStatus == EActivityStatus.EAS_Reward)
			{
				bool hasRankReward = NPPlayer.instance.commonRankComp.hasReward(activityInfo.ActivityMainRef.rank_id);
				bool hasAllianceRankReward = NPPlayer.instance.commonRankComp.hasReward(activityInfo.ActivityMainRef.alliance_rank_id);
				bool hasTeamRankReward = false;
				TeamGroupRefObj @ref = GRefdataCoreMgr.instance.teamGroupRefCore.getRef(activityInfo.ActivityMainRef.team_group_id, true);
				if (@ref != null)
				{
					hasTeamRankReward = NPPlayer.instance.commonRankComp.hasReward(@ref.team_rank_id);
				}
				if (hasRankReward || hasAllianceRankReward || hasTeamRankReward)
				{
					RefdataRedTipMgr.instance.setCountByRefRedTipId(HotfixConst.RED_TIP_ARCHERY_RANK, 1L);
					return;
				}
				RefdataRedTipMgr.instance.setCountByRefRedTipId(HotfixConst.RED_TIP_ARCHERY_RANK, 0L);
				return;
			}
			else
			{
				RefdataRedTipMgr.instance.setCountByRefRedTipId(HotfixConst.RED_TIP_ARCHERY_RANK, 0L);
			}
		}

		private void _setStageUpBoxId(long _boxId)
		{
			this._m_boxId = _boxId;
		}

		/// <summary>
		/// A nonzero error code shows the error and leaves state as it was. On success state is
		/// cleared first and the stored end time refreshed. A step of 0 stops there, with no stage
		/// loaded and no setInitDone call from this method.
		/// </summary>
		public void RetArcheryInit_209_001(GS2GC_209_001_RetArcheryInit _msg)
		{
			if (_msg == null)
			{
				return;
			}
			if (_msg.getErrCode() != 0)
			{
				_AT_AdditionUIScene<GUIAddSceneCenterTip>.instance.showErrorInfo(_msg.getErrCode());
				return;
			}
			this._clear();
			HotfixAccountSettingMgr.instance.hotfixAccountSetting.setArcheryActivityEndTime();
			if (_msg.getStep() == 0L)
			{
				return;
			}
			// The activity info is fetched again because the init request can follow an activity
			// start event after _dealInit.
			this._m_archeryActivityInfo = NPPlayer.instance.commonActivityComponent.getActivityInfo(HotfixConst.ARCHERY_ACTIVITY_ID);
			this._setCurStage(_msg.getStep());
			this._setCurScore(_msg.getScore());
			this._setSkillEnergyValue(_msg.getSkillValue());
			this._setSpoilsValue(_msg.getSpoilsValue());
			this._m_gainSpoilsList.Clear();
			this._m_gainSpoilsList.AddRange(_msg.getGainSpoilsList());
			if (this._m_listRewardStageId == null)
			{
				this._m_listRewardStageId = new List<long>();
			}
			else
			{
				this._m_listRewardStageId.Clear();
			}
			this._m_listRewardStageId.AddRange(_msg.getRewardChapterList());
			this._setPlayingRewardStageInstanceId(_msg.getPlayingRewardChapter());
			// Marking init done triggers _onInitDone and so the red tips, which is why every field
			// is filled before this call.
			this.setInitDone();
		}

		public void RetCreateTarget_209_002(GS2GC_209_002_RetCreateTarget _msg)
		{
			if (_msg == null)
			{
				return;
			}
			if (_msg.getErrCode() != 0)
			{
				_AT_AdditionUIScene<GUIAddSceneCenterTip>.instance.showErrorInfo(_msg.getErrCode());
				return;
			}
		}

		public void RetDestroyTarget_209_003(GS2GC_209_003_RetDestroyTarget _msg)
		{
			if (_msg == null)
			{
				return;
			}
			if (_msg.getErrCode() != 0)
			{
				_AT_AdditionUIScene<GUIAddSceneCenterTip>.instance.showErrorInfo(_msg.getErrCode());
				return;
			}
		}

		public void RetArcheryTarget_209_004(GS2GC_209_004_RetArcheryTarget _msg)
		{
			if (_msg == null)
			{
				return;
			}
			if (_msg.getErrCode() != 0)
			{
				_AT_AdditionUIScene<GUIAddSceneCenterTip>.instance.showErrorInfo(_msg.getErrCode());
				return;
			}
			// The three score parts add up to one hit's gain. Example: score 10, kill 5, no-hit 2
			// adds 17 to myScore before the reply is broadcast.
			long addScore = _msg.getScore() + _msg.getKillScore() + _msg.getNoHitScore();
			this._setMyScore(this._m_myScore + addScore);
			ALMsgSys.SendMsg(HotfixMsgType.ARCHERY_TARGET_RET, new object[]
			{
				_msg
			});
		}

		public void RetActiveSkill_209_005(GS2GC_209_005_RetActiveSkill _msg)
		{
			if (_msg == null)
			{
				return;
			}
			if (_msg.getErrCode() != 0)
			{
				_AT_AdditionUIScene<GUIAddSceneCenterTip>.instance.showErrorInfo(_msg.getErrCode());
				return;
			}
		}

		public void RetDrawSpoilsReward_209_006(GS2GC_209_006_RetDrawSpoilsReward _msg)
		{
			if (_msg == null)
			{
				return;
			}
			if (_msg.getErrCode() != 0)
			{
				_AT_AdditionUIScene<GUIAddSceneCenterTip>.instance.showErrorInfo(_msg.getErrCode());
				return;
			}
			if (this._m_gainSpoilsList != null)
			{
				this._m_gainSpoilsList.Clear();
			}
			ALMsgSys.SendMsg(HotfixMsgType.ARCHERY_DRAW_SPOILS_REWARD, new object[]
			{
				_msg
			});
		}

		/// <summary>
		/// Overwrites the locally accumulated myScore with the server's figure along with both
		/// ranks.
		/// </summary>
		public void RetRankScore_209_007(GS2GC_209_007_RetRankScore _msg)
		{
			if (_msg == null)
			{
				return;
			}
			if (_msg.getErrCode() != 0)
			{
				_AT_AdditionUIScene<GUIAddSceneCenterTip>.instance.showErrorInfo(_msg.getErrCode());
				return;
			}
			this._setMyScore(_msg.getMyScore());
			this._m_myRank = _msg.getMyRank();
			this._m_teamScore = _msg.getTeamScore();
			this._m_teamRank = _msg.getTeamRank();
			ALMsgSys.SendMsg(HotfixMsgType.ARCHERY_RET_RANK_SCORE, new object[0]);
		}

		public void RetStartStage_209_008(GS2GC_209_008_RetStartChapter _msg)
		{
			// The reconnecting overlay opened by ReqStartStage_209_008 is closed before any check,
			// so a null or failed reply still removes it.
			global::WCGSingleton<MGGame>.instance.closeAddSceneReconnecting(209, 8);
			if (_msg == null)
			{
				return;
			}
			if (_msg.getErrCode() != 0)
			{
				_AT_AdditionUIScene<GUIAddSceneCenterTip>.instance.showErrorInfo(_msg.getErrCode());
				return;
			}
			// A chapter id of 0 is logged and rejected without touching the entered-stage fields.
			if (_msg.getChapterId() == 0L)
			{
				global::Debug.LogError("Error ~RetStartStage_209_008~~ chapterId:    " + _msg.getChapterId());
				return;
			}
			this._m_enterStageInstanceId = _msg.getChapterId();
			this._m_enterStageInstance = HotfixRefdataCoreMgr.instance.archeryStageInstanceCore.getRef(_msg.getChapterId());
			// A missing instance is only logged; arrow count and skill id are still stored and the
			// start is still broadcast, with enterStageInstance left null.
			if (this._m_enterStageInstance == null)
			{
				global::Debug.LogError("找不到ArcheryStageInstanceRefObj, id:  " + _msg.getChapterId());
			}
			this._m_rewardChapterArrowCount = _msg.getRewardChapterArrowCount();
			this._m_skillId = _msg.getSkillId();
			ALMsgSys.SendMsg(HotfixMsgType.ARCHERY_START_STAGE, new object[]
			{
				_msg
			});
		}

		public void OnAddTarget_209_050(GS2GC_209_050_OnAddTarget _msg)
		{
			if (_msg == null)
			{
				return;
			}
			// Targets are accepted only when the push's reward-stage flag matches the entered
			// stage; with no stage entered only normal-stage targets pass.
			if (_msg.getIsRewardStage() == this.isEnterRewardStage())
			{
				this.addTarget(_msg.getTargetInfo());
			}
		}

		/// <summary>
		/// Unlike removeTarget, this path always logs a missing dbId and broadcasts the removal.
		/// </summary>
		public void OnRemoveTarget_209_051(GS2GC_209_051_OnRemoveTarget _msg)
		{
			if (_msg == null)
			{
				return;
			}
			ArcheryEnemyInfo enemyInfo = this.getEnemyInfo(_msg.getDbId());
			if (enemyInfo == null)
			{
				global::Debug.LogError("找不到ArcheryEnemyInfo,  dbId:   " + _msg.getDbId());
				return;
			}
			this._m_listEnemyInfo.Remove(enemyInfo);
			ALMsgSys.SendMsg(HotfixMsgType.ARCHERY_TARGET_REMOVE, new object[]
			{
				_msg.getDbId()
			});
		}

		public void OnSkillChg_209_052(GS2GC_209_052_OnSkillChg _msg)
		{
			if (_msg == null)
			{
				return;
			}
			// The old energy value is kept so listeners get old, new and the player info of the
			// change.
			int skillEnergyValue = this._m_skillEnergyValue;
			this._setSkillEnergyValue(_msg.getValue());
			this._m_skillId = _msg.getSkillId();
			ALMsgSys.SendMsg(HotfixMsgType.ARCHERY_SKILL_CHG, new object[]
			{
				skillEnergyValue,
				this._m_skillEnergyValue,
				_msg.getPlayerBaseInfo()
			});
		}

		/// <summary>
		/// Old level and score are captured before the update so listeners can detect a stage up;
		/// the box id from the push is stored for clearStageUpBoxId to reset.
		/// </summary>
		public void OnArcheryStepChg_209_053(GS2GC_209_053_OnArcheryStepChg _msg)
		{
			if (_msg == null)
			{
				return;
			}
			long level = this._m_level;
			int score = this._m_score;
			this._setCurStage(_msg.getStep());
			this._setCurScore(_msg.getScore());
			this._setStageUpBoxId(_msg.getBoxId());
			ALMsgSys.SendMsg(HotfixMsgType.ARCHERY_STEP_CHG, new object[]
			{
				level,
				this._m_level,
				score,
				this._m_score
			});
		}

		/// <summary>
		/// Counts before and after the add let listeners see how many reward stages arrived.
		/// Example: 2 held, one pushed, broadcast carries 2 and 3.
		/// </summary>
		public void OnAddRewardChapter_209_054(GS2GC_209_054_OnAddRewardChapter _msg)
		{
			if (_msg == null)
			{
				return;
			}
			int oldCount = this._m_listRewardStageId.Count;
			this._m_listRewardStageId.Add(_msg.getChapterId());
			int newCount = this._m_listRewardStageId.Count;
			this._setHasRewardStageRedTip();
			ALMsgSys.SendMsg(HotfixMsgType.ARCHERY_ADD_REWARD_STAGE, new object[]
			{
				oldCount,
				newCount
			});
		}

		public void OnRewardChapterArrowChg_209_055(GS2GC_209_055_OnRewardChapterArrowChg _msg)
		{
			if (_msg == null)
			{
				return;
			}
			int rewardChapterArrowCount = this._m_rewardChapterArrowCount;
			this._m_rewardChapterArrowCount = _msg.getArrowCount();
			// Running out of reward-stage arrows pauses the game before listeners are told of the
			// change.
			if (this._m_rewardChapterArrowCount == 0)
			{
				ArcheryGameMgr.instance.pauseGame();
			}
			ALMsgSys.SendMsg(HotfixMsgType.ARCHERY_REWARD_STAGE_ARROW_CHG, new object[]
			{
				rewardChapterArrowCount,
				this._m_rewardChapterArrowCount
			});
		}

		public void OnSpoilsValueChg_209_056(GS2GC_209_056_OnSpoilsValueChg _msg)
		{
			if (_msg == null)
			{
				return;
			}
			// newCount is worked out before AddRange. Example: 3 held and 2 gained gives oldCount
			// 3 and newCount 5, broadcast with the old and new spoils value.
			int gainCount = _msg.getGainSpoilsList().Count;
			int oldCount = this._m_gainSpoilsList.Count;
			int spoilsValue = this._m_spoilsValue;
			int newCount = this._m_gainSpoilsList.Count + gainCount;
			int value = _msg.getValue();
			this._setSpoilsValue(_msg.getValue());
			if (gainCount > 0)
			{
				this._m_gainSpoilsList.AddRange(_msg.getGainSpoilsList());
			}
			ALMsgSys.SendMsg(HotfixMsgType.ARCHERY_SPOILS_CHG, new object[]
			{
				oldCount,
				spoilsValue,
				newCount,
				value
			});
		}

		/// <summary>
		/// Updates the existing enemy entry in place so references held by listeners see the new
		/// values.
		/// </summary>
		public void OnTargetChg_209_057(GS2GC_209_057_OnTargetChg _msg)
		{
			if (_msg == null)
			{
				return;
			}
			ArcheryEnemyInfo enemyInfo = this.getEnemyInfo(_msg.getTargetInfo().getDbId());
			if (enemyInfo == null)
			{
				global::Debug.LogError("-GS2GC_209_057_OnTargetChg--找不到ArcheryEnemyInfo,  dbId:  " + _msg.getTargetInfo().getDbId());
				return;
			}
			enemyInfo.update(_msg.getTargetInfo());
			ALMsgSys.SendMsg(HotfixMsgType.ARCHERY_TARGET_CHG, new object[]
			{
				enemyInfo
			});
		}

		public void OnGainRewardItem(GS2GC_209_058_OnGainRewardItem _msg)
		{
			if (_msg == null || _msg.getItemList() == null)
			{
				return;
			}
			ALMsgSys.SendMsg(HotfixMsgType.ARCHERY_GAIN_REWARD_ITEM, new object[]
			{
				_msg.getItemList()
			});
		}

		public void OnPlayingRewardChapterChg_209_059(GS2GC_209_059_OnPlayingRewardChapterChg _msg)
		{
			if (_msg == null)
			{
				return;
			}
			this._setPlayingRewardStageInstanceId(_msg.getChapterId());
		}

		/// <summary>
		/// Removes one occurrence of the chapter id, refreshes the tip and clears the playing id if
		/// that chapter was being played.
		/// </summary>
		public void OnRemoveRewardChapter_209_060(GS2GC_209_060_OnRemoveRewardChapter _msg)
		{
			if (_msg == null)
			{
				return;
			}
			this._m_listRewardStageId.Remove(_msg.getChapterId());
			this._setHasRewardStageRedTip();
			if (this._m_playingRewardStageInstanceId == _msg.getChapterId())
			{
				this._setPlayingRewardStageInstanceId(0L);
			}
		}

		public void ReqArcheryInit_209_001()
		{
			NPGSClientListener.sendMsgByLog(new GC2GS_209_001_ReqArcheryInit());
		}

		public void ReqCreateTarget_209_002()
		{
			NPGSClientListener.sendMsgByLog(new GC2GS_209_002_ReqCreateTarget(this._m_enterStageInstanceId));
		}

		public void ReqDestroyTarget_209_003(long _targetDBId)
		{
			NPGSClientListener.sendMsgByLog(new GC2GS_209_003_ReqDestroyTarget(this._m_enterStageInstanceId, _targetDBId));
		}

		/// <summary>
		/// Hit requests are skipped silently when activity info is missing or the player has no
		/// team in the activity's team group.
		/// </summary>
		public void ReqArcheryHitTarget_209_004(long _targetDBId, long _positionId, long _useSkillId = 0L)
		{
			if (this._m_archeryActivityInfo == null)
			{
				return;
			}
			if (NPPlayer.instance.teamComponent.getTeamGroupInfo(this._m_archeryActivityInfo.ActivityMainRef.team_group_id) == null)
			{
				return;
			}
			NPGSClientListener.sendMsgByLog(new GC2GS_209_004_ReqArcheryTarget(this._m_enterStageInstanceId, _targetDBId, _positionId, _useSkillId));
		}

		public void ReqActiveSkill_209_005()
		{
			NPGSClientListener.sendMsgByLog(new GC2GS_209_005_ReqActiveSkill());
		}

		public void ReqDrawSpoilsReward_209_006()
		{
			NPGSClientListener.sendMsgByLog(new GC2GS_209_006_ReqDrawSpoilsReward());
		}

		public void ReqRankScore_209_007()
		{
			NPGSClientListener.sendMsgByLog(new GC2GS_209_007_ReqRankScore());
		}

		/// <summary>
		/// The reconnecting overlay opened here for message 209/8 is closed in
		/// RetStartStage_209_008.
		/// </summary>
		public void ReqStartStage_209_008(long _stageInstanceId)
		{
			global::WCGSingleton<MGGame>.instance.openAddSceneReconnecting(209, 8, 0f, 20f);
			NPGSClientListener.sendMsgByLog(new GC2GS_209_008_ReqStartChapter(_stageInstanceId));
		}
	}
}

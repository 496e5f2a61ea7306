/*
 * Keeps the client-side state of a task-based activity: a list of per-task progress entries and a
 * list of staged score rewards. Both lists are rebuilt from reference data and then overlaid with
 * server values. A task-init request goes out when the component initialises, and again whenever
 * an activity-start message carries the matching activity id; the reply, onRetTaskInit, fills the
 * lists, the total score and the loop-claim count. Later server messages patch single entries or
 * the score, recount the red-tip badge and broadcast a change message for the UI. Beyond the
 * configured stages, the last stage row repeats: each further step of score above the
 * second-to-last row earns one more claim, and several query methods compute that loop progress.
 */
using System.Collections.Generic;
using ALPackage;
using UnityEngine;
using GC2GS = Hotfix.GC2GS;
using HotfixCommon = Hotfix.HotfixCommon;

namespace FENTEDOR.Hotfix
{
	using GS2GC = global::Hotfix.GS2GC;
	// 温情江南推广活动任务
	public class ActivityGeneralTaskComponent : BaseComponent
	{
		/// <summary>
		/// Returned by componentName and used by ModelUtil.generalTaskComponent as the lookup key,
		/// so both stay in step with this one value.
		/// </summary>
		public new const string NAME         = "ActivityGeneralTaskComponent";

		/// <summary>
		/// Becomes true only inside onRetTaskInit and false again in clear, so it means a server
		/// reply has been applied since the last clear.
		/// </summary>
		private bool _m_bIsInited;
		/// <summary>
		/// Null until the first onRetTaskInit; after that it is cleared and refilled on each reply,
		/// so every reader treats null or empty as no data yet.
		/// </summary>
		private List<GeneralTaskInfo> _m_generalTaskInfoList; // 任务列表
		private List<GeneralTaskRewardInfo> _m_generalTaskRewardList; // 阶段奖励列表
		/// <summary>
		/// Compared with the number of loop claims earned in canLoopReward, and used as the base
		/// for the next loop target in geiNextLoopExp.
		/// </summary>
		private int _m_finalSetpCount; // 已领循环奖励次数
		private long _m_totalActivityScore; // 总积分

		public long totalActivityScore { get { return _m_totalActivityScore; } }
		
		public override string componentName { get { return NAME; } }
		
		public bool isInited { get { return _m_bIsInited; } }
		
		/// <summary>
		/// Sends the init request right away and also listens for activity start and close, so the
		/// data is fetched again whenever the matching activity reopens.
		/// </summary>
		protected override void _dealInit()
		{
			if (_AALMonoMain.instance.showDebugOutput) {
				Debug.Log (string.Format ("【{0}】[Hotfix] ActivityGeneralTaskComponent deal init", Time.frameCount));
			}

			ReqTaskInit();
			WinMsg.RegisterMsg(WinMsgType.ACTIVITY_START,  _onActivityStart);
			WinMsg.RegisterMsg(WinMsgType.ACTIVITY_CLOSE,  _onActivityClose);
		}
		
		/// <summary>
		/// Empties the data first, then drops both listeners registered in _dealInit; the lists
		/// stay allocated but empty.
		/// </summary>
		protected override void _onDiscard()
		{
			clear();
			if (_AALMonoMain.instance.showDebugOutput) {
				Debug.Log (string.Format ("【{0}】[Hotfix] ActivityGeneralTaskComponent discard", Time.frameCount));
			}
			WinMsg.UnregisterMsg(WinMsgType.ACTIVITY_START,    _onActivityStart);
			WinMsg.UnregisterMsg(WinMsgType.ACTIVITY_CLOSE,    _onActivityClose);
		}
		
		protected override void _onInitDone()
		{
		}
		
		protected override void _onInitFail()
		{
		}
		/// <summary>
		/// Lists are emptied rather than set to null, so a later onRetTaskInit reuses them. The
		/// red-tip count is not recomputed here.
		/// </summary>
		public void clear()
		{
			_m_bIsInited = false;
			if (_m_generalTaskInfoList != null) {
				_m_generalTaskInfoList.Clear ();
			}
			if (_m_generalTaskRewardList != null) {
				_m_generalTaskRewardList.Clear ();
			}
			_m_totalActivityScore = 0;
			_m_finalSetpCount = 0;
		}
		
		/// <summary>
		/// The first parameter is unboxed as a long, so the sender must pass a boxed long; an empty
		/// or null array is ignored.
		/// </summary>
		private void _onActivityStart(object[] _params)
		{
			if (_params == null || _params.Length < 1) {
				return;
			}
			long activity_type = (long)_params [0];
			if (activity_type == HotfixConst.TASK_ACTIVITY_ID) {
				ReqTaskInit ();
			}
		}

		/// <summary>
		/// On close of the matching activity only the badge count is zeroed; the task and stage
		/// data stay in memory until clear or the next init reply.
		/// </summary>
		private void _onActivityClose(params object[] _obj)
		{
			if (_obj == null || _obj.Length == 0) {
				return;
			}			
			long     _activity_type  =  (long) _obj[0];
			if (_activity_type == HotfixConst.TASK_ACTIVITY_ID) {
				RefdataRedTipMgr.instance.setCountByRefRedTipId (HotfixConst.RED_TIP_RAMADAN_TASK, 0L);
			}
		}

		/// <summary>
		/// Appends to the caller's list without clearing it, so pass an empty list to avoid
		/// duplicates; the entries are the same objects held here, not copies.
		/// </summary>
		public void getGeneralTaskInfoList(List<GeneralTaskInfo> _generalTaskInfos)
		{
			if (_generalTaskInfos == null || _m_generalTaskInfoList == null) {
				return;
			}
			_generalTaskInfos.AddRange (_m_generalTaskInfoList);
		}

		public void getGeneralTaskRewardList (List<GeneralTaskRewardInfo> _generalTaskInfoList)
		{
			if (_generalTaskInfoList == null || _m_generalTaskRewardList == null) {
				return;
			}
			_generalTaskInfoList.AddRange (_m_generalTaskRewardList);
		}

		/// <summary>
		/// True only when every non-null stage entry is marked taken; null entries are skipped, and
		/// an empty or missing list gives false.
		/// </summary>
		public bool isEnterLoopStage()
		{
			if (_m_generalTaskRewardList == null || _m_generalTaskRewardList.Count == 0) {
				return false;
			}
			bool _isAllFinished = true;
			foreach (var _generalTaskRewardInfo in _m_generalTaskRewardList) {
				if (_generalTaskRewardInfo != null && !_generalTaskRewardInfo.hasReward) {
					_isAllFinished = false;
					break;
				}
			}
			return _isAllFinished;
		}

		/// <summary>
		/// Linear search returning the first entry with that id, or null when the list is missing,
		/// empty or has no match.
		/// </summary>
		public GeneralTaskInfo getTaskInfo(long _taskId)
		{
			if (_m_generalTaskInfoList == null || _m_generalTaskInfoList.Count == 0) {
				return null;
			}
			foreach (GeneralTaskInfo _generalTaskInfo in _m_generalTaskInfoList) {
				if (_generalTaskInfo != null && _generalTaskInfo.taskId == _taskId) {
					return _generalTaskInfo;
				}
			}
			return null;
		}

		/// <summary>
		/// Same lookup as getTaskInfo, but keyed on the stage id; the list holds only stages not
		/// marked is_hiding.
		/// </summary>
		public GeneralTaskRewardInfo getTaskRewardInfo(long _taskStepId)
		{
			if (_m_generalTaskRewardList == null || _m_generalTaskRewardList.Count == 0) {
				return null;
			}
			foreach (GeneralTaskRewardInfo _generalTaskRewardInfo in _m_generalTaskRewardList) {
				if (_generalTaskRewardInfo != null && _generalTaskRewardInfo.taskStepId == _taskStepId) {
					return _generalTaskRewardInfo;
				}
			}
			return null;
		}

		/// <summary>
		/// Reads the full reference list, including hidden rows. Example: with rows scoring 100,
		/// 300 and 600, the loop step is 600 - 300 = 300; fewer than two rows gives 0.
		/// </summary>
		public int getLoopScore()
		{
			int _stepCount = HotfixRefdataCoreMgr.instance.generalTaskStepRewardCore.refList.Count;
			if (_stepCount < 2) {
				return 0;
			}
			int _currentScore = HotfixRefdataCoreMgr.instance.generalTaskStepRewardCore.refList [_stepCount - 1].activity_score;
			int _lastScore = HotfixRefdataCoreMgr.instance.generalTaskStepRewardCore.refList [_stepCount - 2].activity_score;
			return _currentScore - _lastScore;
		}

		/// <summary>
		/// Claims earned are counted from the second-to-last row's score. Example: that row is 300,
		/// the step is 300 and the total is 1000, so (1000 - 300) / 300 = 2 claims; with one claim
		/// taken, the result is true. The total must be strictly above that row's score.
		/// </summary>
		public bool canLoopReward()
		{
			int _stepCount = HotfixRefdataCoreMgr.instance.generalTaskStepRewardCore.refList.Count;
			if (_stepCount < 2) {
				return false;
			}
			if (totalActivityScore <= HotfixRefdataCoreMgr.instance.generalTaskStepRewardCore.refList[_stepCount-2].activity_score) {
				return false;
			}
			long _loopScore = getLoopScore ();
			long _canRewardCount = (totalActivityScore - HotfixRefdataCoreMgr.instance.generalTaskStepRewardCore.refList[_stepCount-2].activity_score)/_loopScore;

			return _canRewardCount > _m_finalSetpCount;
		}

		/// <summary>
		/// If the last visible stage is still untaken, its own score is the next target. Otherwise
		/// the target is the second-to-last row plus one more step than already claimed: 300 + (1 +
		/// 1) * 300 = 900.
		/// </summary>
		public long geiNextLoopExp()
		{
			if (_m_generalTaskRewardList == null || _m_generalTaskRewardList.Count == 0) {
				return 0;
			}
			GeneralTaskRewardInfo _generalTaskRewardInfo = _m_generalTaskRewardList [_m_generalTaskRewardList.Count - 1];
			if (_generalTaskRewardInfo != null && !_generalTaskRewardInfo.hasReward) {
				return _generalTaskRewardInfo.activityScore;
			}
			long _loopScore = getLoopScore ();
			int _stepCount = HotfixRefdataCoreMgr.instance.generalTaskStepRewardCore.refList.Count;
			if (_stepCount < 2) {
				return 0;
			}
			return HotfixRefdataCoreMgr.instance.generalTaskStepRewardCore.refList[_stepCount-2].activity_score + (_m_finalSetpCount + 1)*_loopScore;
		}

		/// <summary>
		/// Mirrors geiNextLoopExp: it returns the last visible stage's reference row while that
		/// stage is untaken, and otherwise the last reference row, which is the repeating reward.
		/// </summary>
		public GeneralTaskStepRewardRefObj geiNextLoopRewardRef()
		{
			if (_m_generalTaskRewardList == null || _m_generalTaskRewardList.Count == 0) {
				return null;
			}
			GeneralTaskRewardInfo _generalTaskRewardInfo = _m_generalTaskRewardList [_m_generalTaskRewardList.Count - 1];
			if (_generalTaskRewardInfo != null && !_generalTaskRewardInfo.hasReward) {
				return _generalTaskRewardInfo.generalTaskStepReward;
			}
			int _stepCount = HotfixRefdataCoreMgr.instance.generalTaskStepRewardCore.refList.Count;

			return HotfixRefdataCoreMgr.instance.generalTaskStepRewardCore.refList[_stepCount-1];
		}

		/// <summary>
		/// The last reference row is the one each loop claim pays out; null when the reference list
		/// is empty.
		/// </summary>
		public GeneralTaskStepRewardRefObj getLoopRewardRef()
		{
			int _stepCount = HotfixRefdataCoreMgr.instance.generalTaskStepRewardCore.refList.Count;
			if (_stepCount < 1) {
				return null;
			}
			return HotfixRefdataCoreMgr.instance.generalTaskStepRewardCore.refList[_stepCount-1];
		}

		/// <summary>
		/// The second-to-last reference row, whose score is where loop counting starts; null with
		/// fewer than two rows.
		/// </summary>
		public GeneralTaskStepRewardRefObj getStartLoopRewardRef()
		{
			int _stepCount = HotfixRefdataCoreMgr.instance.generalTaskStepRewardCore.refList.Count;
			if (_stepCount < 2) {
				return null;
			}
			return HotfixRefdataCoreMgr.instance.generalTaskStepRewardCore.refList[_stepCount-2];
		}
		/// <summary>
		/// The badge count ranges from 0 to 3. Each loop breaks at its first hit, so all claimable
		/// tasks add 1, all claimable stages add 1, and an open loop claim adds 1.
		/// </summary>
		private void _refreshTaskRed()
		{
			int _redCount = 0;
			if (_m_generalTaskInfoList != null) {
				foreach (GeneralTaskInfo _generalTaskInfo in _m_generalTaskInfoList) {
					if (_generalTaskInfo.canReward ()) {
						_redCount++;
						break;
					}
				}
			}
			if (_m_generalTaskRewardList != null) {
				foreach (GeneralTaskRewardInfo _generalTaskRewardInfo in _m_generalTaskRewardList) {
					// A stage counts only when the total is strictly greater than its threshold,
					// so a score exactly equal to it does not light the badge.
					if (!_generalTaskRewardInfo.hasReward && totalActivityScore > _generalTaskRewardInfo.generalTaskStepReward.activity_score) {
						_redCount++;
						break;
					}
				}
			}
			if (canLoopReward ()) {
				_redCount++;
			}
			RefdataRedTipMgr.instance.setCountByRefRedTipId (HotfixConst.RED_TIP_RAMADAN_TASK, _redCount);
		}

		/// <summary>
		/// Rebuilds both lists from reference data on every reply, so server entries whose task id
		/// is not in the unshielded reference list are dropped.
		/// </summary>
		public void onRetTaskInit(GS2GC.p206_TaskOp.GS2GC_206_001_RetTaskInit _msg)
		{
			_m_bIsInited = true;
			setInitDone();
			if (_m_generalTaskInfoList == null) {
				_m_generalTaskInfoList = new List<GeneralTaskInfo> ();
			}
			_m_generalTaskInfoList.Clear ();
			foreach (var _generalTaskRef in HotfixRefdataCoreMgr.instance.generalTaskCore.refList) {
				if (_generalTaskRef != null && !_generalTaskRef.is_shielded) {
					_m_generalTaskInfoList.Add(new GeneralTaskInfo(_generalTaskRef));
				}
			}
			// The inner loop has no break, so every local entry with a matching id receives the
			// server values.
			foreach (var _taskInfo in _msg.getTaskList()) {
				if (_taskInfo == null) {
					continue;
				}
				foreach (GeneralTaskInfo _generalTaskInfo in _m_generalTaskInfoList) {
					if (_generalTaskInfo.taskId == _taskInfo.getTaskId ()) {
						_generalTaskInfo.update (_taskInfo);
					}
				}
			}
			// Score and loop count are stored before the stage list is rebuilt; the badge recount
			// at the end needs both of them and the finished lists.
			_m_totalActivityScore = _msg.getActivity_score ();
			_m_finalSetpCount = _msg.getFinalStepCount ();
			if (_m_generalTaskRewardList == null) {
				_m_generalTaskRewardList = new List<GeneralTaskRewardInfo> ();
			}
			_m_generalTaskRewardList.Clear ();
			foreach (GeneralTaskStepRewardRefObj _generalTaskStepReward in HotfixRefdataCoreMgr.instance.generalTaskStepRewardCore.refList) {
				if (_generalTaskStepReward.is_hiding == false) {
					_m_generalTaskRewardList.Add(new GeneralTaskRewardInfo(_generalTaskStepReward));
				}
			}
			// Stages start untaken and are marked taken only if their id appears in the server's
			// taken-step list.
			foreach (GeneralTaskRewardInfo _generalTaskRewardInfo in _m_generalTaskRewardList) {
				if (_generalTaskRewardInfo != null && _msg.getTakenStepList().Contains(_generalTaskRewardInfo.taskStepId)) {
					_generalTaskRewardInfo.update (true);
				}
			}
			_refreshTaskRed ();
			if (_AALMonoMain.instance.showDebugOutput) {
				Debug.Log (string.Format ("【{0}】[Hotfix] generalTaskComponent got server data", Time.frameCount));
			}
		}

		/// <summary>
		/// On a non-zero error code this shows the error tip and broadcasts nothing; on success it
		/// forwards the whole message and changes no local state.
		/// </summary>
		public void RetTakeOneTask(GS2GC.p206_TaskOp.GS2GC_206_002_RetTakeOneTask _msg)
		{
			if (_msg.getErrCode () != 0) {
				_AT_AdditionUIScene<GUIAddSceneCenterTip>.instance.showErrorInfo (_msg.getErrCode ());
				return;
			}

			ALMsgSys.SendMsg(HotfixMsgType.GENERAL_TASK_RET_ONE_TASK, _msg);
		}

		/// <summary>
		/// Same pattern as RetTakeOneTask, but for stage reward claims.
		/// </summary>
		public void RetTakeOneStep(GS2GC.p206_TaskOp.GS2GC_206_003_RetTakeOneStep _msg)
		{
			if (_msg.getErrCode () != 0) {
				_AT_AdditionUIScene<GUIAddSceneCenterTip>.instance.showErrorInfo (_msg.getErrCode ());
				return;
			}

			ALMsgSys.SendMsg(HotfixMsgType.GENERAL_TASK_RET_STEP_TASK, _msg);
		}

		/// <summary>
		/// Stores the new total, tells listeners, then recounts the badge, because stage and loop
		/// availability both depend on the total.
		/// </summary>
		public void OnActivityScoreUpdated(GS2GC.p206_TaskOp.GS2GC_206_050_OnActivityScoreUpdated _msg)
		{
			_m_totalActivityScore = _msg.getActivity_score ();

			ALMsgSys.SendMsg(HotfixMsgType.GENERAL_TASK_ON_ACTIVITY_SCORE_CHG, _msg);

			_refreshTaskRed ();
		}

		/// <summary>
		/// If no visible stage has the given id, the broadcast carries null, but the loop-claim
		/// count is still replaced and the badge is recounted.
		/// </summary>
		public void OnStepRewardTaken(GS2GC.p206_TaskOp.GS2GC_206_051_OnStepRewardTaken _msg)
		{
			if (_m_generalTaskRewardList == null) {
				return;
			}
			GeneralTaskRewardInfo _generalTaskRewardInfo = null;
			foreach (GeneralTaskRewardInfo _info in _m_generalTaskRewardList) {
				if (_info != null && _msg.getStep () == _info.taskStepId) {
					_generalTaskRewardInfo = _info;
					_info.update (true);
				}
			}
			_m_finalSetpCount = _msg.getFinalStepCount ();
			_refreshTaskRed ();
			ALMsgSys.SendMsg(HotfixMsgType.GENERAL_TASK_ON_STEP_REWARD_CHG, _generalTaskRewardInfo);
		}

		/// <summary>
		/// Updates only the first task with the id, broadcasts that entry, and recounts the badge
		/// even when nothing matched.
		/// </summary>
		public void OnTaskScoreChged(GS2GC.p206_TaskOp.GS2GC_206_052_OnTaskScoreChged _msg)
		{
			if (_m_generalTaskInfoList == null) {
				return;
			}
			foreach (GeneralTaskInfo _generalTaskInfo in _m_generalTaskInfoList) {
				if (_generalTaskInfo.taskId == _msg.getTaskId ()) {
					_generalTaskInfo.updateScore (_msg.getScore ());
					ALMsgSys.SendMsg(HotfixMsgType.GENERAL_TASK_ON_TASK_INFP_CHG, _generalTaskInfo);
					break;
				}
			}
			_refreshTaskRed ();
		}

		/// <summary>
		/// Same flow as OnTaskScoreChged, but it replaces the taken count, which also affects
		/// canReward and isFinish.
		/// </summary>
		public void OnTaskTakenCountChged(GS2GC.p206_TaskOp.GS2GC_206_053_OnTaskTakenCountChged _msg)
		{
			if (_m_generalTaskInfoList == null) {
				return;
			}
			foreach (GeneralTaskInfo _generalTaskInfo in _m_generalTaskInfoList) {
				if (_generalTaskInfo.taskId == _msg.getTaskId ()) {
					_generalTaskInfo.updateCount (_msg.getTakenCount ());
					ALMsgSys.SendMsg(HotfixMsgType.GENERAL_TASK_ON_TASK_INFP_CHG, _generalTaskInfo);
					break;
				}
			}
			_refreshTaskRed ();
		}

		/// <summary>
		/// The reply arrives through onRetTaskInit; nothing is changed locally until then.
		/// </summary>
		public void ReqTaskInit()
		{
			GC2GS.p206_TaskOp.GC2GS_206_001_ReqTaskInit _msg = new GC2GS.p206_TaskOp.GC2GS_206_001_ReqTaskInit ();
			NPGSClientListener.sendMsgByLog(_msg);
		}

		public void ReqTakeOneTask(long _taskId)
		{
			GC2GS.p206_TaskOp.GC2GS_206_002_ReqTakeOneTask _msg = new GC2GS.p206_TaskOp.GC2GS_206_002_ReqTakeOneTask (_taskId);
			NPGSClientListener.sendMsgByLog(_msg);
		}

		public void ReqTakeOneStep(int _stepId)
		{
			GC2GS.p206_TaskOp.GC2GS_206_003_ReqTakeOneStep _msg = new GC2GS.p206_TaskOp.GC2GS_206_003_ReqTakeOneStep (_stepId);
			NPGSClientListener.sendMsgByLog(_msg);
		}
	}

	//单个任务数据
	public class GeneralTaskInfo
	{
		private long _m_taskId; // 任务ID
		private long _m_totalScore; // 积分
		private int _m_takenCount; // 已领取的次数
		private GeneralTaskRefObj _m_generalTaskRefObj;

		public long taskId { get { return _m_taskId; } }

		public long totalScore { get { return _m_totalScore; } }

		public int takenCount { get { return _m_takenCount; } }

		public GeneralTaskRefObj generalTaskRefObj { get { return _m_generalTaskRefObj; } }

		/// <summary>
		/// Falls back to 0 when the entry has no reference row, for example after the constructor
		/// was given null.
		/// </summary>
		public int sort_v {
			get {
				if (_m_generalTaskRefObj == null) {
					return 0;
				}
				return _m_generalTaskRefObj.sort_v;
			}
		}

		/// <summary>
		/// A null reference leaves the id at 0 and the reference null, so canReward, isFinish and
		/// getExtScore all report nothing.
		/// </summary>
		public GeneralTaskInfo(GeneralTaskRefObj _generalTaskRefObj)
		{
			if (_generalTaskRefObj == null) {
				return;
			}
			_m_taskId = _generalTaskRefObj.id;
			_m_generalTaskRefObj = _generalTaskRefObj;
		}

		/// <summary>
		/// Looks the reference row up by the server task id, then copies the score and count from
		/// the server data.
		/// </summary>
		public GeneralTaskInfo(HotfixCommon.Task_Info _taskInfo)
		{
			if (_taskInfo == null) {
				return;
			}
			_m_taskId = _taskInfo.getTaskId ();
			_m_generalTaskRefObj = HotfixRefdataCoreMgr.instance.generalTaskCore.getRef (_m_taskId);
			update (_taskInfo);
		}

		public void update(HotfixCommon.Task_Info _taskInfo)
		{
			if (_taskInfo == null) {
				return;
			}
			_m_totalScore = _taskInfo.getTotalScore ();
			_m_takenCount = _taskInfo.getTakenCount ();
		}

		public void updateScore(long _totalScore)
		{
			_m_totalScore = _totalScore;
		}

		public void updateCount(int _takenCount)
		{
			_m_takenCount = _takenCount;
		}

		/// <summary>
		/// A claim is open while completed targets exceed claims taken. Example: target 10, score
		/// 35, taken 2 gives 35 / 10 = 3 &gt; 2, so true. It turns false once taken equals
		/// limit_num.
		/// </summary>
		public bool canReward()
		{
			if (_m_generalTaskRefObj == null) {
				return false;
			}
			if (_m_takenCount == _m_generalTaskRefObj.limit_num) {
				return false;
			}
			if (_m_totalScore / _m_generalTaskRefObj.target_num > _m_takenCount) {
				return true;
			}
			return false;
		}

		/// <summary>
		/// Finished means the claim count has reached exactly limit_num.
		/// </summary>
		public bool isFinish()
		{
			if (_m_generalTaskRefObj == null) {
				return false;
			}
			if (_m_takenCount == _m_generalTaskRefObj.limit_num) {
				return true;
			}
			return false;
		}

		/// <summary>
		/// Score left over after claimed targets. Example: 35 - 2 * 10 = 15 toward the next claim;
		/// with no claims taken, the whole score is returned.
		/// </summary>
		public long getExtScore()
		{
			if (_m_generalTaskRefObj == null) {
				return 0;
			}
			if (_m_takenCount == 0) {
				return _m_totalScore;
			}
			return _m_totalScore - _m_takenCount * _m_generalTaskRefObj.target_num;
		}
	}

	//单个阶段奖励数据
	public class GeneralTaskRewardInfo
	{
		private long _m_taskStepId; // 阶段奖励ID
		private bool _m_hasReward; // 是否已领取
		private GeneralTaskStepRewardRefObj _m_generalTaskStepReward;

		public long taskStepId { get { return _m_taskStepId; } }

		public bool hasReward { get { return _m_hasReward; } }

		public GeneralTaskStepRewardRefObj generalTaskStepReward { get { return _m_generalTaskStepReward; } }

		/// <summary>
		/// Gives 0 when no reference row is attached, so such entries sort first with sortByScore.
		/// </summary>
		public long activityScore {
			get {
				if (generalTaskStepReward != null) {
					return generalTaskStepReward.activity_score;
				}
				return 0;
			}
		}

		/// <summary>
		/// Every stage starts untaken; onRetTaskInit and OnStepRewardTaken set the flag through
		/// update.
		/// </summary>
		public GeneralTaskRewardInfo(GeneralTaskStepRewardRefObj _generalTaskStepReward)
		{
			if (_generalTaskStepReward == null) {
				return;
			}
			_m_taskStepId = _generalTaskStepReward.id;
			_m_generalTaskStepReward = _generalTaskStepReward;
			_m_hasReward = false;
		}

		public void update(bool _hasReward)
		{
			_m_hasReward = _hasReward;
		}

		/// <summary>
		/// Null when there is no reference row or its item list is null or empty.
		/// </summary>
		public CommonCostItem getFirstItem()
		{
			if (_m_generalTaskStepReward == null || _m_generalTaskStepReward.reward_item_list == null || _m_generalTaskStepReward.reward_item_list.Count == 0) {
				return null;
			}
			return _m_generalTaskStepReward.reward_item_list [0];
		}

		/// <summary>
		/// Ascending by activityScore, in the comparison shape that List.Sort accepts.
		/// </summary>
		public static int sortByScore(GeneralTaskRewardInfo _a,GeneralTaskRewardInfo _b)
		{
			return _a.activityScore.CompareTo (_b.activityScore);
		}
	}


}

/*
 * Drives a task window with two exclusive views chosen by the general task component: a normal
 * stage with a row of step-reward markers, a progress bar and a final reward, and a loop stage
 * with a repeating reward and its own bar. On show it creates two item caches, fills the task list
 * and the reward row, renders the active stage and scrolls the row, then registers four message
 * handlers. On hide it pushes every item back to its cache, discards the caches and unregisters
 * the same handlers. Score, task and step-reward messages re-render parts of the view, and the
 * take-step reply can delay the refresh until a stage animation has played.
 */
using FENTEDOR.CustomUI;
namespace FENTEDOR.Hotfix {
    using System.Collections.Generic;
    using ALPackage;
    using Common;
    using UnityEngine;
    using UnityEngine.UI;
    using global::Hotfix.GS2GC.p206_TaskOp;
    /// <summary>
    /// 大课业新服务器任务界面
    /// </summary>
    public class GUIWndGeneralActivityTask:NPGGUIPrefabSubWndCustom {
        /// <summary>
        /// Each public field below is reassigned in _onWndInitDoneMG from the window's property
        /// table under a key equal to its own name, so renaming a field means renaming that key
        /// too.
        /// </summary>
        public GameObject goLoopTipShow; // 查看循环奖励
        public GameObject goNormalStage; // 课业第一阈段
        public GameObject goLoopStage; // 循环阶段
        public GameObject btnFinalReward; // 最终奖励领取
        public GameObject btnTipClose;
        public GameObject btnTipOpen;
        public TextEx txtTipDesc; // 第一阶段说明
        public TextEx txtTotalScore; // 获取的总分数
        public GUIMonoSkin prefabItem;
        public GUIMonoSkin prefabStepRewardItem;
        public RectTransform parentItem; // 任务列表挂点
        public RectTransform parentStepReward; // 奖励列表挂点
        public RectTransform sliderRect; // 进度条大小
        public Slider sliderCur; // 进度滑动条
        public TextEx txtFinalScore; // 最终奖励分数
        public MGScrollRect stepScrolRect; // 奖励列表Scroll
        public GameObject goCanFinalReward; // 最终奖励可以领取
        public GGUIMonoCommonItem commonItemMonoFinalReward; // 最终奖励
        public TextEx stage2_curScore; // 当前第二阶段得分
        public TextEx stage2_targetScore; // 第二阶段目标分
        public GameObject stage2_btnLoopReward; // 循环奖励领取
        public GameObject stage2_goCanLoopReward;// 第二阶段可以领取
        public TextEx stage2_txtTipDesc; // 第二阶段描述
        public GGUIMonoCommonItem stage2_commonItemMono; // 循环奖励
        public Slider stage2_sliderCur; // 循环进度
        /// <summary>
        /// prefabSldWidth, prefabWidth and space are the pixel sizes used both for the normal-stage
        /// slider width and for the scroll offset in refreshStepPos.
        /// </summary>
        public int prefabSldWidth;
        public int prefabWidth;
        public int space;
        /// <summary>
        /// Count of markers used as the threshold that picks the scroll case in refreshStepPos.
        /// </summary>
        public int limitCount;
        public Animation aniStage;
        public string stageAniName;
        // 最终奖励图标
        private GGUIWndCommonItem _m_wIconFinalWnd = null;
        // 循环奖励图标
        private GGUIWndCommonItem _m_wIconLoopWnd = null;

        /// <summary>
        /// Holds windows popped from _m_cacheItem; each entry must be pushed back before the list
        /// is cleared or the cache discarded.
        /// </summary>
        private List<GUIWndTaskItem> _m_itemWndList = new List<GUIWndTaskItem>();// 任务列表
        /// <summary>
        /// Null outside the shown state: created in _onShowWndMG and discarded and nulled on hide
        /// and discard.
        /// </summary>
        private GUIGeneralTaskItemWndCache _m_cacheItem = null;
        private List<GUIWndTaskStepRewardItem> _m_itemRewardWndList = new List<GUIWndTaskStepRewardItem>(); // 奖励列表
        private GUIGeneralTaskStepRewardItemWndCache _m_cacheRewardItem = null;

        public GUIWndGeneralActivityTask(string _monoAssetPath, string _monoObjName, Transform _parent)
            : base(_monoAssetPath, _monoObjName, _parent) {
        }

        protected override void _onShowWndMG() {
            // The caches are rebuilt on every show because _onHideWnd discards them, and they are
            // initialised from the prefabs read in _onWndInitDoneMG.
            _m_cacheItem = new GUIGeneralTaskItemWndCache(3, 100);
            _m_cacheItem.init(this.prefabItem);
            _m_cacheRewardItem = new GUIGeneralTaskStepRewardItemWndCache(3, 100);
            _m_cacheRewardItem.init(prefabStepRewardItem);
            ALUGUICommon.setGameObjEnable(goLoopTipShow, false);
            // The reward row is filled before _refresh because _refreshFinalStage reads
            // _m_itemRewardWndList.Count for the slider width, and refreshStepPos runs last
            // because it rebuilds the layout of the freshly parented markers.
            _refreshItemList();
            _refreshRewardItemList();
            _refresh();
            refreshStepPos();

            // Registered after the first render; each registration is undone in _onHideWnd with
            // the same method group, so the two sets must stay in step.
            ALMsgSys.RegisterMsg(HotfixMsgType.GENERAL_TASK_ON_ACTIVITY_SCORE_CHG, _onScoreChg);
            ALMsgSys.RegisterMsg(HotfixMsgType.GENERAL_TASK_ON_TASK_INFP_CHG, _onTaskInfoChg);
            ALMsgSys.RegisterMsg(HotfixMsgType.GENERAL_TASK_ON_STEP_REWARD_CHG, _onTaskRewardInfoChg);
            ALMsgSys.RegisterMsg(HotfixMsgType.GENERAL_TASK_RET_STEP_TASK, RetDraw);
        }

        protected override void _onHideWnd() {
            // Items are returned to the cache before it is discarded, then the list is cleared so
            // a later show starts empty.
            if (_m_itemWndList != null) {
                for (var i = 0; i < _m_itemWndList.Count; i++) {
                    _m_cacheItem.pushBackCacheItem(_m_itemWndList[i]);
                }
                _m_itemWndList.Clear();
            }
            if (_m_cacheItem != null) {
                _m_cacheItem.discard();
            }
            _m_cacheItem = null;
           
            if (_m_itemRewardWndList != null) {
                for (var i = 0; i < _m_itemRewardWndList.Count; i++) {
                    _m_cacheRewardItem.pushBackCacheItem(_m_itemRewardWndList[i]);
                }
                _m_itemRewardWndList.Clear();
            }

            if (_m_cacheRewardItem != null) {
                _m_cacheRewardItem.discard();
            }
            _m_cacheRewardItem = null;

            // Unregistering with the same method groups used in _onShowWndMG stops the handlers
            // from running while the window is hidden.
            ALMsgSys.UnregisterMsg(HotfixMsgType.GENERAL_TASK_ON_ACTIVITY_SCORE_CHG, _onScoreChg);
            ALMsgSys.UnregisterMsg(HotfixMsgType.GENERAL_TASK_ON_TASK_INFP_CHG, _onTaskInfoChg);
            ALMsgSys.UnregisterMsg(HotfixMsgType.GENERAL_TASK_ON_STEP_REWARD_CHG, _onTaskRewardInfoChg);
            ALMsgSys.UnregisterMsg(HotfixMsgType.GENERAL_TASK_RET_STEP_TASK, RetDraw);
        }

        /// <summary>
        /// Resets only the two reward icon windows; the task and reward lists are left as they are.
        /// </summary>
        protected override void _onReset() {
            if (this._m_wIconFinalWnd != null) {
                this._m_wIconFinalWnd.resetGridItem();
            }

            if (this._m_wIconLoopWnd != null) {
                this._m_wIconLoopWnd.resetGridItem();
            }
        }

        /// <summary>
        /// Besides the icon windows, repeats the cleanup of _onHideWnd; after a hide the lists are
        /// already empty and the caches null, so that part then does nothing.
        /// </summary>
        protected override  void _onDiscard() {
            if (this._m_wIconFinalWnd != null) {
                this._m_wIconFinalWnd.discard();
            }
            this._m_wIconFinalWnd = null;

            if (this._m_wIconLoopWnd != null) {
                this._m_wIconLoopWnd.discard();
            }
            this._m_wIconLoopWnd = null;
            if (_m_itemWndList != null) {
                for (var i = 0; i < _m_itemWndList.Count; i++) {
                    _m_cacheItem.pushBackCacheItem(_m_itemWndList[i]);
                }
                _m_itemWndList.Clear();
            }
            if (_m_cacheItem != null) {
                _m_cacheItem.discard();
            }
            _m_cacheItem = null;
            if (_m_itemRewardWndList != null) {
                for (var i = 0; i < _m_itemRewardWndList.Count; i++) {
                    _m_cacheRewardItem.pushBackCacheItem(_m_itemRewardWndList[i]);
                }
                _m_itemRewardWndList.Clear();
            }

            if (_m_cacheRewardItem != null) {
                _m_cacheRewardItem.discard();
            }
            _m_cacheRewardItem = null;
        }

        protected override void _onWndInitDoneMG() {
            // Base setup runs first, then the widget lookups; the icon windows and button bindings
            // at the end use the widgets just read, so they must stay after the lookups.
            base._onWndInitDoneMG();
            goLoopTipShow = this.wnd.GetSingleProperty("goLoopTipShow") as GameObject;
            goNormalStage = this.wnd.GetSingleProperty("goNormalStage") as GameObject;
            goLoopStage = this.wnd.GetSingleProperty("goLoopStage") as GameObject;
            btnFinalReward = this.wnd.GetSingleProperty("btnFinalReward") as GameObject;
            btnTipClose = this.wnd.GetSingleProperty("btnTipClose") as GameObject;
            btnTipOpen = this.wnd.GetSingleProperty("btnTipOpen") as GameObject;
            txtTipDesc = this.wnd.GetSingleProperty("txtTipDesc") as TextEx;
            txtTotalScore = this.wnd.GetSingleProperty("txtTotalScore") as TextEx;
            prefabItem = this.wnd.GetSingleProperty("prefabItem") as GUIMonoSkin;
            prefabStepRewardItem = this.wnd.GetSingleProperty("prefabStepRewardItem") as GUIMonoSkin;
            parentItem = this.wnd.GetSingleProperty("parentItem") as RectTransform;
            parentStepReward = this.wnd.GetSingleProperty("parentStepReward") as RectTransform;
            sliderRect = this.wnd.GetSingleProperty("sliderRect") as RectTransform;
            sliderCur = this.wnd.GetSingleProperty("sliderCur") as Slider;
            txtFinalScore = this.wnd.GetSingleProperty("txtFinalScore") as TextEx;
            stepScrolRect = this.wnd.GetSingleProperty("stepScrolRect") as MGScrollRect;
            goCanFinalReward = this.wnd.GetSingleProperty("goCanFinalReward") as GameObject;
            commonItemMonoFinalReward = this.wnd.GetSingleProperty("commonItemMonoFinalReward") as GGUIMonoCommonItem;
            stage2_curScore = this.wnd.GetSingleProperty("stage2_curScore") as TextEx;
            stage2_targetScore = this.wnd.GetSingleProperty("stage2_targetScore") as TextEx;
            stage2_btnLoopReward = this.wnd.GetSingleProperty("stage2_btnLoopReward") as GameObject;
            stage2_goCanLoopReward = this.wnd.GetSingleProperty("stage2_goCanLoopReward") as GameObject;
            stage2_txtTipDesc = this.wnd.GetSingleProperty("stage2_txtTipDesc") as TextEx;
            stage2_commonItemMono = this.wnd.GetSingleProperty("stage2_commonItemMono") as GGUIMonoCommonItem;
            stage2_sliderCur = this.wnd.GetSingleProperty("stage2_sliderCur") as Slider;
            aniStage = this.wnd.GetSingleProperty("aniStage") as Animation;
            prefabSldWidth = this.wnd.GetSingleIntProperty("prefabSldWidth");
            prefabWidth = this.wnd.GetSingleIntProperty("prefabWidth");
            space = this.wnd.GetSingleIntProperty("space");
            limitCount = this.wnd.GetSingleIntProperty("limitCount");
            stageAniName = this.wnd.GetSingleStringProperty("stageAniName");

            // Icon windows wrapping the two reward item widgets; created once here and released
            // only in _onDiscard.
            _m_wIconFinalWnd = new GGUIWndCommonItem(commonItemMonoFinalReward);
            _m_wIconLoopWnd = new GGUIWndCommonItem(stage2_commonItemMono);
            MGUtil.combineBtnClick(btnFinalReward, _onRewardBtnClick, false);
            MGUtil.combineBtnClick(stage2_btnLoopReward, _onRewardBtnClickLoop, false);
            MGUtil.combineBtnClick(btnTipOpen, _onClickTipOpen, false);
            MGUtil.combineBtnClick(btnTipClose, _onClickTipClose, false);
        }

        // 点击最终奖励领取
        private void _onRewardBtnClick(GameObject _go) {
            // The claim state is looked up by the ref's _refId. With a threshold of 1000, a score
            // of 800 shows the condition tip; a score of 1200 with hasReward false sends the claim
            // request.
            var _refObj = ModelUtil.generalTaskComponent.getStartLoopRewardRef();
            var _rewardInfo = _refObj == null ? null : ModelUtil.generalTaskComponent.getTaskRewardInfo(_refObj._refId);
            if (_refObj == null || _rewardInfo == null) {
                return;
            }
            // 分数不足
            if (ModelUtil.generalTaskComponent.totalActivityScore < _refObj.activity_score) {
                GUIAddSceneCenterTip.instance.showTextTranslate("#1_activity_go_class_condition");
                return;
            }

            if (_rewardInfo.hasReward) {
                GUIAddSceneCenterTip.instance.showTextTranslate("#1_vip_gift_already_receive");
                return;
            }

            // Only sends the request; the view changes when the registered step-reward or
            // take-step messages are handled.
            ModelUtil.generalTaskComponent.ReqTakeOneStep((int)_rewardInfo.taskStepId);
        }

        // 点击循环奖励领取
        private void _onRewardBtnClickLoop(GameObject _go) {
            // canLoopReward gates the claim; if it passes but no loop ref is found, nothing is
            // sent and no tip is shown.
            if (ModelUtil.generalTaskComponent.canLoopReward()) {
                var _refObj = ModelUtil.generalTaskComponent.getLoopRewardRef();
                if (_refObj != null) {
                    ModelUtil.generalTaskComponent.ReqTakeOneStep((int)_refObj.id);
                }
            } else {
                GUIAddSceneCenterTip.instance.showTextTranslate("#1_activity_go_class_condition");
            }
        }

        // 显示循环奖励提示
        private void _onClickTipOpen(GameObject _go) {
            // The loop tip panel is also hidden on every show.
            ALUGUICommon.setGameObjEnable(goLoopTipShow, true);
        }

        // 隐藏循环奖励提示 
        private void _onClickTipClose(GameObject _go) {
            ALUGUICommon.setGameObjEnable(goLoopTipShow, false);
        }

        // 刷新入口
        private void _refresh() {
            // The two stage roots are toggled as opposites so only one view is visible, then only
            // that view is filled; the total score label is written in both cases.
            bool _isLoopStage = ModelUtil.generalTaskComponent.isEnterLoopStage();
            ALUGUICommon.setGameObjEnable(goNormalStage, !_isLoopStage);
            ALUGUICommon.setGameObjEnable(goLoopStage, _isLoopStage);
            if (_isLoopStage) {
                _refreshLoopStage();
            } else {
                _refreshFinalStage();
            }
            ALUGUICommon.setLabelTxt(this.txtTotalScore, WCGSingleton<TextTranslate>.instance.getLanguage("#1_activity_go_class_coin", ModelUtil.generalTaskComponent.totalActivityScore.ToString()));
        }

        private void _refreshFinalStage() {
            // The final reward label, icon and description come from the start-loop ref; the icon
            // shows only the first reward item.
            var _finalRefObj =  ModelUtil.generalTaskComponent.getStartLoopRewardRef();
            if (_finalRefObj != null) {
                ALUGUICommon.setLabelTxt(this.txtFinalScore, _finalRefObj.activity_score);
                if (this._m_wIconFinalWnd != null && _finalRefObj.reward_item_list != null && _finalRefObj.reward_item_list.Count != 0) {
                    this._m_wIconFinalWnd.showWnd();
                    this._m_wIconFinalWnd.setItemInfo(_finalRefObj.reward_item_list[0], null);
                }
                ALUGUICommon.setLabelTxt(this.txtTipDesc, WCGSingleton<TextTranslate>.instance.getLanguage("#1_activity_eat_food_loop_reward", _finalRefObj.activity_score, ModelUtil.generalTaskComponent.getLoopScore()));
                var _rewardInfo = ModelUtil.generalTaskComponent.getTaskRewardInfo(_finalRefObj.id);
                if (_rewardInfo != null) {
                    // Shown when the score reaches the threshold and the reward is unclaimed; when
                    // no reward info is found the flag keeps its previous state.
                    ALUGUICommon.setGameObjEnable(goCanFinalReward, ModelUtil.generalTaskComponent.totalActivityScore >= _finalRefObj.activity_score && !_rewardInfo.hasReward);
                }
            }
            var _rewardList = new List<GeneralTaskRewardInfo>();
            ModelUtil.generalTaskComponent.getGeneralTaskRewardList(_rewardList);
            // With no reward data, an error is logged and the slider is left unchanged.
            if (_rewardList.Count == 0) {
                Debug.LogError("课业活动数据错误");
                return;
            }
            // The last entry is dropped to match _refreshRewardItemList, which creates no marker
            // for it, so the slider spans only the markers in the row.
            _rewardList.RemoveAt(_rewardList.Count - 1);
            // Counts the reached steps; with step scores 100, 200 and 300 and a total of 250,
            // _curIndex is 2.
            int _curIndex = 0;
            foreach (var item in _rewardList) {
                if (item.activityScore <= ModelUtil.generalTaskComponent.totalActivityScore) {
                    _curIndex += 1;
                }
            }
            if (null != sliderRect && null != sliderCur) {
                // Full bar width, using integer halves; with 3 steps and 3 markers, prefabWidth
                // 100, prefabSldWidth 20 and space 10 it is 300 - 50 + 10 + 30 = 290.
                float _width = _rewardList.Count * this.prefabWidth - this.prefabWidth / 2 + this.prefabSldWidth / 2 + space * _m_itemRewardWndList.Count;
                ALUGUICommon.setUIObjSize(this.sliderRect, new Vector2(_width, this.sliderRect.rect.height));
                float _baseWidth = 0;
                long _min = 0, _max = 0;
                float _bigger = 0;
                if (_curIndex != 0) {
                    // Filled width up to the last reached marker; continuing the example,
                    // _curIndex 2 gives 100 + 50 + 10 + 20 = 180. With min 200, max 300 and score
                    // 250 the partial fill is 15, so the scale is 195 / 290, about 0.67.
                    _baseWidth = (_curIndex - 1) * prefabWidth + prefabWidth / 2 + prefabSldWidth / 2 + space * _curIndex;// 前面挡板的宽度
                    _min = _rewardList[_curIndex - 1].generalTaskStepReward.activity_score;
                    if (_rewardList.Count > _curIndex) {
                        _max = _rewardList[_curIndex].generalTaskStepReward.activity_score;
                    } else {
                        _max = _rewardList[_rewardList.Count - 1].generalTaskStepReward.activity_score;
                    }
                    // Fill for the partial span from the last reached step toward the next one.
                    // For example, min 100, max 200 and score 150 fill half of one
                    // marker-plus-space span. If every step is reached, max is set to the last
                    // score, so min equals max and the partial fill is zero. Two steps with the
                    // same score also give a zero partial fill.
                    _bigger = _max == _min ? 0 : 1.0f * (ModelUtil.generalTaskComponent.totalActivityScore - _min) / (_max - _min) * (prefabSldWidth + space);
                } else {
                    // No step reached yet: min stays 0 and the fill runs from the bar start toward
                    // the first marker; a first step of 100 and a score of 40 give 0.4 * (50 + 10
                    // + 10) = 28, so the scale is 28 / 290.
                    _max = _rewardList[_curIndex].generalTaskStepReward.activity_score;
                    _bigger = 1.0f * (ModelUtil.generalTaskComponent.totalActivityScore - _min) / (_max - _min) * (prefabWidth / 2 + prefabSldWidth / 2 + space);
                }
                // The slider is scaled by the filled width divided by the full width.
                ALUGUICommon.setSliderScale(sliderCur, (_baseWidth + _bigger) / _width);
            }
        }

        /** 循环阶段 */
        private void _refreshLoopStage() {
            // Target is the loop score. The current value is the total, minus geiNextLoopExp, plus
            // the loop score: with loop score 500, geiNextLoopExp 2000 and total 1800 it shows
            // 300.
            ALUGUICommon.setLabelTxt(this.stage2_targetScore, ModelUtil.generalTaskComponent.getLoopScore());
            // 当前分数=(总活动分数-下级奖励)+已处理的循环积分
            ALUGUICommon.setLabelTxt(this.stage2_curScore, ModelUtil.generalTaskComponent.totalActivityScore - ModelUtil.generalTaskComponent.geiNextLoopExp() + ModelUtil.generalTaskComponent.getLoopScore());
            ALUGUICommon.setGameObjEnable(stage2_goCanLoopReward, ModelUtil.generalTaskComponent.canLoopReward());
            var _firstRef = ModelUtil.generalTaskComponent.getStartLoopRewardRef();
            if (_firstRef != null) {
                ALUGUICommon.setLabelTxt(stage2_txtTipDesc, WCGSingleton<TextTranslate>.instance.getLanguage("#1_activity_eat_food_loop_reward", _firstRef.activity_score, ModelUtil.generalTaskComponent.getLoopScore()));
            }
            var _loopRef = ModelUtil.generalTaskComponent.getLoopRewardRef();
            // The loop icon shows only the first item of the loop ref's reward list.
            if (this._m_wIconLoopWnd != null && _loopRef.reward_item_list != null && _loopRef.reward_item_list.Count != 0) {
                this._m_wIconLoopWnd.showWnd();
                this._m_wIconLoopWnd.setItemInfo(_loopRef.reward_item_list[0], null);
            }
            // Uses the same value as the current-score label divided by the loop score, so in the
            // example above the bar reads 300 / 500 = 0.6.
            ALUGUICommon.setSliderScale(this.stage2_sliderCur,1.0f * (ModelUtil.generalTaskComponent.totalActivityScore - ModelUtil.generalTaskComponent.geiNextLoopExp() + ModelUtil.generalTaskComponent.getLoopScore()) / ModelUtil.generalTaskComponent.getLoopScore());
        }

        /// <summary>
        /// Claimable tasks come first, because comparing b with a puts true before false.
        /// Unfinished tasks then come before finished ones, and ties are broken by ascending
        /// sort_v; a claimable task sorts ahead of an unclaimable one with a lower sort_v.
        /// </summary>
        private int _sortByList(GeneralTaskInfo _a, GeneralTaskInfo _b) {
            var _result = _b.canReward().CompareTo(_a.canReward());
            if (_result == 0) {
                _result = _a.isFinish().CompareTo(_b.isFinish());
                if (_result == 0) {
                    _result = _a.sort_v.CompareTo(_b.sort_v);
                }
            }
            return _result;
        }
        // 刷新任务列表
        private void _refreshItemList() {
            // Every item is returned and the list is rebuilt from a freshly sorted copy, so any
            // task change can also change the order.
            if (_m_itemWndList != null) {
                for (var i = 0; i < _m_itemWndList.Count; i++) {
                    _m_cacheItem.pushBackCacheItem(_m_itemWndList[i]);
                }
                _m_itemWndList.Clear();
            }

            var _taskList = new List<GeneralTaskInfo>();
            ModelUtil.generalTaskComponent.getGeneralTaskInfoList(_taskList);
            _taskList.Sort(_sortByList);
            for (var i = 0; i < _taskList.Count; i++) {
                var _itemWnd = _m_cacheItem.popItem();
                _m_itemWndList.Add(_itemWnd);
                // Each reused item is reparented with its position and scale reset, and
                // SetAsLastSibling makes the child order under parentItem follow the sorted order.
                _itemWnd.rectTransform.SetParent(parentItem);
                _itemWnd.rectTransform.localPosition = Vector3.zero;
                _itemWnd.rectTransform.localScale = Vector3.one;
                var _itemGameObj = _itemWnd.getGameObj();
                if (null != _itemGameObj && null != _itemGameObj.transform) {
                    _itemGameObj.transform.SetAsLastSibling();
                }
                _itemWnd.showWnd();
                _itemWnd.setInfo(_taskList[i]);
            }
        }

        /// <summary>
        /// Updates in place every item whose task id matches; nothing is re-sorted, and with an
        /// empty list it does nothing.
        /// </summary>
        private void _refreshItemSingle(GeneralTaskInfo _generalTaskInfo) {
            if (_generalTaskInfo == null) {
                return;
            }

            if (_m_itemWndList == null || _m_itemWndList.Count == 0) {
                return;
            }

            foreach (var iter in _m_itemWndList) {
                if (null != iter && iter.getTaskId() == _generalTaskInfo.taskId) {
                    iter.setInfo(_generalTaskInfo);
                }
            }
        }

        /// <summary>
        /// A marker is created for every entry except the last, so a list of zero or one entry
        /// gives an empty row.
        /// </summary>
        private void _refreshRewardItemList() {
           
            if (_m_itemRewardWndList != null) {
                for (var i = 0; i < _m_itemRewardWndList.Count; i++) {
                    _m_cacheRewardItem.pushBackCacheItem(_m_itemRewardWndList[i]);
                }
                _m_itemRewardWndList.Clear();
            }

            var _taskList = new List<GeneralTaskRewardInfo>();
            ModelUtil.generalTaskComponent.getGeneralTaskRewardList(_taskList);
            // 去掉最后一个最终奖励
            for (var i = 0; i < _taskList.Count - 1; i++) {
                var _itemWnd = _m_cacheRewardItem.popItem();
                _m_itemRewardWndList.Add(_itemWnd);
                _itemWnd.rectTransform.SetParent(parentStepReward);
                _itemWnd.rectTransform.localPosition = Vector3.zero;
                _itemWnd.rectTransform.localScale = Vector3.one;
                _itemWnd.showWnd();
                _itemWnd.setInfo(_taskList[i]);
            }
        }

        /// <summary>
        /// Updates in place every marker whose step id matches the changed reward.
        /// </summary>
        private void _refreshRewardItemSingle(GeneralTaskRewardInfo _generalTaskRewardInfo) {
            if (_generalTaskRewardInfo == null) {
                return;
            }

            if (_m_itemRewardWndList == null || _m_itemRewardWndList.Count == 0) {
                return;
            }

            foreach (var iter in _m_itemRewardWndList) {
                if (null != iter && iter.getStepId() == _generalTaskRewardInfo.taskStepId) {
                    iter.setInfo(_generalTaskRewardInfo);
                }
            }
        }

        // 分数修改
        private void _onScoreChg(params object[] _args) {
            // A score change can move the bar, switch stages and alter each marker's state, so
            // both the stage view and every marker are refreshed.
            _refresh();
            if (_m_itemRewardWndList != null) {
                foreach (var item in _m_itemRewardWndList) {
                    if (null != item) {
                        item.refresh();
                    }
                }
            }
        }

        // 任务信息修改
        private void _onTaskInfoChg(params object[] _args) {
            if (_args == null || _args.Length == 0) {
                return;
            }

            // The payload only has to be a GeneralTaskInfo; the whole list is then rebuilt so the
            // sort order reflects the new state.
            var _generalTaskInfo = _args[0] as GeneralTaskInfo;
            if (_generalTaskInfo == null) {
                return;
            }
            _refreshItemList();
        }

        // 阶段奖励信息修改
        private void _onTaskRewardInfoChg(params object[] _args) {
            if (_args == null || _args.Length == 0) {
                return;
            }

            var _generalTaskStepRewardInfo = _args[0] as GeneralTaskRewardInfo;
            if (_generalTaskStepRewardInfo == null) {
                return;
            }
            // The matching marker is updated first, then the stage view is redrawn, which may
            // switch between the normal and loop views.
            _refreshRewardItemSingle(_generalTaskStepRewardInfo);
            _refresh();
        }

        private void RetDraw(params object[] _args) {
            if (_args == null || _args.Length == 0) {
                return;
            }
            var _msg = _args[0] as GS2GC_206_003_RetTakeOneStep;
            if (_msg == null) {
                return;
            }
            var _loop = ModelUtil.generalTaskComponent.getLoopRewardRef();
            // When the loop stage is active and the claimed step is not the loop reward, the stage
            // animation is played from time 0 and the refresh waits for the clip's length. A
            // missing clip refreshes at once, and every other reply refreshes immediately.
            if (null != this.aniStage && ModelUtil.generalTaskComponent.isEnterLoopStage() && _loop != null && _msg.getStep() != _loop.id) {
                var clip = this.aniStage.GetClip(stageAniName);
                if (clip != null) {
                    var _ani = clip.length;
                    UnityExtensions.ForcePlay(this.aniStage, this.stageAniName, 0);
                    ALCommonActionMonoTask.addMonoTask(() => { this._refresh(); }, _ani);
                } else {
                    _refresh();
                }
                return;
            }
            _refresh();
        }

        /// <summary>
        /// Scrolls the reward row so the next marker of interest is in view.
        /// </summary>
        private void refreshStepPos() {
            // 如果为null那么判断为循环阶段
            if (null == this.stepScrolRect || null == this.parentStepReward || _m_itemRewardWndList == null) {
                return;
            }
            // The layout is rebuilt first so the markers added by _refreshRewardItemList have
            // positions before any offset is applied.
            LayoutRebuilder.ForceRebuildLayoutImmediate(this.parentStepReward);
            float _padding = 0.0f;
            var _horLayout = this.parentStepReward.GetComponent<HorizontalLayoutGroup>();
            if(_horLayout != null) {
                _padding = _horLayout.padding.left;
            }

            // With limitCount 4 and 10 markers, index 2 (3 < 4) pins the row to the left and index
            // 7 (11 >= 10) pins it to the right. Index 5, with padding 0, prefabSldWidth 20, space
            // 10 and prefabWidth 100, moves the row to x = -(20 + 5 + 2 * 110) = -245. The middle
            // case sets the row's localPosition directly instead of the normalized scroll
            // position.
            var _index = getNextRewardIndex();
            if (_index + 1 < limitCount) {
                if (stepScrolRect != null) {
                    this.stepScrolRect.horizontalNormalizedPosition = 0;
                }
            } else if (_index + limitCount >= _m_itemRewardWndList.Count) {
                if (stepScrolRect != null) {
                    this.stepScrolRect.horizontalNormalizedPosition = 1;
                }
               
            } else {
                float _width = _padding + this.prefabSldWidth + space / 2 + (_index - limitCount + 1) * (space + prefabWidth);
                if (null != this.parentStepReward && null != this.parentStepReward.transform) {
                    this.parentStepReward.transform.localPosition = new Vector3(-_width, parentStepReward.transform.localPosition.y, parentStepReward.transform.localPosition.z);
                }
            }
        }

        /// <summary>
        /// Works on a copy of the reward list sorted by GeneralTaskRewardInfo.sortByScore and skips
        /// hidden or empty entries. It returns the first reached, unclaimed step. Otherwise it
        /// returns the step after a reached one whose next threshold is not yet met, and 0 if
        /// neither is found. With steps 100, 200 and 300, the first two claimed and a total of 250,
        /// it returns 2.
        /// </summary>
        private int getNextRewardIndex() {
            var rewardInfoList = new List<GeneralTaskRewardInfo>();
            ModelUtil.generalTaskComponent.getGeneralTaskRewardList(rewardInfoList);
            rewardInfoList.Sort(GeneralTaskRewardInfo.sortByScore);
            for (var j = 0; j < rewardInfoList.Count; j++) {
                if (rewardInfoList[j] != null && rewardInfoList[j].generalTaskStepReward != null && !rewardInfoList[j].generalTaskStepReward.is_hiding) {
                    if (!rewardInfoList[j].hasReward &&
                    ModelUtil.generalTaskComponent.totalActivityScore >= rewardInfoList[j].generalTaskStepReward.activity_score) {
                        return j;
                    } else if (j + 1 < rewardInfoList.Count &&
                        ModelUtil.generalTaskComponent.totalActivityScore >= rewardInfoList[j].generalTaskStepReward.activity_score &&
                        ModelUtil.generalTaskComponent.totalActivityScore < rewardInfoList[j + 1].generalTaskStepReward.activity_score) {
                        return j + 1;
                    }
                }
            }
            return 0;
        }
    }
}

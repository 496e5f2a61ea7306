/*
 * Shows one general task row inside a larger window. setInfo stores a GeneralTaskInfo and redraws,
 * and showing the sub-window redraws again. A redraw fills the activity score, remaining attempts,
 * a progress count and slider, and the description. It then turns on exactly one of three object
 * groups: finished, claimable or normal. The reward button asks generalTaskComponent to take the
 * task. The goto button runs the task's go_to effect.
 */
using ALPackage;
using ALProto;
using FENTEDOR;
using FENTEDOR.CustomUI;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
#pragma warning disable 0108
#pragma warning disable 0114
#pragma warning restore 0108
namespace FENTEDOR.Hotfix
{
    /// <summary>
    /// 通用任务item
    /// </summary>
    public class GUIWndTaskItem : NPGGUISubWndCustom
    {
        /// <summary>
        /// ##activity_score##
        /// </summary>
        [Observer("txtScore")]
        public TextEx txtScore;

        [Observer("txtStep")]
        public TextEx txtStep;

        [Observer("txtDesc")]
        public TextEx txtDesc;

        [Observer("btnReward")]
        public GameObject btnReward;

        [Observer("btnGoto")]
        public GameObject btnGoto;

        [Observer("goItem")]
        public GameObject goItem;

        [Observer("sliderCur")]
        public Slider sliderCur;

        [Observer("txtCurCount")]
        public TextEx txtCurCount;

        [Observer("finishedShow")]
        public GameObject[] finishedShow;

        [Observer("finishingShow")]
        public GameObject[] finishingShow;

        [Observer("normalShow")]
        public GameObject[] normalShow;

        /// <summary>
        /// Null until setInfo receives a non-null task; the click handlers and the redraw do
        /// nothing while it is null.
        /// </summary>
        private GeneralTaskInfo _m_taskInfo;

        public GUIWndTaskItem(GUIMonoSkin _wnd) : base(_wnd)
        {
            // initWnd is called in the constructor, so the item is initialised as soon as it is
            // built from its skin.
            base.initWnd();
        }
        protected override void _onShowWnd()
        {
            _refresh();
        }
        protected override void _onHideWnd()
        {
        }
        protected override void _onReset()
        {
        }
        protected override void _onDiscard()
        {
        }
        protected override void _onWndInitDone()
        {
            base._onWndInitDone();
            this.txtScore = base.wnd.GetSingleProperty("txtScore") as TextEx;
            this.txtStep = base.wnd.GetSingleProperty("txtStep") as TextEx;
            this.txtDesc = base.wnd.GetSingleProperty("txtDesc") as TextEx;
            this.btnReward = base.wnd.GetSingleProperty("btnReward") as GameObject;
            this.btnGoto = base.wnd.GetSingleProperty("btnGoto") as GameObject;
            this.goItem = base.wnd.GetSingleProperty("goItem") as GameObject;
            this.sliderCur = base.wnd.GetSingleProperty("sliderCur") as Slider;
            this.txtCurCount = base.wnd.GetSingleProperty("txtCurCount") as TextEx;
            this.finishedShow = base.wnd.GetMultipleProperty("finishedShow", typeof(GameObject)) as GameObject[];
            this.finishingShow = base.wnd.GetMultipleProperty("finishingShow", typeof(GameObject)) as GameObject[];
            this.normalShow = base.wnd.GetMultipleProperty("normalShow", typeof(GameObject)) as GameObject[];
            // Click handlers are bound once, during init.
            MGUtil.combineBtnClick(btnReward, _onRewardBtnClick);
            MGUtil.combineBtnClick(btnGoto, _onGotoBtnClick);
        }

        private void _onRewardBtnClick(GameObject _go)
        {
            if (this._m_taskInfo == null)
            {
                return;
            }
            // Only sends the request with the task id; this item does not redraw here.
            ModelUtil.generalTaskComponent.ReqTakeOneTask(this._m_taskInfo.taskId);
        }

        private void _onGotoBtnClick(GameObject _go)
        {
            // Returns early if the task, its config row or its go_to effect is missing.
            if (this._m_taskInfo == null || this._m_taskInfo.generalTaskRefObj == null || this._m_taskInfo.generalTaskRefObj.go_to == null)
            {
                return;
            }
            PlayerEffectSerializeInfo.dealEffect(this._m_taskInfo.generalTaskRefObj.go_to, null);
        }

        public void setInfo(GeneralTaskInfo _taskInfo)
        {
            // A null argument keeps the previously set task and skips the redraw.
            if (_taskInfo == null)
            {
                return;
            }
            this._m_taskInfo = _taskInfo;
            this._refresh();
        }

        public long getTaskId()
        {
            if (this._m_taskInfo == null)
            {
                // Returns 0 when no task has been set.
                return 0L;
            }
            return _m_taskInfo.taskId;
        }

        private void _refresh()
        {
            if (this._m_taskInfo == null || this._m_taskInfo.generalTaskRefObj == null)
            {
                return;
            }
            ALUGUICommon.setLabelTxt(txtScore, this._m_taskInfo.generalTaskRefObj.activity_score);
            // A limit_num of -1 hides the step text. Any other value shows limit_num minus
            // takenCount; for example, a limit of 5 with 2 taken shows 3.
            if (-1 == _m_taskInfo.generalTaskRefObj.limit_num)
            {
                ALUGUICommon.setGameObjEnable(this.txtStep, false);
            }
            else
            {
                ALUGUICommon.setGameObjEnable(this.txtStep, true);
                ALUGUICommon.setLabelTxt(this.txtStep, TextTranslate.instance.getLanguage("#2_go_class_task_time_title", (this._m_taskInfo.generalTaskRefObj.limit_num - this._m_taskInfo.takenCount)));
            }
            // Progress is shown as current score over target, e.g. "3 / 10".
            ALUGUICommon.setLabelTxt(txtCurCount, string.Format("{0} / {1}", this._m_taskInfo.getExtScore(), this._m_taskInfo.generalTaskRefObj.target_num));
            ALUGUICommon.setLabelTxt(txtDesc, TextTranslate.instance.getLanguage(this._m_taskInfo.generalTaskRefObj.task_desc));
            // Multiplying by 1f makes this floating-point division, so 3 of 10 gives 0.3 rather
            // than integer 0. A target_num of 0 yields Infinity or NaN instead of throwing.
            ALUGUICommon.setSliderScale(sliderCur, this._m_taskInfo.getExtScore() * 1f / this._m_taskInfo.generalTaskRefObj.target_num);
            // Finished is tested before canReward, so a task for which both are true shows the
            // finished group.
            if (this._m_taskInfo.isFinish())
            {
                ALUGUICommon.setGameObjEnable(this.normalShow, false);
                ALUGUICommon.setGameObjEnable(this.finishedShow, true);
                ALUGUICommon.setGameObjEnable(this.finishingShow, false);
                return;
            }
            if (this._m_taskInfo.canReward())
            {
                ALUGUICommon.setGameObjEnable(this.normalShow, false);
                ALUGUICommon.setGameObjEnable(this.finishedShow, false);
                ALUGUICommon.setGameObjEnable(this.finishingShow, true);
                return;
            }
            ALUGUICommon.setGameObjEnable(this.normalShow, true);
            ALUGUICommon.setGameObjEnable(this.finishedShow, false);
            ALUGUICommon.setGameObjEnable(this.finishingShow, false);
        }
    }
}

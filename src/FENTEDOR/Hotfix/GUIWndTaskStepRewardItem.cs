/*
 * Shows one step reward on the activity-score track. It displays the first reward item's icon and
 * count and the score the step requires. It then turns on one of three groups: claimed when
 * hasReward is set, claimable when the component's total activity score has reached the step's
 * score, and normal otherwise. The reward button applies the same checks in the same order: a tip
 * if already claimed, a take request if the score is enough, otherwise a not-enough tip. setInfo
 * and showing the sub-window both redraw.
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
    /// 通用任务step奖励item
    /// </summary>
    public class GUIWndTaskStepRewardItem : NPGGUISubWndCustom
    {
        /// <summary>
        /// 奖励icon
        /// </summary>
        [Observer("imgIcon")]
        public Image imgIcon;

        /// <summary>
        /// 文本_分
        /// </summary>
        [Observer("txtScore")]
        public TextEx txtScore;

        [Observer("btnReward")]
        public GameObject btnReward;

        [Observer("goItem")]
        public GameObject goItem;

        /// <summary>
        /// 文本count
        /// </summary>
        [Observer("txtCount")]
        public TextEx txtCount;

        /// <summary>
        /// 已完成icon
        /// </summary>
        [Observer("finishedShow")]
        public GameObject[] finishedShow;

        /// <summary>
        /// 可领取icon
        /// </summary>
        [Observer("finishingShow")]
        public GameObject[] finishingShow;

        /// <summary>
        /// 未完成icon
        /// </summary>
        [Observer("normalShow")]
        public GameObject[] normalShow;

        /// <summary>
        /// 通过icon
        /// </summary>
        [Observer("passShow")]
        public GameObject[] passShow;

        /// <summary>
        /// Null until setInfo gets a non-null value; the button and refresh do nothing while it is
        /// null.
        /// </summary>
        private GeneralTaskRewardInfo _m_generalTaskRewardInfo;

        /// <summary>
        /// Exists only when the skin supplies imgIcon; every use checks it for null.
        /// </summary>
        private GuiWndSprite _m_wIconWnd;

        public GUIWndTaskStepRewardItem(GUIMonoSkin _wnd) : base(_wnd)
        {
            // Initialisation runs in the constructor, so fields and the click handler are bound
            // before setInfo.
            base.initWnd();
        }

        protected override void _onShowWnd()
        {
            this.refresh();
        }
        protected override void _onHideWnd()
        {
        }
        protected override void _onReset()
        {
            if (this._m_wIconWnd != null)
            {
                // Reset drops only the sprite texture and keeps the wrapper for the next refresh.
                this._m_wIconWnd.discardTexture();
            }
        }
        protected override void _onDiscard()
        {
            if (this._m_wIconWnd != null)
            {
                this._m_wIconWnd.discard();
            }
            this._m_wIconWnd = null;
        }
        protected override void _onWndInitDone()
        {
            base._onWndInitDone();
            this.imgIcon = base.wnd.GetSingleProperty("imgIcon") as Image;
            this.txtScore = base.wnd.GetSingleProperty("txtScore") as TextEx;
            this.btnReward = base.wnd.GetSingleProperty("btnReward") as GameObject;
            this.goItem = base.wnd.GetSingleProperty("goItem") as GameObject;
            this.txtCount = base.wnd.GetSingleProperty("txtCount") as TextEx;
            this.finishedShow = base.wnd.GetMultipleProperty("finishedShow", typeof(GameObject)) as GameObject[];
            this.finishingShow = base.wnd.GetMultipleProperty("finishingShow", typeof(GameObject)) as GameObject[];
            this.normalShow = base.wnd.GetMultipleProperty("normalShow", typeof(GameObject)) as GameObject[];
            this.passShow = base.wnd.GetMultipleProperty("passShow", typeof(GameObject)) as GameObject[];
            if (this.imgIcon != null)
            {
                this._m_wIconWnd = new GuiWndSprite(this.imgIcon);
            }
            MGUtil.combineBtnClick(btnReward, _onRewardBtnClick);
        }

        public long getStepId()
        {
            if (_m_generalTaskRewardInfo == null)
            {
                // Returns 0 when no reward info has been set.
                return 0;
            }
            return _m_generalTaskRewardInfo.taskStepId;
        }

        private void _onRewardBtnClick(GameObject _go)
        {
            if (_m_generalTaskRewardInfo == null)
            {
                return;
            }
            // The claimed check comes first, so a claimed step shows the tip even when the score
            // would still qualify.
            if (_m_generalTaskRewardInfo.hasReward)
            {
                GUIAddSceneCenterTip.instance.showTextTranslate("#1_vip_gift_already_receive");
                return;
            }
            else if (ModelUtil.generalTaskComponent.totalActivityScore >= _m_generalTaskRewardInfo.generalTaskStepReward.activity_score)
            {
                ModelUtil.generalTaskComponent.ReqTakeOneStep((int)_m_generalTaskRewardInfo.taskStepId);
                return;
            }
            GUIAddSceneCenterTip.instance.showTextTranslate("#1_arena_score_not_enough");
        }

        public void setInfo(GeneralTaskRewardInfo _generalTaskRewardInfo)
        {
            if (_generalTaskRewardInfo == null)
            {
                // A null argument keeps the previous reward info and skips the redraw.
                return;
            }
            this._m_generalTaskRewardInfo = _generalTaskRewardInfo;
            this.refresh();
        }

        public void refresh()
        {
            if (this._m_generalTaskRewardInfo == null || this._m_generalTaskRewardInfo.generalTaskStepReward == null)
            {
                return;
            }
            // Without a first item, the icon and count keep whatever they showed before.
            CommonCostItem _commonCostItem = this._m_generalTaskRewardInfo.getFirstItem();
            if (this._m_wIconWnd != null && _commonCostItem != null)
            {
                this._m_wIconWnd.showWnd();
                this._m_wIconWnd.setTexture(NPGCommon.getItemIcon(_commonCostItem.item));
            }
            if (_commonCostItem != null)
            {
                ALUGUICommon.setLabelTxt(txtCount, _commonCostItem.count);
            }
            ALUGUICommon.setLabelTxt(txtScore, this._m_generalTaskRewardInfo.generalTaskStepReward.activity_score);
            // All three groups are hidden before one is chosen, so only the matching group stays
            // visible.
            ALUGUICommon.setGameObjEnable(this.normalShow, false);
            ALUGUICommon.setGameObjEnable(this.finishedShow, false);
            ALUGUICommon.setGameObjEnable(this.finishingShow, false);
            // Uses the same order as the click handler: claimed, then enough score, then normal.
            if (this._m_generalTaskRewardInfo.hasReward)
            {
                ALUGUICommon.setGameObjEnable(this.finishedShow, true);
                return;
            }
            else if (ModelUtil.generalTaskComponent.totalActivityScore >= _m_generalTaskRewardInfo.generalTaskStepReward.activity_score)
            {
                ALUGUICommon.setGameObjEnable(this.finishingShow, true);
                return;
            }
            ALUGUICommon.setGameObjEnable(this.normalShow, true);
        }
    }
}

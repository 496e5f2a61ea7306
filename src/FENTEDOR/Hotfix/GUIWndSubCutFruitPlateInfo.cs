/*
 * Shows the fruit plate panel of the cut-fruit game in one of three states. The states are max
 * level, score reached for the next level, and normal. They depend on the plate's level and the
 * player's total score. The close button is hooked up only while the panel is shown.
 */
using ALPackage;
using FENTEDOR.CustomUI;
using UnityEngine;

namespace FENTEDOR.Hotfix
{
    //切水果玩法 画面上的水果盘界面
    public class GUIWndSubCutFruitPlateInfo : NPGGUISubWndCustom
    {
        public global::TextEx txtNowScore;
        public global::TextEx txtScoreLake;
        public GameObject btnClose;

        public GameObject[] maxLevelShowGo;
        public GameObject[] scoreAchieveShowGo;
        public GameObject[] normalShowGo;


        //-------------------------------------------
        public GUIWndSubCutFruitPlateInfo(GUIMonoSkin _wnd) : base(_wnd)
        {
            this.initWnd();
        }

        //显示界面逻辑
        protected override void _onShowWnd()
        {
            // The click is bound on show and unbound on hide, so re-showing the panel doesn't
            // stack handlers.
            btnClose.combineBtnClick(_closeBtnClick, false);
        }

        protected override void _onHideWnd()
        {
            btnClose.uncombineBtnClick(_closeBtnClick);
        }

        //重置
        protected override void _onReset()
        {
           
        }

        //释放
        protected override void _onDiscard()
        {
            
        }

        //初始化
        protected override void _onWndInitDone()
        {
            base._onWndInitDone();
            txtNowScore= this.wnd.GetSingleProperty("txtNowScore") as TextEx;
            txtScoreLake= this.wnd.GetSingleProperty("txtScoreLake") as TextEx;
            btnClose = this.wnd.GetSingleProperty("btnClose") as GameObject;

            // Each group is an array of game objects, switched on and off together.
            maxLevelShowGo = this.wnd.GetMultipleProperty("maxLevelShowGo", typeof(GameObject)) as GameObject[];
            scoreAchieveShowGo = this.wnd.GetMultipleProperty("scoreAchieveShowGo", typeof(GameObject)) as GameObject[];
            normalShowGo = this.wnd.GetMultipleProperty("normalShowGo", typeof(GameObject)) as GameObject[];
        }

        public void setData(FruitPlateInfo _iPlateInfo)
        {
            // With no plate info the panel just hides itself.
            if(_iPlateInfo==null)
            {
                _closeBtnClick(null);
                return;
            }
            
            // All three groups are turned off first, and at most one is turned back on below.
            ALUGUICommon.setGameObjEnable(maxLevelShowGo, false);
            ALUGUICommon.setGameObjEnable(scoreAchieveShowGo, false);
            ALUGUICommon.setGameObjEnable(normalShowGo, false);
            
            //如果是满级
            if(_iPlateInfo.isMaxLevel())
            {
                ALUGUICommon.setGameObjEnable(maxLevelShowGo, true);
                // At max level there is no next level, so both score texts are hidden.
                ALUGUICommon.setGameObjEnable(txtNowScore, false);
                ALUGUICommon.setGameObjEnable(txtScoreLake, false);
                return;
            }

            // The current score is the player's count of the normal item TotalScore.
            long nowCount = NPGCommon.getItemCount(CommonEnum.EItemType.EIT_Normal, (long)(CommonDefine.ECommonItemId.TotalScore), false);
            GeneralFruitsStageLevelRefObj levelStateInfo = _iPlateInfo.getNextLevelStateInfo();
            if(levelStateInfo !=null)
            {
                ALUGUICommon.setLabelTxt(txtNowScore,TextTranslate.instance.getLanguage("#1_festival_score_now",nowCount,levelStateInfo.score));
                // The text shows the score still needed, next level score minus current. For
                // example, 1200 - 1000 shows 200.
                ALUGUICommon.setLabelTxt(txtScoreLake,TextTranslate.instance.getLanguage("#1_festival_fruit_plate_levelup_condition_tips",levelStateInfo.score - nowCount));
            }

            // For example, a score of 1500 against a next level of 1200 shows the achieved group.
            // When there is no next level info, the normal group is shown.
            if(levelStateInfo != null && nowCount>= levelStateInfo.score)
            {
                ALUGUICommon.setGameObjEnable(scoreAchieveShowGo, true);
                return;
            }

            ALUGUICommon.setGameObjEnable(normalShowGo, true);
        }

        //关闭按钮
        private void _closeBtnClick(GameObject _go)
        {
            hideWnd();
        }
        


    }
}

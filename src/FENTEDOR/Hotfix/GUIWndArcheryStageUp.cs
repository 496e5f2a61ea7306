/*
 * Shows the archery stage-up popup for an original step and a current step. It fills before/after
 * labels with both step values and with each step's enemy skill score. It also sets the current
 * stage's translated name and the closed icon of that stage's box. Widget fields are bound by name
 * from the skin once init completes, and the box icon goes through a sprite wrapper that reset and
 * discard release. The go-next button closes the view through the UI queue's Esc rollback.
 */
using ALPackage;
using FENTEDOR;
using FENTEDOR.CustomUI;
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using WCG;

namespace FENTEDOR.Hotfix
{
    public class GUIWndArcheryStageUp : NPGGUIWndCustom
    {
        public TextEx txtStageName;
        public TextEx txtBeforeEnemyScore;
        public TextEx txtAfterEnemyScore;
        public TextEx txtBeforeSpoilsLevel;
        public TextEx txtAfterSpoilsLevel;
        public GameObject btnGoNextStage;
        public Image showBoxIcon;

        /// <summary>
        /// Steps from the show argument; the labels show these raw values, and the stage lookup
        /// uses only _m_curStep.
        /// </summary>
        private long _m_origStep;

        private long _m_curStep;

        /// <summary>
        /// Sprite wrapper over showBoxIcon, created only when the skin supplies that image; while
        /// it is null the box icon is skipped on show.
        /// </summary>
        private GuiWndSprite _m_wIconWnd;
        public GUIWndArcheryStageUp(string _monoAssetPath, string _monoObjName, EALUIWndLayer _layer = EALUIWndLayer.TOP_NORMAL) : base(_monoAssetPath, _monoObjName, _layer)
        {
        }

        protected override void _onShowWnd(object _customParam)
        {
            if (_customParam == null)
            {
                return;
            }

            // Expects a List<object> with at least two entries, the original step then the current
            // step, each a boxed long; unboxing a boxed int here throws InvalidCastException. A
            // null, non-list or shorter argument leaves every label as it was.
            List<object> args = _customParam as List<object>;
            if (args == null || args.Count < 2)
            {
                return;
            }

            _m_origStep = (long)args[0];
            _m_curStep = (long)args[1];

            ALUGUICommon.setLabelTxt(txtBeforeSpoilsLevel, _m_origStep);
            ALUGUICommon.setLabelTxt(txtAfterSpoilsLevel, _m_curStep);

            ALUGUICommon.setLabelTxt(txtBeforeEnemyScore, ModelUtil.archeryComponent.getStageEnemySkillScore(_m_origStep));
            ALUGUICommon.setLabelTxt(txtAfterEnemyScore, ModelUtil.archeryComponent.getStageEnemySkillScore(_m_curStep));
            // Stage data, name and box all come from the current step, not the original one.
            ArcheryStageRefObj archeryStageRefObj = HotfixRefdataCoreMgr.instance.archeryStageCore.getRef(_m_curStep);
            string name = "";
            if(archeryStageRefObj != null)
            {
                name = TextTranslate.instance.getLanguage(archeryStageRefObj.name);
                if(_m_wIconWnd != null)
                {
                    // The icon uses the box's close_icon; if the box id has no entry the icon is
                    // left as it was.
                    CommonBoxRefObj box = GRefdataCoreMgr.instance.commonBoxRefCore.getRef(archeryStageRefObj.box);
                   if(box != null)
                   {
                        _m_wIconWnd.setTexture(box.close_icon);
                        _m_wIconWnd.showWnd();
                   }
                }
            }
            else
            {
                // When the step has no stage entry an error is logged and the name stays empty,
                // but the stage-name label below is still formatted.
                Debug.LogError("找不到ArcheryStageRefObj,  _m_curStep:  " + _m_curStep);
            }
            
            
            // The translated stage name is passed to the tip text key as a format argument.
            ALUGUICommon.setLabelTxt(txtStageName, TextTranslate.instance.getLanguage("#1_archery_stageStep_tip", name));
        }

        protected override void _onHideWndMG()
        {
        }

        /// <summary>
        /// Reset only drops the icon texture; the wrapper itself is kept for the next show and
        /// released in _onDiscard.
        /// </summary>
        protected override void _onReset()
        {
            if(_m_wIconWnd != null)
            {
                _m_wIconWnd.discardTexture();
            }
        }

        protected override void _onDiscard()
        {
            if (_m_wIconWnd != null)
            {
                _m_wIconWnd.discard();
            }
        }

        /// <summary>
        /// Binds the public widget fields by their property names in the skin; a name missing from
        /// the skin leaves its field null.
        /// </summary>
        protected override void _onWndInitDoneMG()
        {
            base._onWndInitDoneMG();

            txtStageName = wnd.GetSingleProperty("txtStageName") as TextEx;
            txtBeforeEnemyScore = wnd.GetSingleProperty("txtBeforeEnemyScore") as TextEx;
            txtAfterEnemyScore = wnd.GetSingleProperty("txtAfterEnemyScore") as TextEx;
            txtBeforeSpoilsLevel = wnd.GetSingleProperty("txtBeforeSpoilsLevel") as TextEx;
            txtAfterSpoilsLevel = wnd.GetSingleProperty("txtAfterSpoilsLevel") as TextEx;
            btnGoNextStage = wnd.GetSingleProperty("btnGoNextStage") as GameObject;
            showBoxIcon = wnd.GetSingleProperty("showBoxIcon") as Image;

            if(null != showBoxIcon)
            {
                _m_wIconWnd = new GuiWndSprite(showBoxIcon);
            }

            MGUtil.combineBtnClick(btnGoNextStage, _onClickGoNextStageButton);
        }

        private void _refreshWnd()
        {

        }

        /// <summary>
        /// Does not advance the stage itself; it closes this view through the UI queue's Esc
        /// rollback.
        /// </summary>
        private void _onClickGoNextStageButton(GameObject _go)
        {
            NPGUIQueueMgr.instance.DoUIRollBackByEsc();
        }
    }
}

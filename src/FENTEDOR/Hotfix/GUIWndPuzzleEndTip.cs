/*
 * Popup text for the end of the puzzle activity. On show, it reads a box count from
 * puzzleComponent and from crystalPuzzleComponent and picks one of three localized messages by
 * which counts are positive.
 */
using ALPackage;
using UnityEngine;
using UnityEngine.UI;

namespace FENTEDOR.Hotfix
{
    public class GUIWndPuzzleEndTip_Factory : ICustomWndFactory
    {
        public NPGGUIWndCustom createWnd(string _assetPath, string _objName, EALUIWndLayer _layer)
        {
            return new GUIWndPuzzleEndTip(_assetPath, _objName, _layer);
        }
    }

    public class GUIWndPuzzleEndTip : NPGGUIWndCustom
    {
        #region 成员变量

        public TextEx txtDesc;

        #endregion

        public GUIWndPuzzleEndTip(string _monoAssetPath, string _monoObjName, EALUIWndLayer _layer = EALUIWndLayer.UI_LAYER_POPUP) : base(
            _monoAssetPath, _monoObjName, _layer)
        {
        }

        protected override void _onShowWnd(object _customParam)
        {
            // Only three cases set txtDesc: both counts positive, only payCount positive with
            // diamondCount zero, or only diamondCount positive with payCount zero. Any other case,
            // including both zero, leaves the label as it was.
            int payCount = ModelUtil.puzzleComponent.getBoxCount();
            int diamondCount = ModelUtil.crystalPuzzleComponent.getBoxCount();
            if (payCount > 0 && diamondCount > 0)
            {
                // The combined message takes diamondCount as its first argument and payCount as
                // its second.
                ALUGUICommon.setLabelTxt(txtDesc,TextTranslate.instance.getLanguage("#1_puzzle_activityWillFinish_tip", diamondCount, payCount));
                return;
            }
            if (payCount > 0 && diamondCount == 0)
            {
                ALUGUICommon.setLabelTxt(txtDesc,TextTranslate.instance.getLanguage("#1_puzzle_payActivityWillFinish_tip", payCount));
                return;
            }
            if (payCount == 0 && diamondCount > 0)
            {
                ALUGUICommon.setLabelTxt(txtDesc,TextTranslate.instance.getLanguage("#1_puzzle_diamondActivityWillFinish_tip", diamondCount));
                return;
            }
        }

        protected override void _onHideWndMG()
        {
        }

        protected override void _onReset()
        {
        }

        protected override void _onDiscard()
        {
        }

        protected override void _onWndInitDoneMG()
        {
            base._onWndInitDoneMG();
            txtDesc = wnd.GetSingleProperty("txtDesc") as TextEx;
        }
    }
}

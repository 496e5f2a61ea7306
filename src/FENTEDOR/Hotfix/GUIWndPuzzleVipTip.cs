/*
 * Builds a small tip window whose one text label shows a translated message containing the puzzle
 * VIP experience value. The factory creates the window from an asset path, object name and layer.
 * Init binds the label, and every show rewrites it from the current config value.
 */
using Common;
using UnityEngine;
using ALPackage;
using UnityEngine.UI;

namespace FENTEDOR.Hotfix
{
    public class GUIWndPuzzleVipTip_Factory : ICustomWndFactory
    {
        public NPGGUIWndCustom createWnd(string _assetPath, string _objName, EALUIWndLayer _layer)
        {
            return new GUIWndPuzzleVipTip(_assetPath, _objName, _layer);
        }
    }

    public class GUIWndPuzzleVipTip : NPGGUIWndCustom
    {
        public GUIWndPuzzleVipTip(string _monoAssetPath, string _monoObjName, EALUIWndLayer _layer = EALUIWndLayer.EWL_CommonUI) : base(_monoAssetPath, _monoObjName, _layer)
        {
        }

        /// <summary>
        /// The `#2_puzzle_achievement` text is formatted with `vip_exp` read from the puzzle config
        /// core, so it follows that value on every show.
        /// </summary>
        protected override void _onShowWnd(object _customParam)
        {
            ALUGUICommon.setLabelTxt(textDesc, WCGSingleton<TextTranslate>.instance.getLanguage("#2_puzzle_achievement", 
                HotfixRefdataCoreMgr.instance.puzzleOtherGeneralCore.vip_exp));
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

        
        public TextEx textDesc;
        /// <summary>
        /// `textDesc` is looked up by its property name here and written to in `_onShowWnd`;
        /// `setLabelTxt` is handed it as it is.
        /// </summary>
        protected override void _onWndInitDoneMG()
        {
            base._onWndInitDoneMG();
            textDesc = base.wnd.GetSingleProperty("textDesc") as TextEx;

        }
    }
}

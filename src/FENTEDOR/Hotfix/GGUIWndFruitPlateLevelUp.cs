/*
 * Provides a factory and a popup window that shows a translated congratulation text. The string
 * passed as the show parameter fills the level-up language key. A parameter that is not a string,
 * or is null or empty, leaves the label showing whatever it had before. The label itself is looked
 * up from the window's properties when init completes.
 */
using UnityEngine.UI;
using ALPackage;

namespace FENTEDOR.Hotfix
{
    /// <summary>
    /// Lets the UI system build this window from an asset path, object name and layer.
    /// </summary>
    public class GGUIWndFruitPlateLevelUp_Factory : ICustomWndFactory
    {
        public NPGGUIWndCustom createWnd(string _assetPath, string _objName, EALUIWndLayer _layer)
        {
            return new GGUIWndFruitPlateLevelUp(_assetPath, _objName, _layer);
        }

    }
    public class GGUIWndFruitPlateLevelUp : NPGGUIWndCustom
    {
        public TextEx txt_showInfo;

        public GGUIWndFruitPlateLevelUp(string _monoAssetPath, string _monoObjName,
            EALUIWndLayer _layer = EALUIWndLayer.FUNCTION)
            : base(_monoAssetPath, _monoObjName, _layer)
        {
        }

        /// <summary>
        /// Only a non-empty string parameter updates the text; any other parameter returns early.
        /// </summary>
        protected override void _onShowWnd(object _customParam)
        {
            if (_customParam == null || !(_customParam is string))
            {
                return;
            }
            string _content = _customParam as string;
            if (string.IsNullOrEmpty(_content))
            {
                return;
            }
            ALUGUICommon.setLabelTxt(this.txt_showInfo,WCGSingleton<TextTranslate>.instance.getLanguage("#1_festival_fruit_plate_levelup_congratulation_tips", _content));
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
            // Binds the label from the window's "txt_showInfo" property, which _onShowWnd writes
            // to.
            this.txt_showInfo = (this.wnd.GetSingleProperty("txt_showInfo")) as TextEx;
        }


    }
}

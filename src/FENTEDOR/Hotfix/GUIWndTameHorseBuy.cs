/*
 * Defines a window and its factory that only hook into the NPGGUIWndCustom lifecycle. Every
 * override is empty apart from calling the base init hook, so showing it displays the skin with no
 * data or handlers.
 */
using ALPackage;
using FENTEDOR.CustomUI;
using CommonEnum;
using UnityEngine;

namespace FENTEDOR.Hotfix
{
    /// <summary>
    /// Lets the window system build this window from asset path, object name and layer.
    /// </summary>
    public class GUIWndTameHorseBuy_Factory : ICustomWndFactory
    {
        public NPGGUIWndCustom createWnd(string _assetPath, string _objName, EALUIWndLayer _layer)
        {
            return new GUIWndTameHorseBuy(_assetPath, _objName, _layer);
        }
    }
    public class GUIWndTameHorseBuy : NPGGUIWndCustom
    {
        public GUIWndTameHorseBuy(string _monoAssetPath, string _monoObjName, EALUIWndLayer _layer = EALUIWndLayer.SAME) : base(_monoAssetPath, _monoObjName, _layer)
        {
        }
        protected override void _onShowWnd(object _customParam)
        {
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
        }
    }
}

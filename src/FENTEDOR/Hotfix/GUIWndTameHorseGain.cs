/*
 * Defines a window and its factory. On init it looks up the rewardParent RectTransform from the
 * skin, and every other lifecycle hook is empty, so this code places nothing under that parent.
 */
using ALPackage;
using CommonEnum;
using FENTEDOR.CustomUI;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

namespace FENTEDOR.Hotfix
{
    public class GUIWndTameHorseGain_Factory : ICustomWndFactory
    {
        public NPGGUIWndCustom createWnd(string _assetPath, string _objName, EALUIWndLayer _layer)
        {
            return new GUIWndTameHorseGain(_assetPath, _objName, _layer);
        }
    }
    public class GUIWndTameHorseGain : NPGGUIWndCustom
    {
        public RectTransform rewardParent;


        public GUIWndTameHorseGain(string _monoAssetPath, string _monoObjName, EALUIWndLayer _layer = EALUIWndLayer.SAME) : base(_monoAssetPath, _monoObjName, _layer)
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
            // Because of the as cast, rewardParent is null when the property is missing or is not
            // a RectTransform.
            this.rewardParent = this.wnd.GetSingleProperty("rewardParent") as RectTransform;
        }
    }
}

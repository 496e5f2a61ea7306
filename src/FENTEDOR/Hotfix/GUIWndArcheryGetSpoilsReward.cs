/*
 * Opens a window that lists the rewards carried by a draw-spoils reply, built through its factory.
 * On init it finds the container skin and wraps it in a GUIWndArcheryGetRewardItemContainer. Each
 * show passes the reply's reward list to that wrapper. Hide and reset reset the wrapper, while
 * discard discards it and drops the reference.
 */
using ALPackage;
using Hotfix.HotfixCommon;
using FENTEDOR.CustomUI;
using UnityEngine;
using UnityEngine.UI;
namespace FENTEDOR.Hotfix
{
    public class GUIWndArcheryGetSpoilsReward_Factory : ICustomWndFactory
    {
        public NPGGUIWndCustom createWnd(string _assetPath, string _objName, EALUIWndLayer _layer)
        {
            return new GUIWndArcheryGetSpoilsReward(_assetPath, _objName, _layer);
        }
    }
    public class GUIWndArcheryGetSpoilsReward : NPGGUIWndCustom
    {
        public GUIMonoSkin          monoRewardContainer;
        public UnityEngine.Object   goNoItemShow;
        
        
        private GUIWndArcheryGetRewardItemContainer  _m_wRewardContainerWnd;
        /// <summary>
        /// Last draw-spoils reply received; it is kept from one show to the next.
        /// </summary>
        private global::Hotfix.GS2GC.p209_ArcheryOp.GS2GC_209_006_RetDrawSpoilsReward _msg;

        public GUIWndArcheryGetSpoilsReward(string _monoAssetPath, string _monoObjName, EALUIWndLayer _layer = EALUIWndLayer.UI_LAYER_NORMAL) : base(_monoAssetPath, _monoObjName, _layer)
        {
        }
        
        protected override void _onShowWnd(object _customParam)
        {
            // A null parameter or one of any other type leaves _msg as it was, so the window
            // redraws the reply it received before, or shows nothing if none has arrived yet,
            // because setInfo(null) returns at once.
            if (_customParam != null && _customParam is global::Hotfix.GS2GC.p209_ArcheryOp.GS2GC_209_006_RetDrawSpoilsReward)
            {
                _msg = _customParam as global::Hotfix.GS2GC.p209_ArcheryOp.GS2GC_209_006_RetDrawSpoilsReward;
            }

            if (_m_wRewardContainerWnd != null)
            {
                _m_wRewardContainerWnd.showWnd();
                _m_wRewardContainerWnd.setInfo(_msg == null ? null : _msg.getRewardList());
            }
        }

        protected override void _onHideWndMG()
        {
            if (_m_wRewardContainerWnd != null)
            {
                _m_wRewardContainerWnd.resetWnd();
            }
        }

        protected override void _onReset()
        {
            if (_m_wRewardContainerWnd != null)
            {
                _m_wRewardContainerWnd.resetWnd();
            }
        }

        protected override void _onDiscard()
        {
            if (_m_wRewardContainerWnd != null)
            {
                _m_wRewardContainerWnd.discard();
            }

            _m_wRewardContainerWnd = null;
        }

        protected override void _onWndInitDoneMG()
        {
            base._onWndInitDoneMG();
            monoRewardContainer = wnd.GetSingleProperty("monoRewardContainer") as GUIMonoSkin;
            goNoItemShow = wnd.GetSingleProperty("goNoItemShow");
            // Without the container skin no wrapper is made, and every later step that uses it is
            // skipped by its null check.
            if (monoRewardContainer != null)
            {
                _m_wRewardContainerWnd = new GUIWndArcheryGetRewardItemContainer(monoRewardContainer);
            }
        }
    }
}

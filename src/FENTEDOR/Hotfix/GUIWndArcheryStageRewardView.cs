/*
 * Shows the archery stage rewards by copying the stage reference list on every show and passing it
 * to a reward container sub-window. Hide and reset clear the container so the next show rebuilds
 * its rows from scratch. Two factories build this view and a GUIWndArcheryStageUp for the
 * ICustomWndFactory path.
 */
using ALPackage;
using JetBrains.Annotations;
using FENTEDOR.CustomUI;
using System.Collections.Generic;
using UnityEngine;


namespace FENTEDOR.Hotfix
{
    /// <summary>
    /// The factory passes the asset path, object name and layer straight to the constructor.
    /// </summary>
    public class GUIWndArcheryStageRewardView_Factory : ICustomWndFactory
    {
        public NPGGUIWndCustom createWnd(string _assetPath, string _objName, ALPackage.EALUIWndLayer _layer)
        {
            return new GUIWndArcheryStageRewardView(_assetPath, _objName, _layer);
        }
    }

    public class GUIWndArcheryStageRewardView : NPGGUIWndCustom
    {
        public GUIMonoSkin monoRewardContainer;
        public GameObject goNoItemShow;

        private GUIWndArcheryStageRewardContainer _m_wStageRewardContainer;

        private List<ArcheryStageRefObj>  _m_listStageRefObj;

        public GUIWndArcheryStageRewardView(string _monoAssetPath, string _monoObjName, EALUIWndLayer _layer = EALUIWndLayer.BASIC_DIALOG) : base(_monoAssetPath, _monoObjName, _layer) 
        {
        }

        /// <summary>
        /// The show parameter is ignored. The list is created at init, so this method requires init
        /// to have completed first.
        /// </summary>
        protected override void _onShowWnd(object _customParam)
        {
            // Clearing before AddRange makes the copy match the current reference list exactly,
            // instead of growing on each show.
            _m_listStageRefObj.Clear();
            _m_listStageRefObj.AddRange(HotfixRefdataCoreMgr.instance.archeryStageCore.refList);

            if (_m_wStageRewardContainer != null)
            {
                _m_wStageRewardContainer.showWnd();
                _m_wStageRewardContainer.setInfo(_m_listStageRefObj);
            }
        }

        protected override void _onHideWndMG() 
        {
            // The container appends rows in setInfo, so resetting it here keeps the next show from
            // duplicating rows.
            if (_m_wStageRewardContainer != null) 
            {
                _m_wStageRewardContainer.resetWnd();
            }
        }

        protected override void _onReset()
        {
            if (_m_wStageRewardContainer != null) 
            {
                _m_wStageRewardContainer.resetWnd();
            }
        }

        protected override void _onDiscard() 
        {
            if (_m_wStageRewardContainer != null) 
            {
                _m_wStageRewardContainer.discard();
            }
            _m_wStageRewardContainer = null;
        }

        protected override void _onWndInitDoneMG()
        {
            base._onWndInitDoneMG();

            monoRewardContainer = this.wnd.GetSingleProperty("monoRewardContainer") as GUIMonoSkin;
            goNoItemShow = this.wnd.GetSingleProperty("goNoItemShow")  as GameObject;

            // Without the named property, no container exists, and show, hide, reset and discard
            // skip it.
            if (monoRewardContainer != null)
            {
                _m_wStageRewardContainer = new GUIWndArcheryStageRewardContainer(monoRewardContainer);
            }

            _m_listStageRefObj = new List<ArcheryStageRefObj>();
        }

    }

    /// <summary>
    /// Creates a GUIWndArcheryStageUp from the given asset path, object name and layer.
    /// </summary>
    public class GUIWndArcheryStageUp_Factory : ICustomWndFactory
    {
        public NPGGUIWndCustom createWnd(string _assetPath, string _objName, ALPackage.EALUIWndLayer _layer)
        {
            return new GUIWndArcheryStageUp(_assetPath, _objName, _layer);
        }
    }
}

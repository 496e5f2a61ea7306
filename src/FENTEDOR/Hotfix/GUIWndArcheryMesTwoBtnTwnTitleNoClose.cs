/*
 * Provides a two-button message dialog with no close button, plus a factory that builds it through
 * ICustomWndFactory. On show, it merges up to six positional entries of a List<object> parameter
 * into stored texts and callbacks, then writes the texts to the labels. After init, it fetches its
 * widgets by name and wires only the left and right buttons. Each of those requests a UI queue
 * rollback, then runs its stored callback if one is set.
 */
using ALPackage;
using System;
using System.Collections.Generic;
using UnityEngine;


namespace FENTEDOR.Hotfix
{
    public class GUIWndArcheryMesTwoBtnTwnTitleNoClose_Factory : ICustomWndFactory
    {
        /// <summary>
        /// The caller supplies the layer, so the constructor's default layer does not apply on this
        /// path.
        /// </summary>
        public NPGGUIWndCustom createWnd(string _assetPath, string _objName, ALPackage.EALUIWndLayer _layer)
        {
            return new GUIWndArcheryMesTwoBtnTwnTitleNoClose(_assetPath, _objName, _layer);
        }
    }

    public class GUIWndArcheryMesTwoBtnTwnTitleNoClose : NPGGUIWndCustom
    {
        public TextEx txtMainContent;
        public TextEx txtExtraContent;

        public TextEx txtLeftBtn;
        public TextEx txtRightBtn;

        public GameObject btnLeft;
        public GameObject btnRight;

        private string _m_mainContent;
        private string _m_extraContent;
        private string _m_leftBtnText;
        private string _m_rightBtnText;

        private Action _m_aOnClickLeftBtn;
        private Action _m_aOnClickRightBtn;

        public GUIWndArcheryMesTwoBtnTwnTitleNoClose(string _monoAssetPath, string _monoObjName, EALUIWndLayer _layer = EALUIWndLayer.BASIC_DIALOG) : base(_monoAssetPath, _monoObjName, _layer)
        {
        }

        /// <summary>
        /// Entries by index: 0 main text, 1 extra text, 2 left label, 3 right label, 4 left Action,
        /// 5 right Action. A field is overwritten only when the list reaches that index. For
        /// example, a four-entry list replaces all texts but keeps both callbacks from an earlier
        /// show. A null or non-list parameter returns before any label is refreshed.
        /// </summary>
        protected override void _onShowWnd(object _customParam)
        {
            if (_customParam == null)
            {
                return;
            }

            var tParam = _customParam as List<object>;
            if (tParam == null)
            {
                return;
            }

            int tParamCount = tParam.Count;
            if (tParamCount > 0)
            {
                // The entries are cast directly, so a value of the wrong type throws
                // InvalidCastException; null entries pass through.
                _m_mainContent = (string)tParam[0];
            }

            if (tParamCount > 1)
            {
                _m_extraContent = (string)tParam[1];
            }

            if (tParamCount > 2)
            {
                _m_leftBtnText = (string)tParam[2];
            }

            if (tParamCount > 3)
            {
                _m_rightBtnText = (string)tParam[3];
            }

            if (tParamCount > 4)
            {
                _m_aOnClickLeftBtn = (Action)tParam[4];
            }

            if (tParamCount > 5)
            {
                _m_aOnClickRightBtn = (Action)tParam[5];
            }

            // The labels take the stored fields, so values retained from an earlier show appear
            // again.
            ALUGUICommon.setLabelTxt(txtMainContent, _m_mainContent);
            ALUGUICommon.setLabelTxt(txtExtraContent, _m_extraContent);
            ALUGUICommon.setLabelTxt(txtLeftBtn, _m_leftBtnText);
            ALUGUICommon.setLabelTxt(txtRightBtn, _m_rightBtnText);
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

            // The "as" casts give null for a missing or mistyped property, and later calls receive
            // that null.
            txtMainContent = wnd.GetSingleProperty("txtMainContent") as TextEx;
            txtExtraContent = wnd.GetSingleProperty("txtExtraContent") as TextEx;

            txtLeftBtn = wnd.GetSingleProperty("txtLeftBtn") as TextEx;
            txtRightBtn = wnd.GetSingleProperty("txtRightBtn") as TextEx;

            btnLeft = wnd.GetSingleProperty("btnLeft") as GameObject;
            btnRight = wnd.GetSingleProperty("btnRight") as GameObject;

            // Without a close button, the left and right buttons are the only click paths this
            // dialog wires.
            MGUtil.combineBtnClick(btnLeft, _onClickLeftButton);
            MGUtil.combineBtnClick(btnRight, _onClickRightButton);
        }

        private void _onClickLeftButton(GameObject _go)
        {
            // The rollback is requested before the optional callback runs.
            NPGUIQueueMgr.instance.DoUIRollBackByEsc();

            if (_m_aOnClickLeftBtn != null)
            {
                _m_aOnClickLeftBtn.Invoke();
            }
        }

        private void _onClickRightButton(GameObject _go)
        {
            NPGUIQueueMgr.instance.DoUIRollBackByEsc();

            if (_m_aOnClickRightBtn != null)
            {
                _m_aOnClickRightBtn.Invoke();
            }
        }
    }
}

/*
 * Shows a two-button message dialog with a main text, an extra text and a close button. On show,
 * it merges up to six positional entries of a List<object> parameter into its stored texts and
 * callbacks, then writes the texts to the labels. After init, it looks up its widgets by name and
 * wires all three clicks. Every click first requests a UI queue rollback; the left and right
 * buttons then run their stored callback if one was given.
 */
using ALPackage;
using System;
using System.Collections.Generic;
using UnityEngine;


namespace FENTEDOR.Hotfix
{
    public class GUIWndArcheryMesTwoBtnTwnTitle : NPGGUIWndCustom
    {
        public GameObject btnClose;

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

        public GUIWndArcheryMesTwoBtnTwnTitle(string _monoAssetPath, string _monoObjName, EALUIWndLayer _layer = EALUIWndLayer.BASIC_DIALOG) : base(_monoAssetPath, _monoObjName, _layer) 
        {
        }

        /// <summary>
        /// Expected layout by index: 0 main text, 1 extra text, 2 left label, 3 right label, 4 left
        /// Action, 5 right Action. Each entry is read only if the list is long enough, so a shorter
        /// list keeps earlier values. For example, a two-entry list updates both texts but keeps
        /// the button labels and callbacks from the previous show. A null or non-list parameter
        /// returns before the labels are refreshed, so they stay as they were.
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
                // This is a direct cast, so an entry of another type throws InvalidCastException,
                // while a null entry is accepted and stored.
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

            // The labels are written from the fields rather than from the list, so they show the
            // merged result of this and earlier shows.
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

            // Each lookup uses "as", so a missing or differently typed property leaves its field
            // null.
            btnClose = wnd.GetSingleProperty("btnClose") as GameObject;

            txtMainContent = wnd.GetSingleProperty("txtMainContent") as TextEx;
            txtExtraContent = wnd.GetSingleProperty("txtExtraContent") as TextEx;

            txtLeftBtn = wnd.GetSingleProperty("txtLeftBtn") as TextEx;
            txtRightBtn = wnd.GetSingleProperty("txtRightBtn") as TextEx;

            btnLeft = wnd.GetSingleProperty("btnLeft") as GameObject;
            btnRight = wnd.GetSingleProperty("btnRight") as GameObject;

            MGUtil.combineBtnClick(btnClose, _onClickCloseButton);
            MGUtil.combineBtnClick(btnLeft, _onClickLeftButton);
            MGUtil.combineBtnClick(btnRight, _onClickRightButton);
        }

        private void _onClickCloseButton(GameObject _go)
        {
            NPGUIQueueMgr.instance.DoUIRollBackByEsc();
        }

        /// <summary>
        /// The rollback is requested before the callback runs; with no callback stored, the
        /// rollback is the only effect.
        /// </summary>
        private void _onClickLeftButton(GameObject _go)
        {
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

/*
 * Factory plus an unlock popup that shows a translated title inside a templated heading and runs a
 * caller-supplied callback once when the popup goes away. The custom parameter is a list holding
 * the untranslated title key and an Action; showing stores both and then fills the label. Hiding,
 * discarding and the back button each invoke the callback and then clear it, so whichever happens
 * first fires it and the others find it null.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using WCGCommon;
using UnityEngine.UI;
using ALPackage;

namespace FENTEDOR.Hotfix
{
    #region CustomFactory

    public class GUIWndIntimacyUnlockTitle_Factory : ICustomWndFactory
    {
        public NPGGUIWndCustom createWnd(string _assetPath, string _objName, EALUIWndLayer _layer)
        {
            return new GUIWndIntimacyUnlockTitle(_assetPath, _objName, _layer);
        }
    }

    #endregion

    /// <summary>
    /// 亲密度活动解锁称号界面
    /// </summary>
    public class GUIWndIntimacyUnlockTitle : NPGGUIWndCustom
    {
        #region Public成员

        public TextEx texTitle;

        #endregion

        #region Private成员

        /// <summary>
        /// 响应
        /// </summary>
        private System.Action _m_aAction;

        /// <summary>
        /// 标题
        /// </summary>
        private string _m_sTitle;

        #endregion

        #region 构造&初始化&重置&释放
        public GUIWndIntimacyUnlockTitle(string _monoAssetPath, string _monoObjName, EALUIWndLayer _layer = EALUIWndLayer.EMIDDLE)
            : base(_monoAssetPath, _monoObjName, _layer)
        { }

        protected override void _onShowWnd(object _customParam)
        {
            // Parameters are stored before the refresh because the label is built from _m_sTitle.
            _setParam(_customParam);
            _refreshWnd();
        }

        protected override void _onHideWndMG()
        {
            if (_m_aAction != null)
            {
                _m_aAction();
            }
            _m_aAction = null;
        }

        protected override void _onReset()
        { }

        protected override void _onDiscard()
        {
            if (_m_aAction != null)
            {
                _m_aAction();
            }
            _m_aAction = null;
        }

        protected override void _onWndInitDoneMG()
        {
            base._onWndInitDoneMG();

            texTitle = wnd.GetSingleProperty("texTitle") as TextEx;
        }

        protected override void _afterClickBackBtn()
        {
            if (_m_aAction != null)
            {
                _m_aAction();
            }

            _m_aAction = null;
        }

        #endregion

        #region 数据

        /// <summary>
        /// 设置参数
        /// </summary>
        /// <param name="_customParam">参数</param>
        private void _setParam(object _customParam)
        {
            if (_customParam == null)
            {
                return;
            }
            List<object> param = _customParam as List<object>;
            // A missing parameter, or a list with fewer than two entries, leaves the previous
            // title and callback in place; a one-item list, for example, shows the last title
            // again.
            if (param == null || param.Count < 2)
            {
                return;
            }
            // Entries are cast directly, so the first must be a string and the second an Action.
            _m_sTitle = (string)param[0];
            _m_aAction = (Action)param[1];
        }

        #endregion

        #region UI刷新

        /// <summary>
        /// 刷新界面
        /// </summary>
        private void _refreshWnd()
        {
            if (wnd == null)
            {
                return;
            }
            // _m_sTitle is translated first and then inserted into the unlock heading template.
            ALUGUICommon.setLabelTxt(texTitle, WCGSingleton<TextTranslate>.instance.getLanguage("#1_intimacy_activity_make_bracelet_title", WCGSingleton<TextTranslate>.instance.getLanguage(_m_sTitle)));
        }
        #endregion
    }
}

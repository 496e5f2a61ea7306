/*
 * Factory plus a small popup that shows the title and title description of the intimacy
 * component's last score grade. Labels are fetched once at init. Every show reads the grade again
 * and translates its title and title_desc keys, so the popup reflects whichever grade is current
 * when it opens. The custom show parameter is ignored.
 */
using UnityEngine;
using WCGCommon;
using UnityEngine.UI;
using ALPackage;

namespace FENTEDOR.Hotfix
{
    #region CustomFactory

    public class GUIWndIntimacyTitleDetail_Factory : ICustomWndFactory
    {
        public NPGGUIWndCustom createWnd(string _assetPath, string _objName, EALUIWndLayer _layer)
        {
            // Passes the requested layer through, which overrides the constructor's EMIDDLE
            // default.
            return new GUIWndIntimacyTitleDetail(_assetPath, _objName, _layer);
        }
    }

    #endregion

    /// <summary>
    /// 亲密度活动称号奖励详情界面
    /// </summary>
    public class GUIWndIntimacyTitleDetail : NPGGUIWndCustom
    {
        #region Public成员

        public TextEx texTitle;

        public TextEx texDesc;

        #endregion

        #region Private成员

        /// <summary>
        /// 标题
        /// </summary>
        private string _m_sTitle;

        /// <summary>
        /// 描述
        /// </summary>
        private string _m_sDesc;

        #endregion

        #region 构造&初始化&重置&释放
        public GUIWndIntimacyTitleDetail(string _monoAssetPath, string _monoObjName, EALUIWndLayer _layer = EALUIWndLayer.EMIDDLE)
            : base(_monoAssetPath, _monoObjName, _layer)
        { }

        protected override void _onShowWnd(object _customParam)
        {
            _refreshWnd();
        }

        protected override void _onHideWndMG()
        { }

        protected override void _onReset()
        { }

        protected override void _onDiscard()
        { }

        protected override void _onWndInitDoneMG()
        {
            base._onWndInitDoneMG();

            texTitle = wnd.GetSingleProperty("texTitle") as TextEx;
            texDesc = wnd.GetSingleProperty("texDesc") as TextEx;
        }

        #endregion

        #region UI刷新

        /// <summary>
        /// 刷新界面
        /// </summary>
        private void _refreshWnd()
        {
            // Returns before touching the labels when the window object is not available.
            if (wnd == null)
            {
                return;
            }

            // With no last grade, both labels are set to empty text instead of keeping what they
            // showed before.
            JewelScoreGradeRefObj temp = ModelUtil.intimacyComponent.lastGradeRef;
            ALUGUICommon.setLabelTxt(texTitle, temp == null ? "" : WCGSingleton<TextTranslate>.instance.getLanguage(temp.title));
            ALUGUICommon.setLabelTxt(texDesc, temp == null ? "" : WCGSingleton<TextTranslate>.instance.getLanguage(temp.title_desc));
        }

        #endregion
    }
}

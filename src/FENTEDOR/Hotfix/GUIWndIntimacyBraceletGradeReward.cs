/*
 * Shows a grade result: a translated score, extra score text, a reminder, an icon texture and
 * exactly one of five grade badges (B, A, S, SS, SSS). All values come from a six-element object
 * list passed when the window is shown. The list also carries an Action. Hiding, the back button
 * or discarding runs it, and each of these clears it after running, so the first of them fires it
 * once per list. The icon texture wrapper is built at init, drops its texture on reset and is
 * discarded on discard.
 */
namespace FENTEDOR.Hotfix
{
    using ALPackage;
    using FENTEDOR;
    using System;
    using System.Collections.Generic;
    using UnityEngine;
    using UnityEngine.EventSystems;
    using UnityEngine.UI;

    /// <summary>
    /// 亲密手环奖励界面
    /// </summary>
    public class GUIWndIntimacyBraceletGradeReward : NPGGUIWndCustom
    {
        public TextEx texScore;
        public TextEx texExtScore;
        public TextEx texRemind;
        public RawImage imgIcon;
        public GameObject BGo;
        public GameObject AGo;
        public GameObject SGo;
        public GameObject SSGo;
        public GameObject SSSGo;
        /// <summary>
        /// Wraps imgIcon; null before init and after discard, so the hooks check it before use.
        /// </summary>
        private GGuiWndTexture _m_wIconWnd;
        private GTextureIndex _m_sTexIndex;
        private long _m_lScore;
        private string _m_sExtScore;
        private string _m_sGrade;
        private string _m_sRemind;
        /// <summary>
        /// Callback taken from index 5 of the show parameter; null once it has run.
        /// </summary>
        private Action _m_aAction;

		public GUIWndIntimacyBraceletGradeReward(string _monoAssetPath, string _monoObjName, EALUIWndLayer _layer = EALUIWndLayer.NormalLayer) : base(_monoAssetPath, _monoObjName, _layer)
        {
        }

        /// <summary>
        /// 界面显示
        /// </summary>
        protected override void _onShowWnd(object _customParam)
        {
            // Everything displayed depends on the parameter list; with a null or short list the
            // previous values stay on screen.
            this._setParam(_customParam);
        }
        /// <summary>
        /// 界面隐藏
        /// </summary>
        protected override void _onHideWndMG()
        {
            if (this._m_aAction != null)
            {
                // Running and then clearing the callback keeps a back click followed by a hide
                // from calling it twice.
                this._m_aAction();
            }
            this._m_aAction = null;
        }
        /// <summary>
        /// 界面刷新
        /// </summary>
        protected override void _onReset()
        {
            if (this._m_wIconWnd != null)
            {
                // Only the texture is dropped; the wrapper itself is kept so a later show can set
                // a new texture on it.
                this._m_wIconWnd.discardTexture();
            }
        }
        /// <summary>
        /// 界面销毁
        /// </summary>
        protected override void _onDiscard()
        {
            if (this._m_wIconWnd != null)
            {
                this._m_wIconWnd.discard();
            }
            this._m_wIconWnd = null;
            if (this._m_aAction != null)
            {
                this._m_aAction();
            }
            this._m_aAction = null;
        }
        protected override void _onWndInitDoneMG()
        {
            base._onWndInitDoneMG();
            this.texScore = base.wnd.GetSingleProperty("texScore") as TextEx;
            this.texExtScore = base.wnd.GetSingleProperty("texExtScore") as TextEx;
            this.texRemind = base.wnd.GetSingleProperty("texRemind") as TextEx;
            this.imgIcon = base.wnd.GetSingleProperty("imgIcon") as RawImage;
            this.BGo = base.wnd.GetSingleProperty("BGo") as GameObject;
            this.AGo = base.wnd.GetSingleProperty("AGo") as GameObject;
            this.SGo = base.wnd.GetSingleProperty("SGo") as GameObject;
            this.SSGo = base.wnd.GetSingleProperty("SSGo") as GameObject;
            this.SSSGo = base.wnd.GetSingleProperty("SSSGo") as GameObject;
            // Built after imgIcon is assigned, so the wrapper holds the bound RawImage.
            this._m_wIconWnd = new GGuiWndTexture(this.imgIcon);
        }
        protected override void _afterClickBackBtn()
        {
            if (this._m_aAction != null)
            {
                this._m_aAction();
            }
            this._m_aAction = null;
        }
        private void _setParam(object _customParam)
        {
            if (_customParam == null)
            {
                return;
            }
            List<object> _pList = _customParam as List<object>;
            // Fewer than six entries returns without touching state or refreshing.
            if (_pList == null || _pList.Count < 6)
            {
                return;
            }
            // Expected order: texture index, score, extra score, grade, reminder, callback. Index
            // 1 must be a boxed long; a boxed int fails to unbox to long and throws
            // InvalidCastException. Example: [tex, 1200L, "+50", "SS", "tip", cb] shows score 1200
            // and the SS badge.
            this._m_sTexIndex = (GTextureIndex)_pList[0];
            this._m_lScore = (long)_pList[1];
            this._m_sExtScore = (string)_pList[2];
            this._m_sGrade = (string)_pList[3];
            this._m_sRemind = (string)_pList[4];
            this._m_aAction = (Action)_pList[5];
            this._refreshWnd();
        }
        private void _refreshWnd()
        {
            // The score is formatted through the #1_score translation key rather than shown raw.
            ALUGUICommon.setLabelTxt(texScore, TextTranslate.instance.getLanguage("#1_score", _m_lScore));
            ALUGUICommon.setLabelTxt(texExtScore, this._m_sExtScore);
            ALUGUICommon.setLabelTxt(texRemind, this._m_sRemind);
            // Without a texture index the icon keeps whatever state it already had.
            if (this._m_wIconWnd != null && this._m_sTexIndex != null)
            {
                this._m_wIconWnd.showWnd();
                this._m_wIconWnd.setTexture(this._m_sTexIndex);
            }
            // All badges are hidden first so a grade from an earlier show doesn't remain visible.
            // A grade outside B/A/S/SS/SSS, or null, matches no case and leaves all five hidden.
            ALUGUICommon.setGameObjEnable(BGo, false);
            ALUGUICommon.setGameObjEnable(AGo, false);
            ALUGUICommon.setGameObjEnable(SGo, false);
            ALUGUICommon.setGameObjEnable(SSGo, false);
            ALUGUICommon.setGameObjEnable(SSSGo, false);
            switch (this._m_sGrade)
            {
                case "B":
                    ALUGUICommon.setGameObjEnable(BGo, true);
                    break;
                case "A":
                    ALUGUICommon.setGameObjEnable(AGo, true);
                    break;
                case "S":
                    ALUGUICommon.setGameObjEnable(SGo, true);
                    break;
                case "SS":
                    ALUGUICommon.setGameObjEnable(SSGo, true);
                    break;
                case "SSS":
                    ALUGUICommon.setGameObjEnable(SSSGo, true);
                    break;
            }
        }
    }

        /// <summary>
        /// Builds the grade reward window with the given path, name and layer.
        /// </summary>
        public class GUIWndIntimacyBraceletGradeReward_Factory : ICustomWndFactory
    {
        public NPGGUIWndCustom createWnd(string _assetPath, string _objName, EALUIWndLayer _layer)
        {
            return new GUIWndIntimacyBraceletGradeReward(_assetPath, _objName, _layer);
        }
    }
}

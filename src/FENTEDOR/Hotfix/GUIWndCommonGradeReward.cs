/*
 * A popup that shows a score, an extra score text, a reminder, an icon sprite and one of five
 * grade badges, and runs a callback supplied by the caller when it is hidden. Labels, badge
 * objects and the icon image are bound once, when initialisation completes. Each show passes its
 * parameter list to _setParam, which stores the values and redraws. Resetting releases the icon
 * texture, and discarding disposes the icon window.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using ALPackage;

namespace FENTEDOR.Hotfix
{
    public class GUIWndCommonGradeReward : NPGGUIWndCustom
    {
        public TextEx texScore;
        public TextEx texExtScore;
        public TextEx texRemind;
        public Image imgIcon;

        public GameObject BGo;
        public GameObject AGo;
        public GameObject SGo;
        public GameObject SSGo;
        public GameObject SSSGo;

        private GuiWndSprite _m_wIconWnd;
        private GSpriteIndex _m_sSptIndex;
        private Int64 _m_lScore;
        private String _m_sExtScore;
        private String _m_sGrade;
        private String _m_sRemind;
        /// <summary>
        /// Kept across shows until a later valid parameter list replaces it, so it runs on every
        /// hide until then.
        /// </summary>
        private Action _m_aAction;

        public GUIWndCommonGradeReward(string _monoAssetPath, string _monoObjName, EALUIWndLayer _layer = EALUIWndLayer.EUWL_5) : base(_monoAssetPath, _monoObjName, _layer)
        {
        }

        protected override void _onShowWnd(object _customParam)
        {
            // No redraw happens here; _setParam redraws only when the list is valid, so an invalid
            // list leaves the previous content on screen.
            _setParam(_customParam);
        }

        protected override void _onHideWndMG()
        {
            if (null != _m_aAction)
            {
                _m_aAction();
            }
        }

        protected override void _onReset()
        {
            if (null != _m_wIconWnd)
            {
                // Only the texture is released, so the icon window can be reused on the next show;
                // _onDiscard disposes of the window itself.
                _m_wIconWnd.discardTexture();
            }
        }

        protected override void _onDiscard()
        {
            if (null != _m_wIconWnd)
            {
                _m_wIconWnd.discard();
            }
            _m_wIconWnd = null;
        }

        protected override void _onWndInitDoneMG()
        {
            base._onWndInitDoneMG();
            texScore = base.wnd.GetSingleProperty("texScore") as TextEx;
            texExtScore = base.wnd.GetSingleProperty("texExtScore") as TextEx;
            texRemind = base.wnd.GetSingleProperty("texRemind") as TextEx;
            imgIcon = base.wnd.GetSingleProperty("imgIcon") as Image;
            BGo = base.wnd.GetSingleProperty("BGo") as GameObject;
            AGo = base.wnd.GetSingleProperty("AGo") as GameObject;
            SGo = base.wnd.GetSingleProperty("SGo") as GameObject;
            SSGo = base.wnd.GetSingleProperty("SSGo") as GameObject;
            SSSGo = base.wnd.GetSingleProperty("SSSGo") as GameObject;
            _m_wIconWnd = new GuiWndSprite(imgIcon);
        }

        /// <summary>
        /// Needs at least six entries, in order: sprite index, int/long score, extra score, grade,
        /// reminder and close callback. With fewer entries nothing changes, including the old
        /// callback.
        /// </summary>
        private void _setParam(object _customParam)
        {
            if (null == _customParam)
                return;
            var _paramList = _customParam as List<object>;
            if (null == _paramList || _paramList.Count < 6)
                return;
            _m_sSptIndex = (GSpriteIndex)_paramList[0];
            // Convert.ToInt64 accepts a boxed int or long, unlike a direct unboxing cast; the
            // string and delegate entries are cast directly, so an entry of the wrong type there
            // throws.
            _m_lScore = Convert.ToInt64(_paramList[1]);
            _m_sExtScore = (String)_paramList[2];
            _m_sGrade = (String)_paramList[3];
            _m_sRemind = (String)_paramList[4];
            _m_aAction = (Action)_paramList[5];
            _refreshWnd();
        }

        private void _refreshWnd()
        {
            ALUGUICommon.setLabelTxt(texScore, WCGSingleton<TextTranslate>.instance.getLanguage("#1_score", _m_lScore));
            ALUGUICommon.setLabelTxt(texExtScore, _m_sExtScore);
            ALUGUICommon.setLabelTxt(texRemind, _m_sRemind);
            // Without a sprite index the icon window is neither shown nor changed, so it keeps
            // whatever state it was in.
            if (null != _m_wIconWnd && _m_sSptIndex != null)
            {
                _m_wIconWnd.showWnd();
                _m_wIconWnd.setTexture(_m_sSptIndex);
            }

            // All badges are cleared first, so at most one stays visible; a grade other than B, A,
            // S, SS or SSS, including null, shows none.
            ALUGUICommon.setGameObjEnable(BGo, false);
            ALUGUICommon.setGameObjEnable(AGo, false);
            ALUGUICommon.setGameObjEnable(SGo, false);
            ALUGUICommon.setGameObjEnable(SSGo, false);
            ALUGUICommon.setGameObjEnable(SSSGo, false);
            switch (_m_sGrade)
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
}

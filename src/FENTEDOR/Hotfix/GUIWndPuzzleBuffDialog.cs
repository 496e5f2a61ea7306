/*
 * Shows the name, description and icon of a puzzle buff, and runs the caller's callback when the
 * window closes. The show parameter is a list whose first item names the buff type and whose
 * second item is the callback. The type's numeric value is used as the id for the buff config
 * lookup. Reset releases the icon wrapper's texture, and discard releases the wrapper itself.
 */
using System;
using System.Collections.Generic;
using ALPackage;
using Hotfix;
using HotfixEnum = Hotfix.HotfixEnum;
using FENTEDOR.CustomUI;
using UnityEngine;
using UnityEngine.UI;

namespace FENTEDOR.Hotfix
{
    public class GUIWndPuzzleBuffDialog_Factory : ICustomWndFactory
    {
        public NPGGUIWndCustom createWnd(string _assetPath, string _objName, EALUIWndLayer _layer)
        {
            return new GUIWndPuzzleBuffDialog(_assetPath, _objName, _layer);
        }
    }
    /// <summary>
    /// 增益获取提示
    /// </summary>
    public class GUIWndPuzzleBuffDialog : NPGGUIWndCustom
    {
        public TextEx buffName;
        public TextEx buffDesc;
        public Image imgIcon;
	    
        private Action _m_hideAction;
        private GuiWndSprite _m_wIconWnd;

        public GUIWndPuzzleBuffDialog(string _monoAssetPath, string _monoObjName,
            EALUIWndLayer _layer = EALUIWndLayer.WndLayerNormal) : base(_monoAssetPath, _monoObjName, _layer)
        {
        }

        protected override void _onShowWnd(object _customParam)
        {
            if (null == _customParam)
            {
                return;
            }

            // Anything other than a list of at least two items leaves the window unfilled and
            // without a callback.
            List<object> param = _customParam as List<object>;
            if (null == param || param.Count < 2)
            {
                return;
            }

            HotfixEnum.EPuzzleBuffType _buffType = HotfixEnum.EPuzzleBuffTypeFactory.CreateEnum(param[0].ToString());
            // The callback is stored before the NONE check, so it still runs on hide even when
            // nothing is drawn. A second item that is not an Action stores null.
            _m_hideAction = param[1] as Action;
            if (_buffType == HotfixEnum.EPuzzleBuffType.NONE)
            {
                return;
            }

            // The enum value cast to long is the config key, so enum values must match the buff
            // ids.
            PuzzleBuffRefObj refObj = HotfixRefdataCoreMgr.instance.puzzleBuffCore.getRef((long) _buffType);
            if (null != refObj)
            {
                ALUGUICommon.setLabelTxt(buffName,WCGSingleton<TextTranslate>.instance.getLanguage(refObj.name));
                ALUGUICommon.setLabelTxt(buffDesc,WCGSingleton<TextTranslate>.instance.getLanguage(refObj.desc));  
                if (null != _m_wIconWnd)
                {
                    _m_wIconWnd.showWnd();
                    _m_wIconWnd.setTexture(refObj.icon);
                }
            }
        }

        protected override void _onHideWndMG()
        {
	        // Runs the callback once and then clears it, so a later hide without a new show does
	        // not run it again.
	        if (null != _m_hideAction)
	        {
		        _m_hideAction();
	        }
	        _m_hideAction = null;
        }

        protected override void _onReset()
        {
	        if (null != _m_wIconWnd)
	        {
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
            this.buffName = this.wnd.GetSingleProperty("buffName") as TextEx;
            this.buffDesc = this.wnd.GetSingleProperty("buffDesc") as TextEx;
            this.imgIcon = this.wnd.GetSingleProperty("imgIcon") as Image;
            // Built without checking imgIcon, unlike the containers in the other windows.
            _m_wIconWnd = new GuiWndSprite(imgIcon);
        }
    }
}

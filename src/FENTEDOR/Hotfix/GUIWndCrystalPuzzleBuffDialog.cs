/*
 * Pops up the details of one crystal puzzle buff: its name, description and icon from the buff
 * table. The show parameter is a list of at least two entries. The first is a buff type value
 * whose string form is parsed into a type, and the second is a callback to run when the dialog
 * hides. Init builds the icon wrapper over the image; reset drops the texture and discard disposes
 * the wrapper.
 */
using System.Collections.Generic;
using ALPackage;
using UnityEngine;
using MG.CustomUI;
using UnityEngine.UI;
using Hotfix;
using HotfixEnum = Hotfix.HotfixEnum;

namespace FENTEDOR.Hotfix
{
    // 以下是工厂类相关
    public class GUIWndCrystalPuzzleBuffDialog_Factory : ICustomWndFactory
	{
		public NPGGUIWndCustom createWnd(string _assetPath, string _objName, EALUIWndLayer _layer)
		{
			return new GUIWndCrystalPuzzleBuffDialog(_assetPath, _objName, _layer);
		}
	}

	public class GUIWndCrystalPuzzleBuffDialog : NPGGUIWndCustom
	{
		// GUIMonoSkin 自动绑定(修改后重新生成会自动更新)
		public TextEx buffName;
		public TextEx buffDesc;
		public Image imgIcon;

		private System.Action _m_hideAction;
		private GuiWndSprite _m_wIconWnd;
		public GUIWndCrystalPuzzleBuffDialog(string _monoAssetPath, string _monoObjName, EALUIWndLayer _layer = EALUIWndLayer.MSGBox):base(_monoAssetPath, _monoObjName, _layer)
		{}

		protected override void _onShowWnd(object _customParam)
		{
			if (_customParam == null)
			{
				return;
			}
			var listObjParam = _customParam as List<object>;
			if (listObjParam == null || listObjParam.Count < 2)
			{
				return;
			}
			// Entry 0 is turned into text before parsing, and entry 1 becomes null if it is not an
			// Action.
			var buffType = (int)HotfixEnum.EPuzzleBuffTypeFactory.CreateEnum(listObjParam[0].ToString());
			_m_hideAction = listObjParam[1] as System.Action;
        
			// The callback is stored before this check, so it still runs on hide even for a NONE
			// buff that draws nothing.
			if ((int)buffType == (int)HotfixEnum.EPuzzleBuffType.NONE)
				return;
			CrystalPuzzleBuffRefObj buffRefObj = HotfixRefdataCoreMgr.instance.crystalPuzzleBuffCore.getRef(buffType);
			if (buffRefObj != null)
			{
				ALUGUICommon.setLabelTxt(buffName, WCGSingleton<TextTranslate>.instance.getLanguage(buffRefObj.name));
				ALUGUICommon.setLabelTxt(buffDesc, WCGSingleton<TextTranslate>.instance.getLanguage(buffRefObj.desc));
				if (_m_wIconWnd != null)
				{
					_m_wIconWnd.showWnd();
					_m_wIconWnd.setTexture(buffRefObj.icon);
				}
			}
		}

		protected override void _onHideWndMG()
		{
			// Clearing the callback after the call makes it run once per show.
			if (_m_hideAction != null)
			{
				_m_hideAction();
			}
			_m_hideAction = null;
		}

		protected override void _onReset()
        {
            if (null != _m_wIconWnd)
                _m_wIconWnd.discardTexture();
		}

		protected override void _onDiscard()
		{
            if (null != _m_wIconWnd)
                _m_wIconWnd.discard();
            _m_wIconWnd = null;
        }

		protected override void _onWndInitDoneMG()
        {
            base._onWndInitDoneMG();

            buffName = this.wnd.GetSingleProperty("buffName") as TextEx;
			buffDesc = this.wnd.GetSingleProperty("buffDesc") as TextEx;
			imgIcon = this.wnd.GetSingleProperty("imgIcon") as Image;

            _m_wIconWnd = new GuiWndSprite(imgIcon);
        }
	}



}

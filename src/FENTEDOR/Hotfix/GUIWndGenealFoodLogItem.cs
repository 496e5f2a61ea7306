/*
 * Shows a single line of log text: setInfo writes the given description into the bound text label.
 */
using Common;
using ALPackage;
using System;
using UnityEngine;
using UnityEngine.UI;

namespace FENTEDOR.Hotfix
{
	public class GUIWndGenealFoodLogItem : NPGGUISubWndCustom
	{
		public TextEx txtDesc;
		public GameObject goItem;

		public GUIWndGenealFoodLogItem(FENTEDOR.CustomUI.GUIMonoSkin _wnd)
			: base(_wnd)
		{
			initWnd();
		}

		protected override void _onShowWnd()
		{ }

		protected override void _onHideWnd()
		{ }

		protected override void _onReset()
		{ }

		protected override void _onDiscard()
		{ }

		protected override void _onWndInitDone()
		{
			base._onWndInitDone();

			// Binds the text label and item object by property name from the skin.
			txtDesc = wnd.GetSingleProperty("txtDesc") as TextEx;
			goItem = wnd.GetSingleProperty("goItem") as GameObject;
		}

		public void setInfo(String _desc)
		{
			ALUGUICommon.setLabelTxt(txtDesc, _desc);
		}
	}
}

/*
 * A list entry that shows one sprite icon. When init finishes it fetches its image and item object
 * from the skin by name and wraps the image in a sprite helper. setInfo shows the icon and sets
 * its texture, reset frees only the texture so the entry can be reused, and discard tears the
 * helper down.
 */
using UnityEngine;
using UnityEngine.UI;
using ALPackage;

namespace FENTEDOR.Hotfix
{
    public class GUIWndIntimacyGivingItem : NPGGUISubWndCustom
    {
		public UnityEngine.UI.Image imgIcon;
		public GameObject goItem;

		private GuiWndSprite _m_wIconWnd = null;

		public GUIWndIntimacyGivingItem(FENTEDOR.CustomUI.GUIMonoSkin _wnd) : base(_wnd)
		{
			initWnd();
		}

		protected override void _onShowWnd() { }

		protected override void _onHideWnd() { }

		protected override void _onReset()
		{
			if(null != _m_wIconWnd)
			{
				_m_wIconWnd.discardTexture();
			}
		}

		protected override void _onDiscard()
		{
			if(null != _m_wIconWnd)
			{
				_m_wIconWnd.discard();
			}
			_m_wIconWnd = null;
		}

		protected override void _onWndInitDone()
		{
			base._onWndInitDone();

			imgIcon = wnd.GetSingleProperty("imgIcon") as UnityEngine.UI.Image;
			goItem = wnd.GetSingleProperty("goItem") as GameObject;

			if(imgIcon != null)
			{
				_m_wIconWnd = new GuiWndSprite(imgIcon);
			}
		}

		/// <summary>
		/// A null sprite index, or a skin without imgIcon, leaves the icon as it was.
		/// </summary>
		public void setInfo(GSpriteIndex _spriteIndex)
		{
			if(null != _m_wIconWnd
				&& null != _spriteIndex)
			{
				_m_wIconWnd.showWnd();
				_m_wIconWnd.setTexture(_spriteIndex);
			}
		}
    }
}

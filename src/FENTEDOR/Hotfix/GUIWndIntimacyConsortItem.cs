/*
 * A reusable list entry for one consort. Once init completes it looks up its widgets in the skin
 * by name. It shows the consort's head icon and a dispatch marker through setInfo and toggles a
 * selection marker through setSelect. Taps on its select button go to whatever OnClickItem handler
 * the owning list installed. Reset only frees the icon texture so the entry can be refilled, while
 * discard tears down the icon wrapper, drops the handler and unbinds the button.
 */
using UnityEngine;
using UnityEngine.UI;
using ALPackage;

namespace FENTEDOR.Hotfix
{
    public class GUIWndIntimacyConsortItem : NPGGUISubWndCustom
    {
		public UnityEngine.UI.Image imgConsortIcon;
		public GameObject goCurSelect;
		public GameObject goCurDispatch;
		public GameObject btnSelect;
		public GameObject goItem;

		private ConsortInfo _m_cConsortInfo = null;

		private GuiWndSprite _m_wConsortIconWnd = null;

		private System.Action<GUIWndIntimacyConsortItem> _m_onClickItem;
		public ConsortInfo ConsortInfo
		{
			get
			{
				return _m_cConsortInfo;
			}
		}
		public System.Action<GUIWndIntimacyConsortItem> OnClickItem
		{
			get
			{
				return _m_onClickItem;
			}
			set
			{
				_m_onClickItem = value;
			}
		}

		/// <summary>
		/// initWnd runs in the constructor, so the widget fields and the button binding exist as
		/// soon as the entry is built.
		/// </summary>
		public GUIWndIntimacyConsortItem(FENTEDOR.CustomUI.GUIMonoSkin _wnd) : base(_wnd)
		{
			initWnd();
		}

		protected override void _onShowWnd() { }

		protected override void _onHideWnd() { }

		protected override void _onReset()
		{
			if(null != _m_wConsortIconWnd)
			{
				_m_wConsortIconWnd.discardTexture();
			}
		}

		protected override void _onDiscard()
		{
			if(null != _m_wConsortIconWnd)
			{
				_m_wConsortIconWnd.discard();
			}
			_m_wConsortIconWnd = null;

			_m_onClickItem = null;

			ALUGUICommon.uncombineBtnClick(btnSelect, _onClickSelect);
		}

		protected override void _onWndInitDone()
		{
			base._onWndInitDone();

			imgConsortIcon = wnd.GetSingleProperty("imgConsortIcon") as UnityEngine.UI.Image;
			goCurSelect = wnd.GetSingleProperty("goCurSelect") as GameObject;
			goCurDispatch = wnd.GetSingleProperty("goCurDispatch") as GameObject;
			btnSelect = wnd.GetSingleProperty("btnSelect") as GameObject;
			goItem = wnd.GetSingleProperty("goItem") as GameObject;

			_m_onClickItem = null;

			if(imgConsortIcon != null)
			{
				_m_wConsortIconWnd = new GuiWndSprite(imgConsortIcon);
			}

			MGUtil.combineBtnClick(btnSelect, _onClickSelect, false);
		}

		/// <summary>
		/// A null argument leaves the entry unchanged, keeping any earlier consort and icon. The
		/// icon is replaced only when the consort has a head icon, but the dispatch marker is set
		/// from _isDispatch on every non-null call.
		/// </summary>
		public void setInfo(ConsortInfo _consortInfo, bool _isDispatch)
		{
			if(null == _consortInfo)
			{
				return;
			}
			_m_cConsortInfo = _consortInfo;

			if(null != _m_wConsortIconWnd
				&& null != _m_cConsortInfo.getHeadIcon())
			{
				_m_wConsortIconWnd.showWnd();
				_m_wConsortIconWnd.setTexture(_m_cConsortInfo.getHeadIcon());
			}
			ALUGUICommon.setGameObjEnable(goCurDispatch, _isDispatch);
		}

		public void setSelect(bool _idSelect)
		{
			ALUGUICommon.setGameObjEnable(goCurSelect, _idSelect);
		}

		/// <summary>
		/// Passes the entry itself so the handler can read ConsortInfo; with no handler installed
		/// the tap does nothing.
		/// </summary>
		private void _onClickSelect(GameObject _go)
		{
			if(null != _m_onClickItem)
			{
				_m_onClickItem(this);
			}
		}
    }
}

/*
 * A tab item that holds a jewel id and its index, both fixed at construction and exposed
 * read-only. When the base tab reports a click on its select button, the tab passes itself to
 * onClickButton, so one handler can tell tabs apart by JewelId or Index. Discard clears that
 * handler after the base cleanup.
 */
using ALPackage;

namespace FENTEDOR.Hotfix
{
    public class GUIWndIntimacyJewelTab : _ATGGUIWndTabItem<GGUIMonoCommonTab>
    {
		private System.Action<GUIWndIntimacyJewelTab> _m_dClickButton = null;
		public System.Action<GUIWndIntimacyJewelTab> onClickButton
		{
			get
			{
				return _m_dClickButton;
			}
			set
			{
				_m_dClickButton = value;
			}
		}

		private long _m_lJewelId = 0;
		public long JewelId
		{
			get
			{
				return _m_lJewelId;
			}
		}

		private int _m_iIndex = 0;
		public int Index
		{
			get
			{
				return _m_iIndex;
			}
		}

		public GUIWndIntimacyJewelTab(GGUIMonoCommonTab _wnd, long _jewelId, int _index):base(_wnd)
		{
			_m_lJewelId = _jewelId;
			_m_iIndex = _index;
			_m_dClickButton = null;

			initWnd();
		}

		protected override void _onDiscard()
		{
			base._onDiscard();
			_m_dClickButton = null;
		}

		protected override void _onClickSelectButton(UnityEngine.GameObject _go)
		{
			if(_m_dClickButton != null)
			{
				_m_dClickButton(this);
			}
		}
	}
}

/*
 * Shows one food entry as a common item icon, with a select button and bless overlays. setInfo
 * stores the id, looks up the food's reference data to fill in and show the item, then redraws the
 * overlays from the stored bless status and self flag. setBless also redraws, but setIsSelf only
 * toggles the selfFoodHide objects, so it must be called before setInfo or setBless for the right
 * overlay to appear. Clicks on the select button are passed to OnClickItem with this instance.
 */
using Common;
using ALPackage;
using System;
using UnityEngine;

namespace FENTEDOR.Hotfix
{
	public class GUIWndGenealFoodItem : NPGGUISubWndCustom
	{
		/// <summary>
		/// Item view built over commonItemMono once the skin properties are bound; it is null
		/// before that and after discard, which is why every use checks it.
		/// </summary>
		GGUIWndCommonItem	_m_wItem	= null;

		long				_m_foodId;

		public long foodId { get { return _m_foodId; } }

		public GGUIMonoCommonItem commonItemMono;
		public GameObject goItem;

		public GameObject btnSelect;

		public GameObject goBlessShow;
		public GameObject goSelfBlessShow;

		public GameObject[] selfFoodHide;

		EFoodStatus		_m_blessStatus;
		bool			_m_isSelf;

		Action<GUIWndGenealFoodItem>	_m_onClickItem;

		public Action<GUIWndGenealFoodItem>	OnClickItem { get { return _m_onClickItem; } set { _m_onClickItem = value; } }

		public GUIWndGenealFoodItem(FENTEDOR.CustomUI.GUIMonoSkin _wnd)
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
		{
			// Discards the inner item view and clears the reference, so later setInfo or bless
			// calls skip the item instead of touching a discarded view.
			if (_m_wItem != null)
				_m_wItem.discard();
			_m_wItem = null;
		}

		protected override void _onWndInitDone()
		{
			base._onWndInitDone();

			commonItemMono	= wnd.GetSingleProperty("commonItemMono") as GGUIMonoCommonItem;
			goItem			= wnd.GetSingleProperty("goItem") as GameObject;

			btnSelect		= wnd.GetSingleProperty("btnSelect") as GameObject;

			goBlessShow     = wnd.GetSingleProperty("goBlessShow") as GameObject;
			goSelfBlessShow = wnd.GetSingleProperty("goSelfBlessShow") as GameObject;

			selfFoodHide	= (wnd.GetMultipleProperty("selfFoodHide", typeof(GameObject))) as GameObject[];

			_m_wItem = new GGUIWndCommonItem(commonItemMono);

			// Starting state is NORMAL and not self, so a redraw before any setter shows
			// goBlessShow.
			_m_blessStatus	= EFoodStatus.NORMAL;
			_m_isSelf		= false;

			MGUtil.combineBtnClick(this.btnSelect, this._onClickSelect, false);
		}

		public void setInfo(long foodId)
		{
			_m_foodId = foodId;

			GeneralFoodInfoRefObj _foodInfoRef = HotfixRefdataCoreMgr.instance.generalFoodInfoCore.getRef(foodId);
			if (( _foodInfoRef != null) && (_m_wItem != null)) {
				// Only the item type and id come from the reference data; if no reference exists
				// for the id, the item keeps whatever it showed before.
				_m_wItem.setItemInfo(_foodInfoRef.common_item.itemType, _foodInfoRef.common_item.itemId, 0, null);
				_m_wItem.showWnd();
			}
			_refreshBless();
		}

		public void setBless(EFoodStatus _status)
		{
			_m_blessStatus = _status;
			_refreshBless();
		}

		public void setIsSelf(bool _isSelf)
		{
			_m_isSelf = _isSelf;
			ALUGUICommon.setGameObjEnable(this.selfFoodHide, (_m_isSelf == false));
		}

		void _refreshBless()
		{
			// Both overlays are hidden and the gray is cleared first, so each branch below only
			// has to switch on what its status needs.
			ALUGUICommon.setGameObjEnable(this.goBlessShow, false);
			ALUGUICommon.setGameObjEnable(this.goSelfBlessShow, false);

			if (_m_wItem != null)
				_m_wItem.setGray(false);

			// NORMAL shows exactly one overlay, picked by the self flag.
			if (_m_blessStatus == EFoodStatus.NORMAL) {
				if (_m_isSelf)
					ALUGUICommon.setGameObjEnable(this.goSelfBlessShow, true);
				else
					ALUGUICommon.setGameObjEnable(this.goBlessShow, true);

				if (_m_wItem != null)
					_m_wItem.setGray(false);
				return;
			}
			else if (_m_blessStatus == EFoodStatus.UN_BLESS) {
				// UN_BLESS shows no overlay and grays the item.
				if (_m_wItem != null)
					_m_wItem.setGray(true);
				return;
			}
			else {
				// Any other status shows no overlay and leaves the item in colour.
				if (_m_wItem != null)
					_m_wItem.setGray(false);
				return;
			}
		}

		void _onClickSelect(GameObject _go)
		{
			// Nothing happens on click when no handler is set.
			if (_m_onClickItem != null)
				_m_onClickItem(this);
		}
	}
}

/*
 * Shows one reward tier of the food preview: a translated title built from the tier's count and a
 * container of item icons. The container exists only if the skin provides monoItemContainerFood;
 * without it, setInfo still sets the title but shows no items.
 */
using Common;
using ALPackage;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Hotfix.HotfixCommon;

namespace FENTEDOR.Hotfix
{
	public class GUIWndGenealFoodPreviewRewardItem : NPGGUISubWndCustom
	{
		public TextEx txtTitle;
		public GameObject goItem;

		public CustomUI.GUIMonoSkin monoItemContainerFood;

		GUIWndCommonItemContainer _m_wRewardContainer = null;

		public GUIWndGenealFoodPreviewRewardItem(FENTEDOR.CustomUI.GUIMonoSkin _wnd)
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
			if (_m_wRewardContainer != null)
				_m_wRewardContainer.discard();
			_m_wRewardContainer = null;
		}

		protected override void _onWndInitDone()
		{
			base._onWndInitDone();

			txtTitle = wnd.GetSingleProperty("txtTitle") as TextEx;
			goItem = wnd.GetSingleProperty("goItem") as GameObject;
			monoItemContainerFood = wnd.GetSingleProperty("monoItemContainerFood") as CustomUI.GUIMonoSkin;

			// With no container skin the container stays null, and setInfo and discard skip it.
			if (monoItemContainerFood != null)
				this._m_wRewardContainer = new GUIWndCommonItemContainer(monoItemContainerFood);
		}

		public void setInfo(Food_RewardItem _foodRewardItem)
		{
			// The tier's number is passed into the translated text under the key shown, so a tier
			// with 3 fills that number into the title.
			ALUGUICommon.setLabelTxt(txtTitle, WCGSingleton<TextTranslate>.instance.getLanguage("#1_eat_food_eat_num", _foodRewardItem.getNum()));

			// Each item info in the tier becomes one CommonItemData, kept in list order.
			List<CommonItemData> _showDatas = new List<CommonItemData>();
			foreach (Common_ItemInfo _itemInfo in _foodRewardItem.getItemList()) {
				_showDatas.Add(new CommonItemData(_itemInfo));
			}
			// The whole list is handed to the container in one call.
			if (_m_wRewardContainer != null)
				_m_wRewardContainer.setShowData(_showDatas);
		}
	}
}

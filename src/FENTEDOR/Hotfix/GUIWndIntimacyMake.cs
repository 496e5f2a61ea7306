/*
 * Hosts a full-screen window with a tab for each jewel type (bracelet and necklace), each tab
 * showing its own child page. _onWndInitDoneMG reads the bound properties and pairs each tab
 * widget with a tab type, and each tab's click handler is _onTabSelect. _onShowWnd picks the tab
 * from the show parameter and routes it through _selectTab and _onTabSelect, which mark the tab,
 * push a UI queue node and show only that tab's page. Pages are created and loaded on their first
 * selection, hidden on window hide and discarded with the window, and JewelGameObjectMgr is
 * cleared both on hide and on discard.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace FENTEDOR.Hotfix
{
	public class GUIWndIntimacyMake_Factory : ICustomWndFactory
	{
		public NPGGUIWndCustom createWnd(string _assetPath, string _objName, ALPackage.EALUIWndLayer _layer)
		{
			return new GUIWndIntimacyMake(_assetPath, _objName, _layer);
		}
	}

	public class GUIWndIntimacyMake : NPGGUIWndCustom
	{
		public RectTransform transParent;

		public GGUIMonoCommonTab[] monoTabList;

		public string braceletWndObjName = null;

		public string necklaceWndObjName = null;

		/// <summary>
		/// Both pages stay null until their tab is first shown, then are reused until _onDiscard.
		/// </summary>
		private GUIWndIntimacyMakeBracelet _m_wMakeBraceletPage = null;
		private GUIWndIntimacyMakeNecklace _m_wMakeNecklacePage = null;

		private List<GUIIntimacyMakeTab> _m_lTabWndList = null;
		private GUIIntimacyMakeTab _m_wSelectTabWnd = null;

        /// <summary>
        /// Remembered tab, handed back by getShowParam so the window can be shown again on the same
        /// tab.
        /// </summary>
        private EJewelMakeTabType _m_eCurTab = EJewelMakeTabType.BRACELET;
        
		public GUIWndIntimacyMake(string _monoAssetPath, string _monoObjName, ALPackage.EALUIWndLayer _layer = ALPackage.EALUIWndLayer.eFullScreen1) :
			base(_monoAssetPath, _monoObjName, _layer)
		{
		}

		protected override void _onShowWnd(object _customParam)
		{
			WCGSingleton<EvenTrackingListener>.instance.sendStepReport(HotFixEvenConst.INTIMACY_GAME, "妙语连珠活动游戏窗口",true);
			RefdataRedTipMgr.instance.setReadByRefRedTipId(HotfixConst.RED_TIP_INTIMACY_GOTOMAKE_BUTTON);
            RefdataRedTipMgr.instance.setReadByRefRedTipId(HotfixConst.RED_TIP_INTIMACY_GOTOMAKE_BUTTON_2);

            // Any other parameter, null included, falls back to the bracelet tab.
            if (_customParam is EJewelMakeTabType)
			{
				_m_eCurTab = (EJewelMakeTabType) _customParam;
			}
			else
			{
				_m_eCurTab = EJewelMakeTabType.BRACELET;
			}
			_selectTab(_m_eCurTab);
		}

		protected override void _onHideWndMG()
		{
			WCGSingleton<EvenTrackingListener>.instance.sendStepReport(HotFixEvenConst.INTIMACY_GAME_CLOSE, "妙语连珠活动游戏窗口退出",true);
			// Clearing the selection matters because _onTabSelect ignores a tab that is already
			// selected, so without this the next show could skip refreshing the page.
			if (null != _m_wSelectTabWnd)
			{
				_m_wSelectTabWnd.setSelected(false, false);
				_m_wSelectTabWnd = null;
			}

			_hideAllPage();
			JewelGameObjectMgr.instance.discardAll();
		}

		protected override void _onReset()
		{
		}

		protected override void _onDiscard()
		{
            JewelGameObjectMgr.instance.discardAll();

            if (null != _m_wMakeBraceletPage)
			{
				_m_wMakeBraceletPage.discard();
			}
			_m_wMakeBraceletPage = null;
			if (null != _m_wMakeNecklacePage)
			{
				_m_wMakeNecklacePage.discard();
			}
			_m_wMakeNecklacePage = null;

			_m_wSelectTabWnd = null;
		}

		protected override void _onWndInitDoneMG()
		{
			base._onWndInitDoneMG();

			transParent = this.wnd.GetSingleProperty("transParent") as RectTransform;
			monoTabList = (GGUIMonoCommonTab[]) this.wnd.GetMultipleProperty("monoTabList", typeof(GGUIMonoCommonTab));

			braceletWndObjName = this.wnd.GetSingleStringProperty("braceletWndObjName");
			necklaceWndObjName = this.wnd.GetSingleStringProperty("necklaceWndObjName");

			_m_lTabWndList = new List<GUIIntimacyMakeTab>();
			if (null != monoTabList)
			{
				// Tab widget i is paired with the enum value whose number is i, so the counts must
				// match; on mismatch the list stays empty and _selectTab later finds no tab to
				// select.
				if (Enum.GetValues(typeof(EJewelMakeTabType)).Length != monoTabList.Length)
				{
					Debug.LogError("亲密度活动tab数量与枚举数量不匹配");
					return;
				}
				for (int i = 0; i < Enum.GetValues(typeof(EJewelMakeTabType)).Length; ++i)
				{
					GUIIntimacyMakeTab tmpWnd = new GUIIntimacyMakeTab(monoTabList[i], (EJewelMakeTabType) i);
					tmpWnd.setSelected(false, false);
					// Clicking a tab goes through the same path as a programmatic selection.
					tmpWnd.onClickButton += _onTabSelect;
					_m_lTabWndList.Add(tmpWnd);
				}
			}
		}

		public override object getShowParam()
		{
			return _m_eCurTab;
		}

		private void _refreshTabView(EJewelMakeTabType _tabType)
		{
			// Hiding both pages first leaves at most one page visible.
			_hideAllPage();
			switch (_tabType)
			{
                case EJewelMakeTabType.BRACELET:
					_showMakeBraceletPage();
					break;
				case EJewelMakeTabType.NECKLACE:
					_showMakeNecklacePage();
					break;
			}
		}

		private void _hideAllPage()
		{
			if (_m_wMakeBraceletPage != null)
			{
				_m_wMakeBraceletPage.hideWnd();
			}

            if (_m_wMakeNecklacePage != null)
			{
				_m_wMakeNecklacePage.hideWnd();
			}
		}

		private void _showMakeBraceletPage()
		{
			// A missing parent or page name leaves the page unshown without any error.
			if (null == transParent || null == braceletWndObjName || braceletWndObjName.Length == 0)
			{
				return;
			}
			if (null != _m_wMakeBraceletPage)
			{
				_m_wMakeBraceletPage.showWnd();
			}
			else
			{
				_m_wMakeBraceletPage = new GUIWndIntimacyMakeBracelet("gui/act/intimacy.unity3d",
                    braceletWndObjName, transParent);
				// If the selected tab is no longer the bracelet by the time loading finishes, the
				// new page stays hidden.
				_m_wMakeBraceletPage.load(delegate ()
					{
						if (null != _m_wSelectTabWnd && _m_wSelectTabWnd.tabType == EJewelMakeTabType.BRACELET)
						{
							_m_wMakeBraceletPage.showWnd();
						}
					}
				);
			}
		}

		private void _showMakeNecklacePage()
		{
			if (null == transParent || null == necklaceWndObjName || necklaceWndObjName.Length == 0)
			{
				return;
			}
			if (null != _m_wMakeNecklacePage)
			{
				_m_wMakeNecklacePage.showWnd();
			}
			else
			{
                _m_wMakeNecklacePage = new GUIWndIntimacyMakeNecklace("gui/act/intimacy.unity3d",
                    necklaceWndObjName, transParent);
				// As with the bracelet page, the page is shown after loading only if the necklace
				// tab is still selected.
				_m_wMakeNecklacePage.load(delegate ()
					{
						if (null != _m_wSelectTabWnd && _m_wSelectTabWnd.tabType == EJewelMakeTabType.NECKLACE)
						{
							_m_wMakeNecklacePage.showWnd();
						}
					}
				);
			}
		}

		private void _selectTab(EJewelMakeTabType _tabType)
		{
			GUIIntimacyMakeTab tmpTab = null;
			for (int i = 0; i < _m_lTabWndList.Count; ++i)
			{
				tmpTab = _m_lTabWndList[i];
				// Tabs without a bound widget are skipped, and only the first tab matching the
				// type is selected.
				if (null == tmpTab || null == tmpTab.wnd || tmpTab.tabType != _tabType)
				{
					continue;
				}
				_onTabSelect(tmpTab);
				break;
			}
		}

		private void _onTabSelect(GUIIntimacyMakeTab _tabItemWnd)
		{
			// Reselecting the current tab does nothing, so the page is not hidden and shown again.
			if (null == _tabItemWnd || _m_wSelectTabWnd == _tabItemWnd)
			{
				return;
			}

			if (null != _m_wSelectTabWnd)
			{
				_m_wSelectTabWnd.setSelected(false, false);
			}
			
			if (_tabItemWnd.tabType == EJewelMakeTabType.BRACELET)
			{
				// The queue node names match the strings returned by nodeUIView for the same tab.
				NPGUIQueueMgr.instance.AddNode(new NPGGUICustomTabWndQueueNode("INTIMACY_MAKE_BRACELET"));
			}
			else if (_tabItemWnd.tabType == EJewelMakeTabType.NECKLACE)
			{
				NPGUIQueueMgr.instance.AddNode(new NPGGUICustomTabWndQueueNode("INTIMACY_MAKE_NECKLACE"));
			}
			_m_wSelectTabWnd = _tabItemWnd;
			// The tab type is stored before the page refresh, so getShowParam reflects the new
			// tab.
			_m_eCurTab = _m_wSelectTabWnd.tabType;
            if (null != _m_wSelectTabWnd)
            {
                _m_wSelectTabWnd.setSelected(true, false);
                _refreshTabView(_m_wSelectTabWnd.tabType);
            }
		}

		/// <summary>
		/// Gives the queue key of the selected tab, or an empty string when no tab is selected or
		/// its type has no key.
		/// </summary>
		public override string nodeUIView()
		{
			if (null == _m_wSelectTabWnd)
			{
				return string.Empty;
			}
			if (_m_wSelectTabWnd.tabType == EJewelMakeTabType.BRACELET)
			{
				return "INTIMACY_MAKE_BRACELET";
			}
			if (_m_wSelectTabWnd.tabType == EJewelMakeTabType.NECKLACE)
			{
				return "INTIMACY_MAKE_NECKLACE";
			}
			return string.Empty;
		}
	}
}

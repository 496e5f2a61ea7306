/*
 * A two-tab window whose tabs switch between a hand page and an akey page, each loaded lazily into
 * a shared parent transform. The tabs are built from bound skin properties. Showing the window
 * picks a tab from the show parameter, defaulting to hand, and goes through _onTabSelect, which
 * deselects the old tab, queues a navigation node, records the tab and refreshes the pages. Load
 * callbacks show a page only if its tab is still selected. Hiding clears the selection and hides
 * both pages.
 */
using System;
using System.Collections.Generic;
using ALPackage;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;
using Object = System.Object;

namespace FENTEDOR.Hotfix
{
    public class GUIWndMountainGame_Factory : ICustomWndFactory {

        public NPGGUIWndCustom createWnd(string _assetPath, string _objName, EALUIWndLayer _layer)
        {
            return new GUIWndMountainGame(_assetPath, _objName, _layer);
        }
    }
    
    public class GUIWndMountainGame : NPGGUIWndCustom
    {
        public RectTransform transParent;

        public GGUIMonoCommonTab[] monoTabList;

        public string akey;
        public string hand;
        
        private GUIWndMountainMakeManigan _m_MountainMakeManiganPage;
        private GUIWndMountainMakeTotem _m_MountainMakeTotemPage;
        
        private List<GUIMountainMakeTab> _m_lTabWndList;
        private GUIMountainMakeTab _m_wSelectTabWnd;
        
        private EMountainMakeTabType _m_eCurTab;

        public GUIWndMountainGame(string _monoAssetPath, string _monoObjName, EALUIWndLayer _layer = EALUIWndLayer.MENU_COMMON) : base(_monoAssetPath, _monoObjName, _layer)
        {
        }

        protected override void _onShowWnd(Object _customParam)
        {
            WCGSingleton<EvenTrackingListener>.instance.sendStepReport(HotFixEvenConst.MOUNTAIN_GAME, "圣山活动游戏窗口退出");
            
            // A parameter that is not the enum, including null, falls back to the hand tab;
            // getShowParam returns _m_eCurTab, so a later show can restore the last tab.
            if (_customParam is EMountainMakeTabType)
            {
                _m_eCurTab = (EMountainMakeTabType) _customParam;
            }
            else
            {
                _m_eCurTab = EMountainMakeTabType.hand;
            }
            
            _selectTab(_m_eCurTab);
        }

        protected override void _onHideWndMG()
        {
            WCGSingleton<EvenTrackingListener>.instance.sendStepReport(HotFixEvenConst.MOUNTAIN_GAME_CLOSE, "圣山活动主游戏窗口退出");
            
            if (_m_wSelectTabWnd != null)
            {
                _m_wSelectTabWnd.setSelected(false);
                // Clearing the selection lets the next show reselect the same tab, because
                // _onTabSelect ignores a tab that is already selected.
                _m_wSelectTabWnd = null;
            }
            
            _hideAllPage();
            
            RefdataRedTipMgr.instance.setReadByRefRedTipId(HotfixConst.RED_TIP_MOUNTAIN_GAIN_ITEM);
        }

        protected override void _onReset()
        {
        }

        protected override void _onDiscard()
        {
            if (_m_MountainMakeManiganPage != null)
            {
                _m_MountainMakeManiganPage.discard();
            }
            _m_MountainMakeManiganPage = null;
            
            if (_m_MountainMakeTotemPage != null)
            {
                _m_MountainMakeTotemPage.discard();
                _m_MountainMakeTotemPage = null;
            }
        }

        protected override void _onWndInitDoneMG()
        {
            base._onWndInitDoneMG();

            transParent = wnd.GetSingleProperty("transParent") as RectTransform;
            monoTabList = (GGUIMonoCommonTab[])wnd.GetMultipleProperty("monoTabList", typeof(GGUIMonoCommonTab));

            akey = wnd.GetSingleStringProperty("akey");
            hand = wnd.GetSingleStringProperty("hand");

            _m_lTabWndList = new List<GUIMountainMakeTab>();
            
            if (monoTabList != null)
            {
                // Tabs map to enum values by array position, so the skin must bind exactly one tab
                // per enum value, in enum order. On a mismatch no tabs are built, and _selectTab
                // later finds nothing to select.
                if (Enum.GetValues(typeof(EMountainMakeTabType)).Length != monoTabList.Length)
                {
                    Debug.LogError("活动tab数量与枚举数量不匹配");
                    return;

                }
                
                for (int a = 0;a < Enum.GetValues(typeof(EMountainMakeTabType)).Length; ++a)
                {
                    var tabWnd = new GUIMountainMakeTab(monoTabList[a], (EMountainMakeTabType) a);
                    tabWnd.setSelected(false);
                    // Clicks go to the same handler that programmatic selection uses.
                    tabWnd.onClickButton += _onTabSelect;
                    _m_lTabWndList.Add(tabWnd);
                }
            }
        }

        public override object getShowParam()
        {
            return _m_eCurTab;
        }

        private void _refreshTabView(EMountainMakeTabType _tabType)
        {
            // Both pages are hidden first so only the chosen tab's page stays visible; an enum
            // value with no case leaves nothing shown.
            _hideAllPage();
            switch (_tabType)
            {
                case EMountainMakeTabType.hand:
                    _showMakeHandPage();
                    break;
                case EMountainMakeTabType.akey:
                    _showMakeAkeyPage();
                    break;
            }
        }

        // 隐藏所有分页
        private void _hideAllPage()
        {
            if (_m_MountainMakeManiganPage != null)
            {
                _m_MountainMakeManiganPage.hideWnd();
            }

            if (_m_MountainMakeTotemPage != null)
            {
                _m_MountainMakeTotemPage.hideWnd();
            }
        }

        private void _showMakeHandPage()
        {
            // Without a parent or a configured object name the page cannot be created, so the tab
            // becomes selected with no page shown.
            if (transParent == null || hand == null || hand.Length == 0)
            {
                return;
            }

            // A page that exists but has not finished loading is replaced by a new instance with a
            // fresh load.
            if (_m_MountainMakeManiganPage != null && _m_MountainMakeManiganPage.isLoaded)
            {
                _m_MountainMakeManiganPage.showWnd();
            }
            else
            {
                _m_MountainMakeManiganPage = new GUIWndMountainMakeManigan("gui/act/mountain.unity3d", hand, transParent);
                _m_MountainMakeManiganPage.load(() =>
                {
                    // The selected tab may change while the page loads, so the page is shown only
                    // if hand is still selected.
                    if (_m_wSelectTabWnd != null && _m_wSelectTabWnd.tabType == EMountainMakeTabType.hand)
                    {
                        _m_MountainMakeManiganPage.showWnd();
                    }
                });
            }
        }
        
        private void _showMakeAkeyPage()
        {
            if (transParent == null || akey == null || akey.Length == 0)
            {
                return;
            }

            // Uses the same create-or-show pattern as the hand page, and its load callback checks
            // for the akey tab.
            if (_m_MountainMakeTotemPage != null && _m_MountainMakeTotemPage.isLoaded)
            {
                _m_MountainMakeTotemPage.showWnd();
            }
            else
            {
                _m_MountainMakeTotemPage = new GUIWndMountainMakeTotem("gui/act/mountain.unity3d", akey, transParent);
                _m_MountainMakeTotemPage.load(() =>
                {
                    if (_m_wSelectTabWnd != null && _m_wSelectTabWnd.tabType == EMountainMakeTabType.akey)
                    {
                        _m_MountainMakeTotemPage.showWnd();
                    }
                });
            }
        }

        private void _selectTab(EMountainMakeTabType _tabType)
        {
            GUIMountainMakeTab tabItem = null;
            for (int a = 0;a < _m_lTabWndList.Count; ++a)
            {
                tabItem = _m_lTabWndList[a];
                // Tabs whose skin is missing are skipped; if no tab matches, the current selection
                // stays unchanged.
                if (tabItem != null && tabItem.wnd != null && tabItem.tabType == _tabType)
                {
                    _onTabSelect(tabItem);
                    return;
                }
            }
        }

        private void _onTabSelect(GUIMountainMakeTab _tabItemWnd)
        {
            // Reselecting the current tab does nothing, so no duplicate queue node is added and
            // the page is not refreshed again.
            if (_tabItemWnd == null || _m_wSelectTabWnd == _tabItemWnd)
            {
                return;
            }
            
            if (_m_wSelectTabWnd != null)
            {
                _m_wSelectTabWnd.setSelected(false);
            }

            if (_tabItemWnd.tabType == EMountainMakeTabType.hand)
            {
                // The node name matches what nodeUIView reports for this tab.
                NPGUIQueueMgr.instance.AddNode(new NPGGUICustomTabWndQueueNode("MOUNTAIN_HAND"));
            }
            else if (_tabItemWnd.tabType == EMountainMakeTabType.akey)
            {
                NPGUIQueueMgr.instance.AddNode(new NPGGUICustomTabWndQueueNode("MOUNTAIN_AKEY"));
            }

            _m_wSelectTabWnd = _tabItemWnd;
            _m_eCurTab = _m_wSelectTabWnd.tabType;
            if (_m_wSelectTabWnd != null)
            {
                _m_wSelectTabWnd.setSelected(true);
                _refreshTabView(_m_wSelectTabWnd.tabType);
            }
        }
        
        /// <summary>
        /// Returns the node name of the selected tab, or an empty string when nothing is selected
        /// or the type has no name.
        /// </summary>
        public override string nodeUIView()
        {
            if (_m_wSelectTabWnd == null)
            {
                return String.Empty;
            }

            if (_m_wSelectTabWnd.tabType == EMountainMakeTabType.hand)
            {
                return "MOUNTAIN_HAND";
            }
            else if (_m_wSelectTabWnd.tabType == EMountainMakeTabType.akey)
            {
                return "MOUNTAIN_AKEY";
            }
            
            return String.Empty;
        }
        
    }
}

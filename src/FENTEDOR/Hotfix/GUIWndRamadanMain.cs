/*
 * Hosts the Ramadan activity window: a left column of tabs, each bound to an activity id, and one
 * sub-page per activity type. Init parses `tabDataStr` into tab data and builds one tab per mono
 * tab slot. Show hides tabs whose activity is missing or not in PREHEAT/BEGIN, then selects a
 * default tab. Selecting a tab hides every page, then shows or lazily loads the page chosen by the
 * tab's activity id. The selected tab is shared state that load callbacks check before showing a
 * page. A message can also switch tabs from outside.
 */
using System;
using Common;
using UnityEngine;
using System.Collections.Generic;
using ALPackage;
using FENTEDOR.CustomUI;

namespace FENTEDOR.Hotfix
{
    public class GUIWndRamadanMain_Factory : ICustomWndFactory
    {
        public NPGGUIWndCustom createWnd(string _assetPath, string _objName, EALUIWndLayer _layer)
        {
            return new GUIWndRamadanMain(_assetPath, _objName, _layer);
        }
    }

    public class GUIWndRamadanMain : NPGGUIWndCustom
    {
        private List<RamadanTabData> _m_tabDataList; // 子活动页签数据列表
        private List<GUIRamadanTab> _m_lTabWndList; // 左侧页签子窗口列表

        private GUIRamadanTab _m_wSelectTabWnd; // 当前选择的tab页签
        private GUIWndGeneralActivityFood _m_generalActivityLotteryPage; // 抽奖活动界面
        private GUIWndGeneralActivityLimitGift _m_generalActivityLimitGiftPage; // 礼包活动界面
        private GUIWndGeneralActivityFruits _m_generalActivityFruitsPage; // 通用组合活动活动界面
        private GUIWndGeneralActivityTask _m_generalActivityTaskPage; // 通用任务活动界面

        /// <summary>
        /// Parent transform for every sub-page; while it is null, the show methods return without
        /// creating any page.
        /// </summary>
        public RectTransform transParent;
        public GGUIMonoCommonTab[] monoTabList;
        /// <summary>
        /// Expected format is `id:name` rows joined by `;`. For example, `12:pageA;14:pageB` gives
        /// two tabs and needs exactly two entries in `monoTabList`.
        /// </summary>
        public string tabDataStr;

        public GUIWndRamadanMain(string _monoAssetPath, string _monoObjName,
            EALUIWndLayer _layer = EALUIWndLayer.EWL_CommonUI) : base(_monoAssetPath, _monoObjName, _layer)
        {
        }

        protected override void _onShowWnd(object _customParam)
        {
            // Registered on every show and unregistered in `_onHideWndMG`, so the refresh message
            // is only handled while the window is visible.
            ALMsgSys.RegisterMsg(HotfixMsgType.GENERAL_RAMADAN_REFRESH_TAB, _onRefreshTab);
            //刷新左侧列表的可见状态
            foreach (var item in _m_lTabWndList)
            {
                var info = NPPlayer.instance.commonActivityComponent.getActivityInfo(item.activityTypeId);
                if (info == null)
                {
                    item.hideWnd();
                }
                else
                {
                    // A tab stays visible only in PREHEAT or BEGIN; any other status, or no
                    // activity info at all, hides it.
                    if (info.ActivityStatus == EActivityStatus.PREHEAT ||
                        info.ActivityStatus == EActivityStatus.BEGIN)
                    {
                        item.showWnd();
                    }
                    else
                    {
                        item.hideWnd();
                    }
                }
            }

            // Selection survives hide/show, and only the back button or discard clears it. So the
            // default tab with activity id 14 is applied only when nothing is selected.
            if (_m_wSelectTabWnd == null)
            {
                _selectTab(14);
            }
        }

        /// <summary>
        /// Clearing the selection here makes the next show pick the default tab again instead of
        /// keeping the last one.
        /// </summary>
        protected override void _afterClickBackBtn()
        {
            base._afterClickBackBtn();
            if (_m_wSelectTabWnd != null)
            {
                _m_wSelectTabWnd.setSelected(false);
                _m_wSelectTabWnd = null;
            }

            _hideAllPage();
        }

        protected override void _onHideWndMG()
        {
            ALMsgSys.UnregisterMsg(HotfixMsgType.GENERAL_RAMADAN_REFRESH_TAB, _onRefreshTab);
        }

        protected override void _onReset()
        {
        }

        /// <summary>
        /// Each page is discarded and its field nulled. The selected tab is deselected so that no
        /// stale reference is kept.
        /// </summary>
        protected override void _onDiscard()
        {
            if (_m_generalActivityLotteryPage != null)
            {
                _m_generalActivityLotteryPage.discard();
            }

            _m_generalActivityLotteryPage = null;
            if (_m_generalActivityLimitGiftPage != null)
            {
                _m_generalActivityLimitGiftPage.discard();
            }

            _m_generalActivityLimitGiftPage = null;
            if (_m_generalActivityFruitsPage != null)
            {
                _m_generalActivityFruitsPage.discard();
            }

            _m_generalActivityFruitsPage = null;
            if (_m_generalActivityTaskPage != null)
            {
                _m_generalActivityTaskPage.discard();
            }

            _m_generalActivityTaskPage = null;
            if (_m_wSelectTabWnd != null)
            {
                _m_wSelectTabWnd.setSelected(false);
                _m_wSelectTabWnd = null;
            }
        }

        // 从全服状态更改事件【立即跳转】过来，内部跳转活动子页
        private void _onRefreshTab(object[] _args)
        {
            // A missing, empty or null first argument ends the handler quietly.
            if (_args == null || _args.Length == 0 || _args[0] == null)
            {
                return;
            }

            var act_id = 0L;
            // Parsing `ToString()` accepts a boxed int, a boxed long or a numeric string. Anything
            // else is ignored without switching tabs.
            if (long.TryParse(_args[0].ToString(), out act_id))
            {
                _selectTab(act_id);
            }
        }

        protected override void _onWndInitDoneMG()
        {
            base._onWndInitDoneMG();
            transParent = base.wnd.GetSingleProperty("transParent") as RectTransform;
            monoTabList = (GGUIMonoCommonTab[]) base.wnd.GetMultipleProperty("monoTabList", typeof(GGUIMonoCommonTab));
            tabDataStr = base.wnd.GetSingleStringProperty("tabDataStr");

            // Both lists are rebuilt here. If a config check below fails, they stay empty or
            // partly filled, and no tabs get built.
            _m_tabDataList = new List<RamadanTabData>();
            _m_lTabWndList = new List<GUIRamadanTab>();

            // Each `;`-separated row must line up with one mono tab, so a count mismatch stops
            // init before any row is parsed.
            var split = tabDataStr.Split(';');
            if (split.Length != monoTabList.Length)
            {
                UnityEngine.Debug.LogError("页签配置错误");
                return;
            }

            foreach (var row in split)
            {
                var act_id = 0L;
                var data = row.Split(':');
                // A row needs exactly one `:` and a numeric id. For example, `12:pageA` passes,
                // while `pageA` or `x:pageA` logs an error and stops init.
                if (data.Length != 2 || !long.TryParse(data[0], out act_id))
                {
                    UnityEngine.Debug.LogError("页签配置错误");
                    return;
                }

                _m_tabDataList.Add(new RamadanTabData(act_id, data[1]));
            }

            // This can only differ if the loop above stopped early, so it repeats the count check
            // on the parsed data.
            if (_m_tabDataList.Count != monoTabList.Length)
            {
                // 数量不匹配
                Debug.LogError("活动tab数量与枚举数量不匹配");
                return;
            }

            // Tab i is paired with row i of the config, so the order in `tabDataStr` must match
            // the order of `monoTabList`.
            for (var i = 0; i < monoTabList.Length; i++)
            {
                var wnd = new GUIRamadanTab(monoTabList[i], _m_tabDataList[i].tabActivityId,
                    _m_tabDataList[i].tabPagePrefab);
                wnd.setSelected(false);
                // Tabs start deselected; every click goes through `_onTabSelect`, the same path
                // that `_selectTab` uses.
                wnd.onClickButton += _onTabSelect;
                _m_lTabWndList.Add(wnd);
            }
        }

        /// <summary>
        /// Linear search by activity id. The first matching tab wins, tabs with no widget are
        /// skipped, and an unknown id leaves the current selection as it is.
        /// </summary>
        private void _selectTab(long _activityId)
        {
            GUIRamadanTab wnd;
            for (var i = 0; i < _m_lTabWndList.Count; i++)
            {
                wnd = _m_lTabWndList[i];
                if (wnd == null || wnd.wnd == null)
                {
                    continue;
                }

                if (wnd.activityTypeId == _activityId)
                {
                    _onTabSelect(wnd);
                    return;
                }
            }
        }

        private void _onTabSelect(GUIRamadanTab _tabItemWnd)
        {
            // Clicking the tab that is already selected returns early, so its page is not hidden
            // and shown again.
            if (_tabItemWnd == null || _m_wSelectTabWnd == _tabItemWnd)
            {
                return;
            }

            //---------先取消上一个选择对象
            if (_m_wSelectTabWnd != null)
            {
                _m_wSelectTabWnd.setSelected(false);
            }

            _m_wSelectTabWnd = _tabItemWnd;
            if (_m_wSelectTabWnd != null)
            {
                _m_wSelectTabWnd.setSelected(true);
                _refreshTabView(_m_wSelectTabWnd);
            }
        }

        private void _refreshTabView(GUIRamadanTab _tabItemWnd)
        {
            if (_tabItemWnd == null)
            {
                return;
            }

            //关闭其他子界面
            _hideAllPage();
            //展示当前tab页签的活动
            var tabActivityId = _tabItemWnd.activityTypeId;
            // Only the activity id picks the page; the tab's name becomes the object name that the
            // page loads from the festival bundle.
            switch (tabActivityId)
            {
                case 12: // 抽奖
                    _showActivityLotteryPage(_tabItemWnd.objName);
                    break;
                case 13: // 任务
                    _showActivityTaskPage(_tabItemWnd.objName);
                    break;
                case 14: // 组合
                    _showActivityFruitsPage(_tabItemWnd.objName);
                    break;
                // Id 15 hides all pages and shows none, so the content area stays empty for that
                // tab.
                case 15:
                    break;
                case 16: // 礼包
                    _showActivityLimitGiftPage(_tabItemWnd.objName);
                    break;
            }
        }

        /// <summary>
        /// Hides every page that exists and leaves their loaded state as it is, so showing one
        /// again later skips the reload.
        /// </summary>
        private void _hideAllPage()
        {
            if (_m_generalActivityLotteryPage != null)
            {
                _m_generalActivityLotteryPage.hideWnd();
            }

            if (_m_generalActivityLimitGiftPage != null)
            {
                _m_generalActivityLimitGiftPage.hideWnd();
            }

            if (_m_generalActivityFruitsPage != null)
            {
                _m_generalActivityFruitsPage.hideWnd();
            }

            if (_m_generalActivityTaskPage != null)
            {
                _m_generalActivityTaskPage.hideWnd();
            }
        }

        /// <summary>
        /// The four show methods share one pattern. An already loaded page is simply shown.
        /// Otherwise a new page is created under `transParent` and loaded asynchronously.
        /// </summary>
        private void _showActivityLotteryPage(string _objName)
        {
            if (transParent == null)
            {
                return;
            }

            if (_m_generalActivityLotteryPage != null && _m_generalActivityLotteryPage.isLoaded)
            {
                _m_generalActivityLotteryPage.showWnd();
                return;
            }

            _m_generalActivityLotteryPage =
                new GUIWndGeneralActivityFood("gui/act/festival.unity3d", _objName, transParent);
            // Loading finishes later, so the page is shown only if tab 12 is still selected.
            // Switching tabs during the load keeps this page hidden.
            _m_generalActivityLotteryPage.load(() =>
            {
                if (_m_wSelectTabWnd != null && _m_wSelectTabWnd.activityTypeId == 12)
                {
                    _m_generalActivityLotteryPage.showWnd();
                }
            });
        }

        private void _showActivityFruitsPage(string _objName)
        {
            if (transParent == null)
            {
                return;
            }

            if (_m_generalActivityFruitsPage != null && _m_generalActivityFruitsPage.isLoaded)
            {
                _m_generalActivityFruitsPage.showWnd();
                return;
            }

            _m_generalActivityFruitsPage =
                new GUIWndGeneralActivityFruits("gui/act/festival.unity3d", _objName, transParent);
            // Same rule as the lottery page: the fruits page shows after loading only while the
            // tab with id 14 is selected.
            _m_generalActivityFruitsPage.load(() => { if (_m_wSelectTabWnd != null && _m_wSelectTabWnd.activityTypeId == 14) _m_generalActivityFruitsPage.showWnd(); });
        }

        private void _showActivityTaskPage(string _objName)
        {
            if (transParent == null)
            {
                return;
            }

            if (_m_generalActivityTaskPage != null && _m_generalActivityTaskPage.isLoaded)
            {
                _m_generalActivityTaskPage.showWnd();
                return;
            }

            _m_generalActivityTaskPage =
                new GUIWndGeneralActivityTask("gui/act/festival.unity3d", _objName, transParent);
            // The task page shows after loading only while the tab with id 13 is still selected.
            _m_generalActivityTaskPage.load(() => { if (_m_wSelectTabWnd != null && _m_wSelectTabWnd.activityTypeId == 13) _m_generalActivityTaskPage.showWnd(); });
        }

        private void _showActivityLimitGiftPage(string _objName)
        {
            if (transParent == null)
            {
                return;
            }

            if (_m_generalActivityLimitGiftPage != null && _m_generalActivityLimitGiftPage.isLoaded)
            {
                _m_generalActivityLimitGiftPage.showWnd();
                return;
            }

            _m_generalActivityLimitGiftPage =
                new GUIWndGeneralActivityLimitGift("gui/act/festival.unity3d", _objName, transParent);
            // The gift page shows after loading only while the tab with id 16 is still selected.
            _m_generalActivityLimitGiftPage.load(() => { if (_m_wSelectTabWnd != null && _m_wSelectTabWnd.activityTypeId == 16) _m_generalActivityLimitGiftPage.showWnd(); });
        }
    }
}

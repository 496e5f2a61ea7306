/*
 * Drives the necklace-making panel, which has four jewel tabs, a preview of the necklace the
 * selected jewel yields, and a build button. Init reads the widgets and four jewel IDs from the
 * window's properties and builds one jewel tab per toggle. Showing the window registers for the
 * got-necklace message and selects the component's default jewel. Selecting a tab stores its jewel
 * ID, fills the name, score and icon from the jewel, jewel_necklace and bag_item tables, and runs
 * a cost check on the next late update. The build button and the got-necklace handler both work
 * from that stored jewel ID and the reward data.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using WCGCommon;
using ALPackage;

namespace FENTEDOR.Hotfix
{
    /// <summary>
    /// 亲密度活动项链制作界面
    /// </summary>
    public class GUIWndIntimacyMakeNecklace : NPGGUIPrefabSubWndCustom
    {
        #region public成员

        public GameObject btnBuild;
        public TextEx texNecklaceName;
        public TextEx texScore;
        public RawImage imgNecklace;

        public GGUIMonoCommonTab[] togList;

        public int jewel1;
        public int jewel2;
        public int jewel3;
        public int jewel4;

        #endregion

        #region 私有成员

        /// <summary>
        /// Cached intimacy component; it is reassigned on each show and on each build click.
        /// </summary>
        private ActivityIntimacyComponent _m_cIntimacyComp;
        /// <summary>
        /// 项链图片
        /// </summary>
        private GGuiWndTexture _m_wNecklaceIconWnd;
        /// <summary>
        /// 页签列表
        /// </summary>
        private List<GUIWndIntimacyJewelTab> _m_lTabWndList;
        /// <summary>
        /// 选中页签
        /// </summary>
        private GUIWndIntimacyJewelTab _m_wSelectTabWnd;
        /// <summary>
        /// 当前选择的珠宝id
        /// </summary>
        private long _m_lCurSelectJewelId;

        #endregion

        #region 构造&初始化

        public GUIWndIntimacyMakeNecklace(string _monoAssetPath, string _monoObjName, Transform _parent)
            : base(_monoAssetPath, _monoObjName, _parent)
        {
        }

        protected override void _onShowWndMG()
        {
            // Registered on show and removed in _onHideWnd, so necklace messages are handled only
            // while the window is shown.
            ALMsgSys.RegisterMsg(HotfixMsgType.Intimacy_Get_Necklace, _onGetNecklace);

            _m_cIntimacyComp = ModelUtil.intimacyComponent;
            // If no tab carries the default jewel ID, no tab gets selected and the preview is not
            // refreshed.
            _m_lCurSelectJewelId = _m_cIntimacyComp.getDefaultSelectJewel();
            _selectTab(_m_lCurSelectJewelId);
        }

        protected override void _onHideWnd()
        {
            ALMsgSys.UnregisterMsg(HotfixMsgType.Intimacy_Get_Necklace, _onGetNecklace);
        }

        /// <summary>
        /// Reset only releases the texture held by the icon wrapper and keeps the wrapper for
        /// reuse; _onDiscard discards the wrapper itself.
        /// </summary>
        protected override void _onReset()
        {
            if (_m_wNecklaceIconWnd != null)
            {
                _m_wNecklaceIconWnd.discardTexture();
            }
        }

        protected override void _onDiscard()
        {
            // Undoes the build-button click binding made during init.
            ALUGUICommon.uncombineBtnClick(btnBuild, _onClickMake);

            if (_m_wNecklaceIconWnd != null)
            {
                _m_wNecklaceIconWnd.discard();
            }
            _m_wNecklaceIconWnd = null;
        }

        protected override void _onWndInitDoneMG()
        {
            base._onWndInitDoneMG();

            btnBuild = wnd.GetSingleProperty("btnBuild") as GameObject;
            texNecklaceName = wnd.GetSingleProperty("texNecklaceName") as TextEx;
            texScore = wnd.GetSingleProperty("texScore") as TextEx;
            imgNecklace = wnd.GetSingleProperty("imgNecklace") as RawImage;

            // The order of togList decides which tab gets which jewel: togList[i] pairs with the
            // i-th of jewel1 to jewel4.
            togList = (GGUIMonoCommonTab[])wnd.GetMultipleProperty("togList", typeof(GGUIMonoCommonTab));

            jewel1 = wnd.GetSingleIntProperty("jewel1");
            jewel2 = wnd.GetSingleIntProperty("jewel2");
            jewel3 = wnd.GetSingleIntProperty("jewel3");
            jewel4 = wnd.GetSingleIntProperty("jewel4");

            _m_wNecklaceIconWnd = new GGuiWndTexture(imgNecklace);

            MGUtil.combineBtnClick(btnBuild, _onClickMake, false);

            // The four IDs are matched to the toggles by index, so the window needs exactly four
            // toggles. With three toggles, for example, the count check fails and no tabs are
            // built.
            List<int> jewelIdList = new List<int> { jewel1, jewel2, jewel3, jewel4 };
            if (jewelIdList.Count != togList.Length)
            {
                Debug.LogError("GUIWndIntimacyMakeNecklace珍宝页签长度不一致");
                return;
            }

            _m_lTabWndList = new List<GUIWndIntimacyJewelTab>();
            if (togList != null)
            {
                GUIWndIntimacyJewelSelectTabMono monoTempData = null;
                GUIWndIntimacyJewelTab intimacyJewelTabTempWnd = null;
                for (int index = 0; index < togList.Length; index++)
                {
                    monoTempData = new GUIWndIntimacyJewelSelectTabMono(jewelIdList[index], togList[index]);
                    // Slots whose toggle is missing are skipped, so the tab list can hold fewer
                    // than four tabs, while the index passed to each tab still matches its toggle
                    // position.
                    if (monoTempData == null || monoTempData.monoTab == null)
                    {
                        continue;
                    }

                    intimacyJewelTabTempWnd = new GUIWndIntimacyJewelTab(monoTempData.monoTab, monoTempData.jewelId, index);
                    // Every tab starts unselected; the selected state is set only through
                    // _onTabSelect.
                    intimacyJewelTabTempWnd.setSelected(false);
                    intimacyJewelTabTempWnd.onClickButton += _onTabSelect;
                    _m_lTabWndList.Add(intimacyJewelTabTempWnd);
                }
            }
        }

        #endregion

        #region 界面UI刷新逻辑

        /// <summary>
        /// 刷新项链信息
        /// </summary>
        private void _refreshNecklace()
        {
            // The lookup chain runs from the jewel ID to its jewel row, then through necklace_id
            // to the jewel_necklace row, whose id is then the bag_item key for name and icon. A
            // missing row at any step logs an error and leaves the labels as they were.
            JewelRefObj jewelRef = HotfixRefdataCoreMgr.instance.jewelCore.getRef(_m_lCurSelectJewelId);
            if (jewelRef == null)
            {
                Debug.LogError("未找到jewel表数据id：" + _m_lCurSelectJewelId);
                return;
            }
            JewelNecklaceRefObj jewelNecklaceRef = HotfixRefdataCoreMgr.instance.jeweNecklaceCore.getRef(jewelRef.necklace_id);
            if (jewelNecklaceRef == null)
            {
                Debug.LogError("未找到jewel_necklace表数据id：" + jewelRef.necklace_id);
                return;
            }
            BagItemRefObj bagItemRef = GRefdataCoreMgr.instance.bagItemCore.getRef(jewelNecklaceRef.id, true);
            if (bagItemRef == null)
            {
                Debug.LogError("未找到bag_item表数据id：" + jewelNecklaceRef.id);
                return;
            }

            ALUGUICommon.setLabelTxt(texNecklaceName, bagItemRef.transName);
            // The score label shows the score of a single necklace from the jewel_necklace row.
            ALUGUICommon.setLabelTxt(texScore, WCGSingleton<TextTranslate>.instance.getLanguage("#1_score", jewelNecklaceRef.score));
            // When there is no icon texture, the image wrapper is neither shown nor updated, so
            // the icon of a previously selected necklace can remain.
            if (_m_wNecklaceIconWnd != null && bagItemRef.tex_icon != null)
            {
                _m_wNecklaceIconWnd.showWnd();
                _m_wNecklaceIconWnd.setTexture(bagItemRef.tex_icon);
            }
        }

        /// <summary>
        /// 选中页签
        /// </summary>
        /// <param name="_jewelId">页签对应珠宝id</param>
        private void _selectTab(long _jewelId)
        {
            GUIWndIntimacyJewelTab tempTabWnd = null;
            for (int index = 0; index < _m_lTabWndList.Count; index++)
            {
                tempTabWnd = _m_lTabWndList[index];
                // Tabs without a widget are skipped. The first tab whose JewelId matches goes
                // through the normal click path, and the search stops there.
                if (tempTabWnd == null || tempTabWnd.wnd == null)
                {
                    continue;
                }
                if (tempTabWnd.JewelId != _jewelId)
                {
                    continue;
                }
                _onTabSelect(tempTabWnd);
                break;
            }
        }

        #endregion

        #region 回调函数

        /// <summary>
        /// 点击页签
        /// </summary>
        /// <param name="_tabItemWnd">点击页签</param>
        private void _onTabSelect(GUIWndIntimacyJewelTab _tabItemWnd)
        {
            if (_tabItemWnd == null)
            {
                return;
            }
            // The previous tab is deselected before the new one is marked, so at most one tab is
            // ever in the selected state.
            if (_m_wSelectTabWnd != null)
            {
                _m_wSelectTabWnd.setSelected(false);
            }
            _m_wSelectTabWnd = _tabItemWnd;
            if (_m_wSelectTabWnd != null)
            {
                _m_wSelectTabWnd.setSelected(true);
                _m_lCurSelectJewelId = _tabItemWnd.JewelId;
                _refreshNecklace();
                // The cost check is deferred to the next late update with the info built now, so
                // it refers to the jewel chosen on this click even if another tab is picked before
                // it runs. Its result is not used here.
                NecklaceBatchMakeInfo info = new NecklaceBatchMakeInfo(_m_lCurSelectJewelId);
                MGTask.doInNextLateUpdate(() => {
                    NPGCommon.isItemEnough(info.CostInfo, true, true, null, null, null);
                });
            }
        }

        /// <summary>
        /// 点击打造项链
        /// </summary>
        private void _onClickMake(GameObject _go)
        {
            _m_cIntimacyComp = ModelUtil.intimacyComponent;
            NecklaceBatchMakeInfo info = new NecklaceBatchMakeInfo(_m_lCurSelectJewelId);
            // Stops before any request when the cost for the current jewel is not covered.
            if (!NPGCommon.isItemEnough(info.CostInfo, true, true, null, null, null))
            {
                return;
            }
            // When the remaining buyable count reaches the general batch limit, a batch dialog is
            // queued with the make-necklace text key; otherwise exactly one necklace is requested.
            // With a limit of 10, for example, 12 left opens the dialog and 3 left requests one.
            if (info.leftCanBuyNum >= GRefdataCoreMgr.instance.general.common_batch_buy_limit)
            {
                NPGUIQueueMgr.instance.AddNode(new GQueueAddNodeItemBatch(info, "#1_intimacy_activity_make_necklace"));
            }
            else
            {
                info.reqBatchDo(1);
            }
        }

        /// <summary>
        /// 获取到项链
        /// </summary>
        private void _onGetNecklace(params object[] _args)
        {
            // _args[0] is cast straight to the item info; a null item ends handling here.
            Common.Common_ItemInfo itemInfo = (Common.Common_ItemInfo)_args[0];
            if (itemInfo == null)
            {
                return;
            }
            JewelNecklaceRefObj jewelNecklaceRef = HotfixRefdataCoreMgr.instance.jeweNecklaceCore.getRef(itemInfo.getSubId());
            ConsortRefObj consortRef = null;
            if (HotfixAccountSettingMgr.instance.hotfixAccountSetting != null)
            {
                consortRef = GRefdataCoreMgr.instance.consortRefCore.getRef(HotfixAccountSettingMgr.instance.hotfixAccountSetting.intimacyActivitySelectConsortId, true);
            }
            // The reminder line that names the account's selected consort is empty when there is
            // no account setting or no consort row.
            string availableDesc = consortRef == null ? "" : WCGSingleton<TextTranslate>.instance.getLanguage("#1_intimacy_activity_get_necklace_remind", consortRef.transName);
            // Reward score is item count times the per-necklace score; 3 necklaces at 20 each give
            // 60. It is 0 when the necklace row is missing.
            long score = jewelNecklaceRef == null ? 0 : itemInfo.getCount() * jewelNecklaceRef.score;
            // The list is built in this order for the reward popup: item info, score, reminder
            // text.
            List<object> param = new List<object>();
            param.Add(itemInfo);
            param.Add(score);
            param.Add(availableDesc);
            NPGUIQueueMgr.instance.AddNode(new NPGGUICustomWndQueueNode("gui/act/common.unity3d", "win_get_activity_reward_score", EALUIWndLayer.EPOPUP, param));
        }

        #endregion
    }
}

/*
 * Drives a fruit-cutting activity window: an energy counter, an exchange panel whose visible group
 * follows an exchange state, a 3D showcase of the reward item, and a speech bubble with rotating
 * text. Showing the window binds buttons and bag and message listeners, starts a timer task for
 * the energy label, and runs _refreshWnd, which updates red-dot state and then the exchange view,
 * showcase and bubble. Hiding undoes every binding and stops both timer tasks. Bag changes to the
 * required exchange item, and messages 7012 and 7007, trigger a full refresh. Bubble text advances
 * in order on a self-rearming delay, and a click jumps to a random different message.
 */
using System.Collections.Generic;
using ALPackage;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

namespace FENTEDOR.Hotfix {
    public class GUIWndGeneralActivityGetConsortFruits : NPGGUIWndCustom {
        /// <summary>
        /// Activity id used for the status checks on both buttons and for the info popup queued on
        /// first entry.
        /// </summary>
        private const long EXCHANGE_ACTIVITY_ID = 14L;

        public GameObject btnCutFruit;
        public GameObject btnMarket;
        public TextEx txtPower;
        public GameObject btnNoKeepsakeExchange;
        public ImageMatGray imgKeepsake;
        public TextEx txtKeepsakeName;
        public GameObject btnHasKeepsakeExchange;
        public ImageMatGray imgConsort;
        public GGUIMonoCommonBodyTdShow monoConsortTDShow;
        public GameObject goBubble;
        public TextEx txtBubbleMessage;
        public GameObject goLeftBubbleShow;
        public GameObject goRightBubbleShow;
        public TextEx txtIsExchangeDes;
        // 未拥有旧道具材料并且材料不足
        public GameObject[] noKeepsakeItemNotEnoughShowGoList;
        // 未拥有旧道具材料并且材料足够
        public GameObject[] noKeepsakeItemEnoughShowGoList;
        // 拥有旧道具材料但未拥有新道具
        public GameObject[] hasKeepsakeNoConsortShowGoList;
        // 拥有新道具
        public GameObject[] hasConsortShowGoList;
        //  兑换进行中
        public GameObject[] isExchangeActivityShowGoList;
        // 兑换未开启
        public GameObject[] notExchangeActivityShowGoList;
        // 气泡刷新时间
        public float bubbleRefreshTime;

        /// <summary>
        /// Sprite wrapper around imgConsort; created in _onWndInitDoneMG only when the image was
        /// found, so every use here null-checks it.
        /// </summary>
        private GuiWndSprite _m_wConsortIcon = null;
        /// <summary>
        /// Sprite wrapper around imgKeepsake, created under the same rule as the consort icon.
        /// </summary>
        private GuiWndSprite _m_wKeepsakeIcon = null;
        /// <summary>
        /// Showcase window around monoConsortTDShow; also the source of the body camera in
        /// _refreshBubblePosition.
        /// </summary>
        private GGUIWndCommonBodyTdShow _m_wBodyAndBGWnd = null;
        /// <summary>
        /// Timer task that calls _refreshPower while the window is shown; replaced in
        /// _initUpdateTaskRed and cleared on hide and discard.
        /// </summary>
        private NPMonoTaskTimerAction _m_ftTimerTask;
        /// <summary>
        /// Delay task that calls _orderUpdateBubbleMessage; each bubble update rearms it, which
        /// makes the rotation loop.
        /// </summary>
        private NPMonoTaskTimerDelayAction _m_tBubbleRefreshTask;

        /// <summary>
        /// Index of the message shown before the current one; the random pick uses it to avoid
        /// repeating a message.
        /// </summary>
        private int _m_iPreBubbleInfoMesIndex;

        /// <summary>
        /// Index of the bubble message on screen; -1 means none yet, so the first ordered step
        /// gives (-1 + 1) % n = 0.
        /// </summary>
        private int _m_iNowBubbleInfoMesIndex;

        public GUIWndGeneralActivityGetConsortFruits(string _monoAssetPath, string _monoObjName, EALUIWndLayer _layer = EALUIWndLayer.REG_UI_SCREEN_CUSTOM_LAYER) : base(_monoAssetPath, _monoObjName, _layer) { }

        protected override void _onShowWnd(object _customParam) {
            // Sets the energy label at once instead of waiting for the first timer tick; if no CD
            // info exists the label is left as it was.
            var lazyCdInfo = NPPlayer.instance.lazyCdComp.getLazyCDInfo((int) ELazyCDType.ELazyCDType_Consort_CutFruit_Power);
            if (lazyCdInfo != null) {
                var nowCount = lazyCdInfo.Count;
                var maxCount = lazyCdInfo.MaxCount;
                ALUGUICommon.setLabelTxt(txtPower, WCGSingleton<TextTranslate>.instance.getLanguage($"{nowCount}/{maxCount}"));
            }

            MGUtil.combineBtnClick(btnCutFruit, _onBtnCutFruit, false);
            MGUtil.combineBtnClick(btnMarket, _onBtnMarket, false);
            MGUtil.combineBtnClick(btnHasKeepsakeExchange, _onExchangeBtnClick, false);
            MGUtil.combineBtnClick(btnNoKeepsakeExchange, _onExchangeBtnClick, false);
            MGUtil.combineBtnClick(monoConsortTDShow, _onTdShowGoClick, false);
            MGUtil.combineBtnClick(goBubble, _onBubbleClick, false);
            // All three bag messages share one handler, which ignores changes to items other than
            // the required exchange item.
            WinMsg.RegisterMsg(WinMsgType.EWMT_GET_ITEM, _onBagItemChg);
            WinMsg.RegisterMsg(WinMsgType.EWMT_UPDATE_ITEM, _onBagItemChg);
            WinMsg.RegisterMsg(WinMsgType.EWMT_REMOVE_ITEM, _onBagItemChg);
            // Both message ids refresh the whole window and ignore their payload; each
            // registration here has a matching unregister in _onHideWndMG.
            ALMsgSys.RegisterMsg(7012, _onReceiveWinMsg);
            ALMsgSys.RegisterMsg(7007, _onReceiveWinMsg);
            _initUpdateTaskRed();
            // Reset before _refreshWnd so the ordered bubble rotation starts at message 0.
            _m_iNowBubbleInfoMesIndex = _m_iPreBubbleInfoMesIndex = -1;

            // 第一次打开界面的时候
            if (HotfixData.instance.isFirstEnterExchangeCutFruit)
            {
                // The flag is cleared before the deferred check, so if the player is in the
                // tutorial at that moment the popup is skipped and not offered on a later show.
                HotfixData.instance.isFirstEnterExchangeCutFruit = false;
                // The tutorial state is read in the next LateUpdate, not at show time.
                MGTask.doInNextLateUpdate(()=>
                {
                    if (!WCGSingleton<MGGame>.instance.isInTutorial)
                    {
                        NPGUIQueueMgr.instance.AddNode(new GQueueCommonActivityInfo(EXCHANGE_ACTIVITY_ID));
                    }
                });
            }
            // Runs last, after the bubble indices are reset, because it may advance them through
            // _orderUpdateBubbleMessage.
            _refreshWnd();
        }

        protected override void _onHideWndMG() {
            // Timers are stopped first so no pending tick or bubble update runs against a hidden
            // window.
            _discardUpdateTask();
            _discardBubbleRefreshTask();
            if (_m_wConsortIcon != null) {
                _m_wConsortIcon.hideWnd();
            }

            if (_m_wKeepsakeIcon != null) {
                _m_wKeepsakeIcon.hideWnd();
            }

            if (_m_wBodyAndBGWnd != null) {
                _m_wBodyAndBGWnd.hideWnd();
            }

            ALUGUICommon.uncombineBtnClick(btnCutFruit, _onBtnCutFruit);
            ALUGUICommon.uncombineBtnClick(btnMarket, _onBtnMarket);
            ALUGUICommon.uncombineBtnClick(btnHasKeepsakeExchange, _onExchangeBtnClick);
            ALUGUICommon.uncombineBtnClick(btnNoKeepsakeExchange, _onExchangeBtnClick);
            ALUGUICommon.uncombineBtnClick(monoConsortTDShow, _onTdShowGoClick);
            ALUGUICommon.uncombineBtnClick(goBubble, _onBubbleClick);
            WinMsg.UnregisterMsg(WinMsgType.EWMT_GET_ITEM, _onBagItemChg);
            WinMsg.UnregisterMsg(WinMsgType.EWMT_UPDATE_ITEM, _onBagItemChg);
            WinMsg.UnregisterMsg(WinMsgType.EWMT_REMOVE_ITEM, _onBagItemChg);
            ALMsgSys.UnregisterMsg(7012, _onReceiveWinMsg);
            ALMsgSys.UnregisterMsg(7007, _onReceiveWinMsg);
        }

        /// <summary>
        /// Releases icon textures and resets the showcase but keeps the wrapper objects for reuse;
        /// _onDiscard is what drops them.
        /// </summary>
        protected override void _onReset() {
            if (_m_wConsortIcon != null) {
                _m_wConsortIcon.discardTexture();
            }

            if (_m_wKeepsakeIcon != null) {
                _m_wKeepsakeIcon.discardTexture();
            }

            if (_m_wBodyAndBGWnd != null) {
                _m_wBodyAndBGWnd.resetWnd();
            }
            _m_iNowBubbleInfoMesIndex = _m_iPreBubbleInfoMesIndex = -1;
        }

        /// <summary>
        /// Discards each sub-window and nulls its field, so later null checks skip them; both timer
        /// tasks are stopped as well.
        /// </summary>
        protected override void _onDiscard() {
            if (_m_wConsortIcon != null) {
                _m_wConsortIcon.discard();
            }

            _m_wConsortIcon = null;
            if (_m_wKeepsakeIcon != null) {
                _m_wKeepsakeIcon.discard();
            }

            _m_wKeepsakeIcon = null;
            if (_m_wBodyAndBGWnd != null) {
                _m_wBodyAndBGWnd.discard();
            }

            _m_wBodyAndBGWnd = null;
            _discardUpdateTask();
            _discardBubbleRefreshTask();
        }

        protected override void _onWndInitDoneMG() {
            base._onWndInitDoneMG();

            // Each field is looked up by property name; a missing property or a wrong type leaves
            // the field null through the as cast.
            btnCutFruit = wnd.GetSingleProperty("btnCutFruit") as GameObject;
            btnMarket = wnd.GetSingleProperty("btnMarket") as GameObject;
            txtPower = wnd.GetSingleProperty("txtPower") as TextEx;
            btnNoKeepsakeExchange = wnd.GetSingleProperty("btnNoKeepsakeExchange") as GameObject;
            imgKeepsake = wnd.GetSingleProperty("imgKeepsake") as ImageMatGray;
            txtKeepsakeName = wnd.GetSingleProperty("txtKeepsakeName") as TextEx;
            btnHasKeepsakeExchange = wnd.GetSingleProperty("btnHasKeepsakeExchange") as GameObject;
            imgConsort = wnd.GetSingleProperty("imgConsort") as ImageMatGray;
            monoConsortTDShow = wnd.GetSingleProperty("monoConsortTDShow") as GGUIMonoCommonBodyTdShow;
            goBubble = wnd.GetSingleProperty("goBubble") as GameObject;
            txtBubbleMessage = wnd.GetSingleProperty("txtBubbleMessage") as TextEx;
            goLeftBubbleShow = wnd.GetSingleProperty("goLeftBubbleShow") as GameObject;
            goRightBubbleShow = wnd.GetSingleProperty("goRightBubbleShow") as GameObject;
            txtIsExchangeDes = wnd.GetSingleProperty("txtIsExchangeDes") as TextEx;
            noKeepsakeItemNotEnoughShowGoList = (GameObject[]) wnd.GetMultipleProperty("noKeepsakeItemNotEnoughShowGoList", typeof(GameObject));
            noKeepsakeItemEnoughShowGoList = (GameObject[]) wnd.GetMultipleProperty("noKeepsakeItemEnoughShowGoList", typeof(GameObject));
            hasKeepsakeNoConsortShowGoList = (GameObject[]) wnd.GetMultipleProperty("hasKeepsakeNoConsortShowGoList", typeof(GameObject));
            hasConsortShowGoList = (GameObject[]) wnd.GetMultipleProperty("hasConsortShowGoList", typeof(GameObject));
            isExchangeActivityShowGoList = (GameObject[]) wnd.GetMultipleProperty("isExchangeActivityShowGoList", typeof(GameObject));
            notExchangeActivityShowGoList = (GameObject[]) wnd.GetMultipleProperty("notExchangeActivityShowGoList", typeof(GameObject));
            // Bubble delay; zero or negative values fall back to 10 in _initBubbleRefreshTask.
            bubbleRefreshTime = wnd.GetSingleFloatProperty("bubbleRefreshTime");
            if (imgConsort != null) {
                _m_wConsortIcon = new GuiWndSprite(imgConsort);
            }

            if (imgKeepsake != null) {
                _m_wKeepsakeIcon = new GuiWndSprite(imgKeepsake);
            }

            if (monoConsortTDShow != null) {
                _m_wBodyAndBGWnd = new GGUIWndCommonBodyTdShow(monoConsortTDShow);
            }
            _m_iNowBubbleInfoMesIndex = _m_iPreBubbleInfoMesIndex = -1;
        }

        private void _onBtnCutFruit(GameObject _go) {
            // 如果不在活动时间 就提示一下
            var commonActivityInfo = NPPlayer.instance.commonActivityComponent.getActivityInfo(EXCHANGE_ACTIVITY_ID);
            // Only the join status opens the game; the market button also accepts the cutting
            // status.
            if (commonActivityInfo == null || commonActivityInfo.ActivityStatus != EActivityStatus.activity_status_join) {
                _AT_AdditionUIScene<GUIAddSceneCenterTip>.instance.showTextTranslate("#1_activity_is_over");
                return;
            }
            NPGUIQueueMgr.instance.AddNode(new NPGGUICustomWndQueueNode(
                                               "gui/act/festival.unity3d",
                                               "win_activity_festival_gather_cut_fruit_game",
                                               EALUIWndLayer.REG_UI_SCREEN_CUSTOM_LAYER,
                                               null,
                                               0,
                                               () => {
                                                   // Re-reads the activity info when the delegate runs,
                                                   // rather than reusing the lookup above, and requests
                                                   // rank info only if the main ref is present.
                                                   var activityInfo = NPPlayer.instance.commonActivityComponent.getActivityInfo(EXCHANGE_ACTIVITY_ID);
                                                   if (activityInfo != null && activityInfo.ActivityMainRef != null) {
                                                       NPPlayer.instance.commonRankComp.reqSimpleRankInfo((int) activityInfo.ActivityMainRef.rank_id);
                                                   }
                                               },
                                               true,
                                               false,
                                               true,
                                               true
                                           ));
        }

        private void _onBtnMarket(GameObject _go) {
            // 如果不在活动兑换时间 提示
            var commonActivityInfo = NPPlayer.instance.commonActivityComponent.getActivityInfo(EXCHANGE_ACTIVITY_ID);
            // Accepts join or cutting. Example: with status cutting the market opens, while the
            // cut-fruit button shows the over tip.
            if (commonActivityInfo == null || (commonActivityInfo.ActivityStatus != EActivityStatus.activity_status_join && commonActivityInfo.ActivityStatus != EActivityStatus.activity_status_cutting)) {
                _AT_AdditionUIScene<GUIAddSceneCenterTip>.instance.showTextTranslate("#1_activity_is_over");
                return;
            }
            NPGUIQueueMgr.instance.AddNode(new NPGGUICustomWndQueueNode("gui/act/festival.unity3d", "win_activity_festival_gather_cut_fruit_make", EALUIWndLayer.REG_UI_SCREEN_CUSTOM_LAYER, null, 0, null, true, false, true, true));
        }

        #region 刷新倒计时相关

        /// <summary>
        /// Can be called repeatedly; nulling the field makes a second call do nothing.
        /// </summary>
        private void _discardUpdateTask() {
            if (_m_ftTimerTask != null) {
                _m_ftTimerTask.discard();
            }

            _m_ftTimerTask = null;
        }

        private void _initUpdateTaskRed() {
            // The old task is discarded first so showing the window again does not stack two timer
            // tasks.
            _discardUpdateTask();
            _m_ftTimerTask = NPMonoTaskTimerAction.makeFrameTask(_refreshPower, 1);
        }

        /// <summary>
        /// Repeats the label update from _onShowWnd on every timer tick and also refreshes the
        /// power red-dot limit, even when no CD info exists.
        /// </summary>
        private void _refreshPower() {
            var lazyCdInfo = NPPlayer.instance.lazyCdComp.getLazyCDInfo((int) ELazyCDType.ELazyCDType_Consort_CutFruit_Power);
            if (lazyCdInfo != null) {
                var nowCount = lazyCdInfo.Count;
                var maxCount = lazyCdInfo.MaxCount;
                ALUGUICommon.setLabelTxt(txtPower, WCGSingleton<TextTranslate>.instance.getLanguage($"{nowCount}/{maxCount}"));
            }

            // 刷新活动给别的界面用到的红点
            ModelUtil.generalFruitComponent.setPowerRedLimit();
        }

        #endregion

        #region 整体刷新界面

        private void _refreshWnd() {
            // 刷新红点
            ModelUtil.generalFruitComponent.refreshConsortExchangeRed();
            // true makes the full refresh redraw the showcase and restart the bubble rotation.
            _refreshIsExchange(true);
        }

        /// <summary>
        /// The config flag is_exchange picks between the two activity groups. Callers returning
        /// from a sub-window pass false, which leaves the showcase and the running bubble rotation
        /// untouched.
        /// </summary>
        private void _refreshIsExchange(bool _needRefreshTdShow) {
            if (HotfixRefdataCoreMgr.instance.fruitsGeneralCore.is_exchange) {
                ALUGUICommon.setGameObjEnable(isExchangeActivityShowGoList, true);
                ALUGUICommon.setGameObjEnable(notExchangeActivityShowGoList, false);
                if (_needRefreshTdShow) {
                    _refreshTDShow();
                    _orderUpdateBubbleMessage();
                }

                _refreshExchangeBtn();
                CommonItem showItem = HotfixRefdataCoreMgr.instance.fruitsGeneralCore.exchange_commonitem_show;
                CommonCostItem needItem = HotfixRefdataCoreMgr.instance.fruitsGeneralCore.exchange_commonitem;
                // The description is enabled and filled only when both config items exist;
                // otherwise its visibility is left as it was.
                if (showItem != null && needItem != null) {
                    ALUGUICommon.setGameObjEnable(txtIsExchangeDes, true);
                    ALUGUICommon.setLabelTxt(txtIsExchangeDes, WCGSingleton<TextTranslate>.instance.getLanguage("#1_activity_cut_fruit_tip_new", needItem.getItemName(), NPGCommon.getItemName(showItem)));
                }
            }
            else {
                ALUGUICommon.setGameObjEnable(isExchangeActivityShowGoList, false);
                ALUGUICommon.setGameObjEnable(notExchangeActivityShowGoList, true);
                ALUGUICommon.setGameObjEnable(txtIsExchangeDes, false);
            }
        }

        private void _refreshExchangeBtn() {
            CommonItem showItem = HotfixRefdataCoreMgr.instance.fruitsGeneralCore.exchange_commonitem_show;
            CommonCostItem needItem = HotfixRefdataCoreMgr.instance.fruitsGeneralCore.exchange_commonitem;
            CommonCostItem costItem = HotfixRefdataCoreMgr.instance.fruitsGeneralCore.exchange_cost_commonitem;
            // Returns before hiding any group, so with incomplete config the previously shown
            // state group stays visible.
            if (showItem == null || needItem == null || costItem == null) {
                return;
            }

            // All four state groups are hidden first so that only the group for the computed state
            // is shown; a state outside 1 to 4 leaves all of them hidden.
            ALUGUICommon.setGameObjEnable(hasConsortShowGoList, false);
            ALUGUICommon.setGameObjEnable(noKeepsakeItemNotEnoughShowGoList, false);
            ALUGUICommon.setGameObjEnable(noKeepsakeItemEnoughShowGoList, false);
            ALUGUICommon.setGameObjEnable(hasKeepsakeNoConsortShowGoList, false);

            // The state is computed from the three config items and the current fruit money;
            // states 4 and 3 show the reward head icon, and states 2 and 1 show the required
            // item's name and icon.
            switch (ExchangeState.getState(showItem, needItem, needItem, costItem, ModelUtil.generalFruitComponent.getMoney())) {
            case 4:
                ALUGUICommon.setGameObjEnable(hasConsortShowGoList, true);
                if (_m_wConsortIcon != null) {
                    _m_wConsortIcon.setTexture(HotfixNPGCommon.getHeadIcon(showItem));
                    _m_wConsortIcon.showWnd();
                }

                break;
            case 3:
                ALUGUICommon.setGameObjEnable(hasKeepsakeNoConsortShowGoList, true);
                if (_m_wConsortIcon != null) {
                    _m_wConsortIcon.setTexture(HotfixNPGCommon.getHeadIcon(showItem));
                    _m_wConsortIcon.showWnd();
                }

                break;
            case 2:
                ALUGUICommon.setGameObjEnable(noKeepsakeItemEnoughShowGoList, true);
                if (txtKeepsakeName != null) {
                    ALUGUICommon.setLabelTxt(txtKeepsakeName, needItem.getItemName());
                }

                if (_m_wKeepsakeIcon != null) {
                    _m_wKeepsakeIcon.setTexture(needItem.getItemIcon());
                    _m_wKeepsakeIcon.showWnd();
                }

                break;
            case 1:
                ALUGUICommon.setGameObjEnable(noKeepsakeItemNotEnoughShowGoList, true);
                if (txtKeepsakeName != null) {
                    ALUGUICommon.setLabelTxt(txtKeepsakeName, needItem.getItemName());
                }

                if (_m_wKeepsakeIcon != null) {
                    _m_wKeepsakeIcon.setTexture(needItem.getItemIcon());
                    _m_wKeepsakeIcon.showWnd();
                }

                break;
            }
        }

        /// <summary>
        /// Called through the get-consort window node; passing false refreshes red dots and the
        /// exchange panel without restarting the showcase or the bubble rotation.
        /// </summary>
        private void _onAdditionWndQuitRefresh() {
            ModelUtil.generalFruitComponent.refreshConsortExchangeRed();
            _refreshIsExchange(false);
        }

        private void _onExchangeBtnClick(GameObject _go) {
            CommonItem showItem = HotfixRefdataCoreMgr.instance.fruitsGeneralCore.exchange_commonitem_show;
            CommonCostItem needItem = HotfixRefdataCoreMgr.instance.fruitsGeneralCore.exchange_commonitem;
            CommonCostItem costItem = HotfixRefdataCoreMgr.instance.fruitsGeneralCore.exchange_cost_commonitem;
            if (showItem == null || needItem == null || costItem == null) {
                return;
            }

            // The state is recomputed at click time rather than taken from what is displayed, so a
            // bag change not yet drawn still picks the right action.
            switch (ExchangeState.getState(showItem, needItem, needItem, costItem, ModelUtil.generalFruitComponent.getMoney())) {
            case 4:
                // State 4 opens nothing and only shows a tip naming the reward item.
                _AT_AdditionUIScene<GUIAddSceneCenterTip>.instance.showTextInfo(WCGSingleton<TextTranslate>.instance.getLanguage("#1_consort_married_to_sb", NPGCommon.getItemName(showItem)));
                break;
            case 3:
                // State 3 queues the get-consort window on the max custom layer with
                // _onAdditionWndQuitRefresh as its delegate.
                NPGUIQueueMgr.instance.AddNode(new NPGGUICustomWndQueueNode("gui/act/festival.unity3d", "win_activity_festival_gather_cut_fruit_get_consort", EALUIWndLayer.REG_UI_SCREEN_MAX_CUSTOM_LAYER, null, 0, _onAdditionWndQuitRefresh, true, false, false, false));
                break;
            case 2:
            case 1:
                // States 2 and 1 share the get-item window, which is queued with no delegate.
                NPGUIQueueMgr.instance.AddNode(new NPGGUICustomWndQueueNode("gui/act/festival.unity3d", "win_activity_festival_gather_cut_fruit_get_item", EALUIWndLayer.REG_UI_SCREEN_MAX_CUSTOM_LAYER, null, 0, null, true, false, false, false));
                break;
            }
        }

        private void _onTdShowGoClick(GameObject _go) {
            CommonItem showItem = HotfixRefdataCoreMgr.instance.fruitsGeneralCore.exchange_commonitem_show;
            if (showItem == null) {
                return;
            }

            // Only Leader and Consort items open a preview; other item types do nothing on click.
            switch (showItem.itemType) {
            case CommonEnum.EItemType.EIT_Leader: // 道具是将灵球
                var hero = GRefdataCoreMgr.instance.heroRefCore.getRef(showItem.itemId);
                if (hero != null) {
                    NPGUIQueueMgr.instance.AddNode(new GQueueAddNodeHeroPreview(hero, false));
                    // The quit delegate redraws the showcase once the preview closes.
                    _AT_AdditionMainUIScene<GUIAddSceneHeroPreview>.instance.regQuitDelegate(_refreshTDShow);
                }

                return;
            case CommonEnum.EItemType.EIT_Consort: // 道具是情缘
                var cons = GRefdataCoreMgr.instance.consortRefCore.getRef(showItem.itemId);
                if (cons != null) {
                    NPGUIQueueMgr.instance.AddNode(new GQueueAddNodeLockConsortView(cons));
                    // Registers the same showcase redraw on the consort view; break and the Leader
                    // case's return end the method alike.
                    _AT_AdditionUIScene<GUIAddSceneLockConsortView>.instance.regQuitDelegate(_refreshTDShow);
                }

                break;
            }
        }

        private void _onBubbleClick(GameObject _go)
        {
            _randomUpdateBubbleMessage();
        }

        private void _onBagItemChg(params object[] objs) {
            // A null array gives a null Length, which is also not 1, so null and multi-argument
            // messages are ignored.
            if (objs?.Length != 1) {
                return;
            }

            BagItem data = null;
            if (objs[0] is BagItem) {
                data = objs[0] as BagItem;
            }

            if (data != null && data.itemData != null) {
                CommonCostItem needItem = HotfixRefdataCoreMgr.instance.fruitsGeneralCore.exchange_commonitem;
                if (needItem == null || needItem.item == null) {
                    return;
                }

                // Refreshes only when both the type and the sub-id match the required item.
                // Example: if the required item has id 5, a change to id 6 of the same type is
                // ignored.
                if (data.itemData.getItemType() == needItem.item.itemType && data.itemData.subId == needItem.item.itemId) {
                    _refreshWnd();
                }
            }
        }

        private void _onReceiveWinMsg(params object[] objs) {
            _refreshWnd();
        }

        // 刷新道具或者将灵球的展示的界面
        private void _refreshTDShow() {
            var showItem = HotfixRefdataCoreMgr.instance.fruitsGeneralCore.exchange_commonitem_show;
            if (_m_wBodyAndBGWnd != null && showItem != null) {
                _m_wBodyAndBGWnd.showWnd(HotfixNPGCommon.getTdShow(showItem));
            }
        }

        /// <summary>
        /// Only hides things: the bubble and the showcase when the reward, the body camera or the
        /// UI camera is missing, and the bubble alone for reward types other than Leader or
        /// Consort. For those two types the bubble's visibility is left unchanged.
        /// </summary>
        private void _refreshBubblePosition() {
            if (goBubble == null || goBubble.transform == null || goLeftBubbleShow == null || goRightBubbleShow == null) {
                return;
            }
            var showItem = HotfixRefdataCoreMgr.instance.fruitsGeneralCore.exchange_commonitem_show;
            var bodyCamera = _m_wBodyAndBGWnd.getCamera();
            var uiCamera = ((MGMainCameraMono) _AALMonoMain.instance).uiCamera;
            if (showItem == null || bodyCamera == null || uiCamera == null) {
                ALUGUICommon.setGameObjEnable(goBubble, false);
                if (_m_wBodyAndBGWnd != null) {
                    _m_wBodyAndBGWnd.hideWnd();
                }

                return;
            }

            switch (showItem.itemType) {
            case CommonEnum.EItemType.EIT_Leader:
            case CommonEnum.EItemType.EIT_Consort:
                break;
            default:
                ALUGUICommon.setGameObjEnable(goBubble, false);
                break;
            }
        }

        /// <summary>
        /// Maps a 3D point seen by the showcase camera onto the plane of _mappingTransform. Returns
        /// zero when the showcase camera is null.
        /// </summary>
        private Vector3 _getBubblePosition(Camera _showCaseCamera, Vector3 _tdPosition, RectTransform _mappingTransform) {
            if (_showCaseCamera == null) {
                return Vector3.zero;
            }

            // Viewport coordinates run from 0 to 1 across the showcase camera's view.
            Vector3 viewPortPos = _showCaseCamera.WorldToViewportPoint(_tdPosition);
            Vector3[] worldCorners = new Vector3[4];
            // Unity fills the corners in order bottom-left, top-left, top-right, bottom-right, so
            // indices 0 and 2 are opposite corners.
            _mappingTransform.GetWorldCorners(worldCorners);
            Vector2 screenCorners1 = RectTransformUtility.WorldToScreenPoint(WCGSingleton<MGGame>.instance.mainCamera.fullCanvas.worldCamera, worldCorners[0]);
            Vector2 screenCorners2 = RectTransformUtility.WorldToScreenPoint(WCGSingleton<MGGame>.instance.mainCamera.fullCanvas.worldCamera, worldCorners[2]);
            // Interpolates the viewport point across the rect's screen box. Example: corners (100,
            // 200) and (500, 600) with viewport (0.5, 0.25) give x = 400 * 0.5 + 100 = 300 and y =
            // 400 * 0.25 + 200 = 300.
            float x = (screenCorners2.x - screenCorners1.x) * viewPortPos.x + screenCorners1.x;
            float y = (screenCorners2.y - screenCorners1.y) * viewPortPos.y + screenCorners1.y;
            Vector3 rectPos = new Vector3(x, y, _mappingTransform.position.z);
            Vector3 pos = Vector3.zero;
            // Turns that screen point back into a world point on the rect's plane using the
            // full-canvas camera.
            RectTransformUtility.ScreenPointToWorldPointInRectangle(_mappingTransform, rectPos, WCGSingleton<MGGame>.instance.mainCamera.fullCanvas.worldCamera, out pos);
            return pos;
        }

        #endregion

        #region 浮窗刷新消息

        /// <summary>
        /// Each call replaces the pending delay, so a bubble click pushes the next automatic change
        /// a full interval past the click.
        /// </summary>
        private void _initBubbleRefreshTask() {
            _discardBubbleRefreshTask();
            var time = bubbleRefreshTime;
            if (time <= 0) {
                time = 10.0f;
            }

            _m_tBubbleRefreshTask = NPMonoTaskTimerDelayAction.makeFrameTask(_orderUpdateBubbleMessage, time);
        }

        /// <summary>
        /// Ends the bubble loop; called on hide and discard, and before each rearm.
        /// </summary>
        private void _discardBubbleRefreshTask() {
            if (_m_tBubbleRefreshTask != null) {
                _m_tBubbleRefreshTask.discard();
            }

            _m_tBubbleRefreshTask = null;
        }

        // 顺序刷新气泡
        private void _orderUpdateBubbleMessage() {
            _refreshBubblePosition();
            List<string> messageList = HotfixRefdataCoreMgr.instance.fruitsGeneralCore.exchange_bubble_list;
            // An empty or missing list returns before rearming, so the rotation stops until
            // something calls this again.
            if (messageList == null || messageList.Count == 0) {
                return;
            }

            _m_iPreBubbleInfoMesIndex = _m_iNowBubbleInfoMesIndex;
            // Steps through the list and wraps around. Example: with 3 messages the index goes -1
            // to 0, 0 to 1, 1 to 2, and 2 to 0.
            _m_iNowBubbleInfoMesIndex = (_m_iNowBubbleInfoMesIndex + 1) % messageList.Count;
            // C# % keeps the dividend's sign, so an index stored below -1 would come out negative;
            // the lower bound turns that into 0.
            if (_m_iNowBubbleInfoMesIndex < 0) {
                _m_iNowBubbleInfoMesIndex = 0;
            }
            else if (_m_iNowBubbleInfoMesIndex >= messageList.Count) {
                _m_iNowBubbleInfoMesIndex = messageList.Count - 1;
            }
            ALUGUICommon.setLabelTxt(txtBubbleMessage, WCGSingleton<TextTranslate>.instance.getLanguage(messageList[_m_iNowBubbleInfoMesIndex]));
            
            // Rearming here is what makes the ordered rotation repeat.
            _initBubbleRefreshTask();
        }
        
        // 随机刷新气泡
        private void _randomUpdateBubbleMessage()
        {
            _refreshBubblePosition();
            List<string> messageList = HotfixRefdataCoreMgr.instance.fruitsGeneralCore.exchange_bubble_list;
            if (messageList == null || messageList.Count == 0) {
                return;
            }

            // With one message there is nothing else to pick, so it is shown and the indices are
            // left unchanged.
            if (messageList.Count == 1) {
                ALUGUICommon.setLabelTxt(txtBubbleMessage, WCGSingleton<TextTranslate>.instance.getLanguage(messageList[0]));
                _initBubbleRefreshTask();
                return;
            }
            
            // The previous index is clamped into range; on the first click -1 becomes 0, so
            // message 0 is the one left out.
            _m_iPreBubbleInfoMesIndex = _m_iNowBubbleInfoMesIndex;
            if (_m_iPreBubbleInfoMesIndex < 0)
            {
                _m_iPreBubbleInfoMesIndex = 0;
            }
            else if (_m_iPreBubbleInfoMesIndex >= messageList.Count)
            {
                _m_iPreBubbleInfoMesIndex = messageList.Count - 1;
            }
            // The integer Random.Range excludes its upper bound, so this draws from 0 to n - 2,
            // one value fewer than the list has.
            _m_iNowBubbleInfoMesIndex = Random.Range(0, messageList.Count - 1);
            // Values at or above the previous index move up by one, which gives an even pick among
            // every index except the previous one. Example: n = 4 and previous 1, draws 0, 1 and 2
            // become 0, 2 and 3.
            if (_m_iNowBubbleInfoMesIndex >= _m_iPreBubbleInfoMesIndex)
            {
                _m_iNowBubbleInfoMesIndex = (_m_iNowBubbleInfoMesIndex + 1) % messageList.Count;
            }
            // The shift above tops out at n - 1, so the modulo never wraps, and these bounds do
            // not change a result drawn from a non-empty list.
            if (_m_iNowBubbleInfoMesIndex < 0) {
                _m_iNowBubbleInfoMesIndex = 0;
            }
            else if (_m_iNowBubbleInfoMesIndex >= messageList.Count) {
                _m_iNowBubbleInfoMesIndex = messageList.Count - 1;
            }
            ALUGUICommon.setLabelTxt(txtBubbleMessage, WCGSingleton<TextTranslate>.instance.getLanguage(messageList[_m_iNowBubbleInfoMesIndex]));
            
            _initBubbleRefreshTask();
        }
        #endregion
    }
}

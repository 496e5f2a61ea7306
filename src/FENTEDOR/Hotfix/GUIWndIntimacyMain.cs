/*
 * Runs the main window of the intimacy activity. The window shows the selected consort's model, a
 * stat and a chat bubble, a romantic progress bar, bracelet and necklace counts, and a row of
 * reward boxes. _onWndInitDoneMG binds the named widgets and button handlers once. _onShowWnd
 * registers for bag, activity and intimacy messages, loads the selected consort and redraws
 * everything through _refreshWnd; _onHideWndMG removes those registrations again. Giving a gift
 * happens in two steps: a click records the icon and score, clears a can-give flag and sends a
 * request, and the matching give message later restores the flag, flies a pooled icon to the
 * consort and plays a reaction chosen by score.
 */
using System;
using System.Collections.Generic;
using ALPackage;
using CommonEnum;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;
namespace FENTEDOR.Hotfix
{
    /// <summary>
    /// The constructor defaults the layer to POPUP. Every public widget field below is overwritten
    /// from the window's named properties in _onWndInitDoneMG, so values set on these fields before
    /// init do not survive.
    /// </summary>
    public class GUIWndIntimacyMain : NPGGUIWndCustom
    {
        /// <summary>
        /// Each widget field is read in _onWndInitDoneMG from a window property whose name string
        /// matches the field name. Renaming only the field leaves the lookup string unchanged.
        /// Renaming only the window property makes the field come back null.
        /// </summary>
        public UnityEngine.GameObject btnUseBracelet;

        public UnityEngine.GameObject btnUseNecklace;

        public global::TextEx texLoveProgress;

        public UnityEngine.GameObject btnGetIntimacyReward;

        public global::TextEx texBubble;

        public global::TextEx texBraceletCount;

        public UnityEngine.UI.Image imgBraceletIcon;

        public global::TextEx texNecklaceCount;

        public UnityEngine.UI.Image imgNecklaceIcon;

        /// <summary>
        /// When this is absent, no body window is built and _refreshConsort shows no model at all.
        /// </summary>
        public GGUIMonoCommonBodyTdShow monoConsortTDShow;

        public UnityEngine.UI.Image imgConsortPos;

        public global::TextEx texConsortName;

        public global::TextEx texIntimacy;

        public UnityEngine.GameObject goConsortName;

        public UnityEngine.GameObject goChatBubble;

        public UnityEngine.GameObject btnNoChooseConsort;

        public UnityEngine.GameObject btnChooseConsort;

        public UnityEngine.GameObject btnJewelStore;

        public UnityEngine.GameObject goTargetPos;

        /// <summary>
        /// Template handed to the giving-item pool. Each confirmed gift flies a pooled copy of it
        /// from the button to goTargetPos.
        /// </summary>
        public FENTEDOR.CustomUI.GUIMonoSkin prefabGivingItem;

        public UnityEngine.GameObject btnRewardPreview;

        public UnityEngine.UI.Slider sldLoveProgress;

        /// <summary>
        /// Anchor for the give effect. _playGiveSfx plays nothing when this is null or when
        /// sfxGiveId is not positive.
        /// </summary>
        public UnityEngine.RectTransform sfxGivePos;

        public UnityEngine.UI.Image imgIntimacy;

        /// <summary>
        /// Box i uses an animation clip named gift_(i+1); for example, index 0 uses gift_1 and
        /// index 4 uses gift_5. A box whose Animation or clip is missing is skipped rather than
        /// failing.
        /// </summary>
        public UnityEngine.Animation[] rewardBoxList;

        /// <summary>
        /// Actor shown when no consort is selected, or when the selected consort has no reference
        /// data. Read as an int property from the window.
        /// </summary>
        public int noChooseActor_mainId;

        public int noChooseActor_subId;

        public int sfxGiveId;

        /// <summary>
        /// Passes the asset path, object name and layer straight to the base window.
        /// </summary>
        public GUIWndIntimacyMain(string _monoAssetPath, string _monoObjName, ALPackage.EALUIWndLayer _layer = ALPackage.EALUIWndLayer.POPUP) : base(_monoAssetPath, _monoObjName, _layer)
        {
        }

        /// <summary>
        /// Runs on each show. Every handler registered here has a matching unregister in
        /// _onHideWndMG. A newly created delegate for the same method on the same instance compares
        /// equal to the registered one, which is what makes that removal work.
        /// </summary>
        protected override void _onShowWnd(object _customParam)
        {
            // Reports entry to event tracking with a fixed label string; the exit counterpart is
            // sent in _onHideWndMG.
            global::WCGSingleton<EvenTrackingListener>.instance.sendStepReport(global::HotFixEvenConst.INTIMACY_MAIN, "妙语连珠活动主窗口", true);
            global::WinMsg.RegisterMsg(global::WinMsgType.ACTIVITY_SOURCE_CHG, new global::BroadcastCallBack(this._onSourceChg));
            global::WinMsg.RegisterMsg(global::WinMsgType.CONSORT_INTIMACY_CHG, new global::BroadcastCallBack(this._onIntimacyChg));
            global::WinMsg.RegisterMsg(global::WinMsgType.BAG_ADD, new global::BroadcastCallBack(this._onBagItemChg));
            global::WinMsg.RegisterMsg(global::WinMsgType.BAG_CHANGE, new global::BroadcastCallBack(this._onBagItemChg));
            global::ALPackage.ALMsgSys.RegisterMsg(global::HotfixMsgType.Intimacy_Remove_Bracelete, new global::ALPackage.MsgRecAction(this._onRemoveBracelete));
            global::ALPackage.ALMsgSys.RegisterMsg(global::HotfixMsgType.Intimacy_Add_Reward_List, new global::ALPackage.MsgRecAction(this._onAddRewardList));
            global::ALPackage.ALMsgSys.RegisterMsg(global::HotfixMsgType.Intimacy_Remove_Reward_List, new global::ALPackage.MsgRecAction(this._onRemoveRewardList));
            global::ALPackage.ALMsgSys.RegisterMsg(global::HotfixMsgType.Intimacy_Update_Romantic, new global::ALPackage.MsgRecAction(this._onUpdateRomantic));
            global::ALPackage.ALMsgSys.RegisterMsg(global::HotfixMsgType.Intimacy_Give_Bracelet, new global::ALPackage.MsgRecAction(this._onGiveBracelet));
            global::ALPackage.ALMsgSys.RegisterMsg(global::HotfixMsgType.Intimacy_Give_Necklace, new global::ALPackage.MsgRecAction(this._onGiveNecklace));
            // _onHideWndMG discards and nulls the pool, so a later show finds it null and rebuilds
            // it here from the same prefab.
            if (this._m_cacheGivingItem == null)
            {
                this._m_cacheGivingItem = new GUIIntimacyGivingItemWndCache(0, 100);
                this._m_cacheGivingItem.init(this.prefabGivingItem);
            }

            // The selected consort id is kept in the account settings. When there are no settings,
            // no consort is loaded and the fallback actor is shown.
            if (HotfixAccountSettingMgr.instance.hotfixAccountSetting != null)
            {
                this._m_cConsortInfo = NPPlayer.instance.consortComp.getConsortInfo(HotfixAccountSettingMgr.instance.hotfixAccountSetting.intimacyActivitySelectConsortId);
            }
            else
            {
                this._m_cConsortInfo = null;
            }

            // Both give flags reopen on every show, so a request still unanswered when the window
            // was hidden does not keep the buttons locked.
            this._m_bCanGiveBracelet = true;
            this._m_bCanGiveNecklace = true;
            // The session flag is cleared before the deferred work, so the info popup is offered
            // at most once per session. If a tutorial is running when the next late update comes,
            // the popup is skipped and, with the flag already cleared, is not offered again.
            if (HotfixData.instance.isFirstEnterIntimacy)
            {
                HotfixData.instance.isFirstEnterIntimacy = false;
                MGTask.doInNextLateUpdate(() =>
                {
                    if (!global::WCGSingleton<MGGame>.instance.isInTutorial)
                    {
                        NPGUIQueueMgr.instance.AddNode(new GQueueCommonActivityInfo(HotfixConst.INTIMACY_ACTIVITY_ID));
                    }

                    return;
                });
            }

            // The redraw comes last because _refreshConsort reads _m_cConsortInfo and the give
            // flags have to be set first.
            this._refreshWnd();
            return;
        }

        /// <summary>
        /// Tears down per-show state: the give effect, the model window, the gift pool and any
        /// voice clips still playing. Then it removes every handler that _onShowWnd added.
        /// </summary>
        protected override void _onHideWndMG()
        {
            global::WCGSingleton<EvenTrackingListener>.instance.sendStepReport(global::HotFixEvenConst.INTIMACY_MAIN_CLOSE, "妙语连珠活动主窗口退出", true);
            if (this._m_sfxGive != null)
            {
                this._m_sfxGive.discard();
            }

            this._m_sfxGive = null;
            if (this._m_wBodyAndBGWnd != null)
            {
                this._m_wBodyAndBGWnd.hideWnd();
            }

            if (this._m_cacheGivingItem != null)
            {
                this._m_cacheGivingItem.discard();
            }

            this._m_cacheGivingItem = null;
            // Stops clips started by _playAudio so voice lines do not keep playing after the
            // window closes.
            this._stopAllAudio();
            global::WinMsg.UnregisterMsg(global::WinMsgType.ACTIVITY_SOURCE_CHG, new global::BroadcastCallBack(this._onSourceChg));
            global::WinMsg.UnregisterMsg(global::WinMsgType.CONSORT_INTIMACY_CHG, new global::BroadcastCallBack(this._onIntimacyChg));
            global::WinMsg.UnregisterMsg(global::WinMsgType.BAG_ADD, new global::BroadcastCallBack(this._onBagItemChg));
            global::WinMsg.UnregisterMsg(global::WinMsgType.BAG_CHANGE, new global::BroadcastCallBack(this._onBagItemChg));
            global::ALPackage.ALMsgSys.UnregisterMsg(global::HotfixMsgType.Intimacy_Remove_Bracelete, new global::ALPackage.MsgRecAction(this._onRemoveBracelete));
            global::ALPackage.ALMsgSys.UnregisterMsg(global::HotfixMsgType.Intimacy_Add_Reward_List, new global::ALPackage.MsgRecAction(this._onAddRewardList));
            global::ALPackage.ALMsgSys.UnregisterMsg(global::HotfixMsgType.Intimacy_Remove_Reward_List, new global::ALPackage.MsgRecAction(this._onRemoveRewardList));
            global::ALPackage.ALMsgSys.UnregisterMsg(global::HotfixMsgType.Intimacy_Update_Romantic, new global::ALPackage.MsgRecAction(this._onUpdateRomantic));
            global::ALPackage.ALMsgSys.UnregisterMsg(global::HotfixMsgType.Intimacy_Give_Bracelet, new global::ALPackage.MsgRecAction(this._onGiveBracelet));
            global::ALPackage.ALMsgSys.UnregisterMsg(global::HotfixMsgType.Intimacy_Give_Necklace, new global::ALPackage.MsgRecAction(this._onGiveNecklace));
            return;
        }

        /// <summary>
        /// Frees the textures held by the four sprite wrappers and resets the model window, but
        /// keeps the wrapper objects for reuse. They are destroyed only in _onDiscard.
        /// </summary>
        protected override void _onReset()
        {
            if (this._m_wBraceletIconWnd != null)
            {
                this._m_wBraceletIconWnd.discardTexture();
            }

            if (this._m_wNecklaceIconWnd != null)
            {
                this._m_wNecklaceIconWnd.discardTexture();
            }

            if (this._m_wConsortPosWnd != null)
            {
                this._m_wConsortPosWnd.discardTexture();
            }

            if (this._m_wIntimacyWnd != null)
            {
                this._m_wIntimacyWnd.discardTexture();
            }

            if (this._m_wBodyAndBGWnd != null)
            {
                this._m_wBodyAndBGWnd.resetWnd();
            }

            return;
        }

        /// <summary>
        /// Final teardown. It stops audio, then discards and nulls the effect, the sprite wrappers,
        /// the model window and the pool. Last, it detaches the click handlers wired in
        /// _onWndInitDoneMG.
        /// </summary>
        protected override void _onDiscard()
        {
            this._stopAllAudio();
            if (this._m_sfxGive != null)
            {
                this._m_sfxGive.discard();
            }

            this._m_sfxGive = null;
            if (this._m_wBraceletIconWnd != null)
            {
                this._m_wBraceletIconWnd.discard();
            }

            this._m_wBraceletIconWnd = null;
            if (this._m_wNecklaceIconWnd != null)
            {
                this._m_wNecklaceIconWnd.discard();
            }

            this._m_wNecklaceIconWnd = null;
            if (this._m_wConsortPosWnd != null)
            {
                this._m_wConsortPosWnd.discard();
            }

            this._m_wConsortPosWnd = null;
            if (this._m_wIntimacyWnd != null)
            {
                this._m_wIntimacyWnd.discard();
            }

            this._m_wIntimacyWnd = null;
            if (this._m_wBodyAndBGWnd != null)
            {
                this._m_wBodyAndBGWnd.discard();
            }

            this._m_wBodyAndBGWnd = null;
            if (this._m_cacheGivingItem != null)
            {
                this._m_cacheGivingItem.discard();
            }

            this._m_cacheGivingItem = null;
            // Detaching needs the same methods that were combined at init. Both consort buttons
            // share _onClickChooseConsort, so each is detached separately.
            global::ALPackage.ALUGUICommon.uncombineBtnClick(this.btnChooseConsort, new System.Action<UnityEngine.GameObject>(this._onClickChooseConsort));
            global::ALPackage.ALUGUICommon.uncombineBtnClick(this.btnNoChooseConsort, new System.Action<UnityEngine.GameObject>(this._onClickChooseConsort));
            global::ALPackage.ALUGUICommon.uncombineBtnClick(this.btnUseBracelet, new System.Action<UnityEngine.GameObject>(this._onClickUseBraceletButton));
            global::ALPackage.ALUGUICommon.uncombineBtnClick(this.btnUseNecklace, new System.Action<UnityEngine.GameObject>(this._onClickUseNecklaceButton));
            global::ALPackage.ALUGUICommon.uncombineBtnClick(this.btnGetIntimacyReward, new System.Action<UnityEngine.GameObject>(this._onClickGetRewardButton));
            global::ALPackage.ALUGUICommon.uncombineBtnClick(this.btnJewelStore, new System.Action<UnityEngine.GameObject>(this._onClickJewelStore));
            global::ALPackage.ALUGUICommon.uncombineBtnClick(this.btnRewardPreview, new System.Action<UnityEngine.GameObject>(this._onClickRewardPreview));
            return;
        }

        /// <summary>
        /// Runs once after the window's widgets exist. The base init runs first, then each field is
        /// read by name, the wrappers and the pool are created, and the buttons are wired.
        /// </summary>
        protected override void _onWndInitDoneMG()
        {
            base._onWndInitDoneMG();
            this.btnUseBracelet = this.wnd.GetSingleProperty("btnUseBracelet") as GameObject;
            this.btnUseNecklace = this.wnd.GetSingleProperty("btnUseNecklace") as GameObject;
            this.texLoveProgress = this.wnd.GetSingleProperty("texLoveProgress") as global::TextEx;
            this.btnGetIntimacyReward = this.wnd.GetSingleProperty("btnGetIntimacyReward") as GameObject;
            this.texBubble = this.wnd.GetSingleProperty("texBubble") as global::TextEx;
            this.texBraceletCount = this.wnd.GetSingleProperty("texBraceletCount") as global::TextEx;
            this.imgBraceletIcon = this.wnd.GetSingleProperty("imgBraceletIcon") as Image;
            this.texNecklaceCount = this.wnd.GetSingleProperty("texNecklaceCount") as global::TextEx;
            this.imgNecklaceIcon = this.wnd.GetSingleProperty("imgNecklaceIcon") as Image;
            this.monoConsortTDShow = this.wnd.GetSingleProperty("monoConsortTDShow") as GGUIMonoCommonBodyTdShow;
            this.imgConsortPos = this.wnd.GetSingleProperty("imgConsortPos") as Image;
            this.texConsortName = this.wnd.GetSingleProperty("texConsortName") as global::TextEx;
            this.texIntimacy = this.wnd.GetSingleProperty("texIntimacy") as global::TextEx;
            this.goConsortName = this.wnd.GetSingleProperty("goConsortName") as GameObject;
            this.goChatBubble = this.wnd.GetSingleProperty("goChatBubble") as GameObject;
            this.btnNoChooseConsort = this.wnd.GetSingleProperty("btnNoChooseConsort") as GameObject;
            this.btnChooseConsort = this.wnd.GetSingleProperty("btnChooseConsort") as GameObject;
            this.btnJewelStore = this.wnd.GetSingleProperty("btnJewelStore") as GameObject;
            this.goTargetPos = this.wnd.GetSingleProperty("goTargetPos") as GameObject;
            this.prefabGivingItem = this.wnd.GetSingleProperty("prefabGivingItem") as FENTEDOR.CustomUI.GUIMonoSkin;
            this.btnRewardPreview = this.wnd.GetSingleProperty("btnRewardPreview") as GameObject;
            this.sldLoveProgress = this.wnd.GetSingleProperty("sldLoveProgress") as UnityEngine.UI.Slider;
            this.sfxGivePos = this.wnd.GetSingleProperty("sfxGivePos") as UnityEngine.RectTransform;
            this.imgIntimacy = this.wnd.GetSingleProperty("imgIntimacy") as UnityEngine.UI.Image;
            // The boxes arrive as an array in the order stored on the window, and that order is
            // the order in which boxes fill as rewards accumulate.
            this.rewardBoxList = this.wnd.GetMultipleProperty("rewardBoxList", typeof(UnityEngine.Animation)) as UnityEngine.Animation[];
            this.noChooseActor_mainId = this.wnd.GetSingleIntProperty("noChooseActor_mainId");
            this.noChooseActor_subId = this.wnd.GetSingleIntProperty("noChooseActor_subId");
            this.sfxGiveId = this.wnd.GetSingleIntProperty("sfxGiveId");
            // The model window is optional, and every later use of _m_wBodyAndBGWnd checks it for
            // null.
            if (null != monoConsortTDShow)
            {
                this._m_wBodyAndBGWnd = new GGUIWndCommonBodyTdShow(this.monoConsortTDShow);
            }

            this._m_wBraceletIconWnd = new GuiWndSprite(this.imgBraceletIcon);
            this._m_wNecklaceIconWnd = new GuiWndSprite(this.imgNecklaceIcon);
            this._m_wConsortPosWnd = new GuiWndSprite(this.imgConsortPos);
            this._m_wIntimacyWnd = new GuiWndSprite(this.imgIntimacy);
            // Pool for the flying gift icons, filled from prefabGivingItem.
            this._m_cacheGivingItem = new GUIIntimacyGivingItemWndCache(1, 100);
            this._m_cacheGivingItem.init(this.prefabGivingItem);
            MGUtil.combineBtnClick(this.btnChooseConsort, new System.Action<UnityEngine.GameObject>(this._onClickChooseConsort), false);
            MGUtil.combineBtnClick(this.btnNoChooseConsort, new System.Action<UnityEngine.GameObject>(this._onClickChooseConsort), false);
            MGUtil.combineBtnClick(this.btnUseBracelet, new System.Action<UnityEngine.GameObject>(this._onClickUseBraceletButton), false);
            MGUtil.combineBtnClick(this.btnUseNecklace, new System.Action<UnityEngine.GameObject>(this._onClickUseNecklaceButton), false);
            MGUtil.combineBtnClick(this.btnGetIntimacyReward, new System.Action<UnityEngine.GameObject>(this._onClickGetRewardButton), false);
            MGUtil.combineBtnClick(this.btnJewelStore, new System.Action<UnityEngine.GameObject>(this._onClickJewelStore), false);
            MGUtil.combineBtnClick(this.btnRewardPreview, new System.Action<UnityEngine.GameObject>(this._onClickRewardPreview), false);
            // These lists are created only here. The necklace refresh and the audio methods assume
            // init has run before any show or message reaches them.
            this._m_lNecklaceList = new List<BagItem>();
            this._m_lAudioIdList = new List<long>();
            return;
        }

        /// <summary>
        /// Full redraw of the window. If the intimacy component is not initialised, it logs an
        /// error and returns, leaving every widget as it was.
        /// </summary>
        private void _refreshWnd()
        {
            if (!ModelUtil.intimacyComponent.isInited)
            {
                global::Debug.LogError("ActivityIntimacyComponent is not inited");
                return;
            }

            // "normal" draws from the idle lines. "gift" is used in _onAddRewardList after a new
            // box fills.
            this._refreshChat("normal");
            this._refreshRomanticValue();
            this._refreshBraceletCount();
            this._refreshNecklaceCount();
            this._refreshConsort();
            this._refreshRewardBoxList();
            return;
        }

        /// <summary>
        /// Shows or hides the choose button, the name and the bubble depending on whether a consort
        /// is selected. It also picks the actor to display and passes it to the model window.
        /// </summary>
        private void _refreshConsort()
        {
            global::GActorIndex td_show;
            if (this._m_cConsortInfo == null)
            {
                global::ALPackage.ALUGUICommon.setGameObjEnable(this.btnNoChooseConsort, true);
                global::ALPackage.ALUGUICommon.setGameObjEnable(this.goConsortName, false);
                global::ALPackage.ALUGUICommon.setGameObjEnable(this.goChatBubble, false);
                td_show = new global::GActorIndex(this.noChooseActor_mainId, this.noChooseActor_subId);
            }
            else
            {
                global::ALPackage.ALUGUICommon.setGameObjEnable(this.btnNoChooseConsort, false);
                global::ALPackage.ALUGUICommon.setGameObjEnable(this.goConsortName, true);
                global::ALPackage.ALUGUICommon.setGameObjEnable(this.goChatBubble, true);
                // A selected consort without reference data still shows its name and bubble, but
                // with the fallback actor.
                if (this._m_cConsortInfo.consortRefObj == null)
                {
                    td_show = new global::GActorIndex(this.noChooseActor_mainId, this.noChooseActor_subId);
                }
                else
                {
                    td_show = this._m_cConsortInfo.consortRefObj.td_show;
                }

                this._refreshConsortInfo();
            }

            if (this._m_wBodyAndBGWnd != null)
            {
                // Only td_show and the final flag are supplied; every other argument is passed as
                // null.
                this._m_wBodyAndBGWnd.showWnd(td_show, null, null, null, null, null, true);
            }

            return;
        }

        /// <summary>
        /// Returns at once without a consort. Otherwise it shows the consort's crown icon, then one
        /// stat chosen by configuration, then the translated name.
        /// </summary>
        private void _refreshConsortInfo()
        {
            if (this._m_cConsortInfo == null)
            {
                return;
            }

            if (this._m_wConsortPosWnd != null)
            {
                this._m_wConsortPosWnd.showWnd();
                this._m_wConsortPosWnd.setTexture(this._m_cConsortInfo.CurConsortPosInfo.crown_icon);
            }

            // The configured string decides which consort stat and which CONSORT_ATTRIBUTE icon id
            // are shown: CHARM 4, INTIMACY 1, EXPERIENCE 3, EXP 2. Any other value, null included,
            // goes to default, which hides the icon and clears the text.
            switch (HotfixRefdataCoreMgr.instance.intimacyGeneralCore.romantic_standard_add_item_type)
            {
                case "CHARM":
                {
                    if (this._m_wIntimacyWnd != null)
                    {
                        this._m_wIntimacyWnd.showWnd();
                        this._m_wIntimacyWnd.setTexture(NPGCommon.getItemIcon(CommonEnum.EItemType.CONSORT_ATTRIBUTE, 4L));
                    }

                    global::ALPackage.ALUGUICommon.setLabelTxt(this.texIntimacy, this._m_cConsortInfo.charm);
                    break;
                }

                case "INTIMACY":
                {
                    if (this._m_wIntimacyWnd != null)
                    {
                        this._m_wIntimacyWnd.showWnd();
                        this._m_wIntimacyWnd.setTexture(NPGCommon.getItemIcon(CommonEnum.EItemType.CONSORT_ATTRIBUTE, 1L));
                    }

                    global::ALPackage.ALUGUICommon.setLabelTxt(this.texIntimacy, this._m_cConsortInfo.Intimacy);
                    break;
                }

                case "EXPERIENCE":
                {
                    if (this._m_wIntimacyWnd != null)
                    {
                        this._m_wIntimacyWnd.showWnd();
                        this._m_wIntimacyWnd.setTexture(NPGCommon.getItemIcon(CommonEnum.EItemType.CONSORT_ATTRIBUTE, 3L));
                    }

                    // Experience and exp are formatted with ToLargeString, while charm and
                    // intimacy are passed to the label unformatted.
                    global::ALPackage.ALUGUICommon.setLabelTxt(this.texIntimacy, this._m_cConsortInfo.Experience.ToLargeString());
                    break;
                }

                case "EXP":
                {
                    if (this._m_wIntimacyWnd != null)
                    {
                        this._m_wIntimacyWnd.showWnd();
                        this._m_wIntimacyWnd.setTexture(NPGCommon.getItemIcon(CommonEnum.EItemType.CONSORT_ATTRIBUTE, 2L));
                    }

                    global::ALPackage.ALUGUICommon.setLabelTxt(this.texIntimacy, this._m_cConsortInfo.ConsortExp.ToLargeString());
                    break;
                }

                default:
                {
                    if (this._m_wIntimacyWnd != null)
                    {
                        this._m_wIntimacyWnd.hideWnd();
                    }

                    global::ALPackage.ALUGUICommon.setLabelTxt(this.texIntimacy, "");
                    break;
                }
            }

            // The name falls back to an empty string when the consort has no reference data.
            global::ALPackage.ALUGUICommon.setLabelTxt(this.texConsortName, this._m_cConsortInfo.consortRefObj != null ? this._m_cConsortInfo.consortRefObj.transName : "");
            return;
        }

        /// <summary>
        /// Picks a random dialog line for the bubble, keeping only entries whose type is null or
        /// equals _type. Untyped entries are therefore eligible for every call. The filtering works
        /// on a copy of refList, so the table itself is never modified.
        /// </summary>
        private void _refreshChat(string _type)
        {
            List<IntimacyConsortDlgObj> _temp_lIntimacyConsortDlgObjList = new List<IntimacyConsortDlgObj>();
            _temp_lIntimacyConsortDlgObjList.AddRange(HotfixRefdataCoreMgr.instance.IntimacyConsortDlgCore.refList);
            // With an empty table the bubble is cleared.
            if (_temp_lIntimacyConsortDlgObjList.Count == 0)
            {
                global::ALPackage.ALUGUICommon.setLabelTxt(this.texBubble, "");
                return;
            }

            // Walks backwards so that each removal does not shift entries still to be checked. For
            // example, types [normal, gift, null] with _type "gift" leave [gift, null].
            for (int i = _temp_lIntimacyConsortDlgObjList.Count - 1; i >= 0; i--)
            {
                if (_temp_lIntimacyConsortDlgObjList[i].type != null && !_temp_lIntimacyConsortDlgObjList[i].type.Equals(_type))
                {
                    _temp_lIntimacyConsortDlgObjList.Remove(_temp_lIntimacyConsortDlgObjList[i]);
                }
            }

            // A null pick leaves the bubble empty; otherwise the entry's dlg key is translated for
            // display.
            IntimacyConsortDlgObj _temp_randomRef = _temp_lIntimacyConsortDlgObjList.GetRandomItem();
            global::ALPackage.ALUGUICommon.setLabelTxt(this.texBubble, _temp_randomRef != null ? global::WCGSingleton<global::TextTranslate>.instance.getLanguage(_temp_randomRef.dlg) : "");
            return;
        }

        /// <summary>
        /// Shows progress toward the next gift as RomanticValue modulo give_gift_need_romantic. For
        /// example, a value of 250 with a threshold of 100 shows "50/100" and sets the slider to 50
        /// out of 100. The threshold must be nonzero, because % by zero on long throws.
        /// </summary>
        private void _refreshRomanticValue()
        {
            long _temp_loveTriggerVal = HotfixRefdataCoreMgr.instance.intimacyGeneralCore.give_gift_need_romantic;
            global::ALPackage.ALUGUICommon.setLabelTxt(this.texLoveProgress, string.Format("{0}/{1}", (ModelUtil.intimacyComponent.RomanticValue % _temp_loveTriggerVal), _temp_loveTriggerVal));
            if (this.sldLoveProgress != null)
            {
                this.sldLoveProgress.minValue = 0f;
                this.sldLoveProgress.maxValue = (float)_temp_loveTriggerVal;
                this.sldLoveProgress.value = (float)(ModelUtil.intimacyComponent.RomanticValue % _temp_loveTriggerVal);
            }

            return;
        }

        /// <summary>
        /// The label shows the bracelet count over a fixed 1. The top bracelet becomes the one the
        /// next click gives. _m_NowUseBraceletInfo is assigned only inside the wrapper check, so it
        /// depends on _m_wBraceletIconWnd having been built at init.
        /// </summary>
        private void _refreshBraceletCount()
        {
            global::ALPackage.ALUGUICommon.setLabelTxt(this.texBraceletCount, string.Format("{0}/1", ModelUtil.intimacyComponent.getBraceletCount()));
            if (this._m_wBraceletIconWnd != null)
            {
                this._m_wBraceletIconWnd.showWnd();
                this._m_NowUseBraceletInfo = ModelUtil.intimacyComponent.getTopBracelet();
                // With no bracelet, the lowest-grade bracelet's icon is shown as a placeholder.
                // _m_NowUseBraceletInfo stays null, which makes the give button open the
                // not-enough prompt.
                this._m_wBraceletIconWnd.setTexture(this._m_NowUseBraceletInfo != null ? this._m_NowUseBraceletInfo.icon : this._findWorstBraceletIcon());
            }

            return;
        }

        /// <summary>
        /// Rebuilds the list of owned necklaces by walking every necklace reference and looking
        /// each id up in the bag. After sorting, index 0 is the necklace the next click gives, or
        /// null if none is held.
        /// </summary>
        private void _refreshNecklaceCount()
        {
            this._m_lNecklaceList.Clear();
            long _temp_total = 0;
            // The lambda adds to the captured _temp_total, and skips entries missing from the bag
            // or with zero count. For example, two necklace kinds held 3 and 1 times give a total
            // of 4 and the label "4/1".
            HotfixRefdataCoreMgr.instance.jeweNecklaceCore.dealAllRef((JewelNecklaceRefObj _refObj) =>
            {
                BagItem _temp_item = NPPlayer.instance.bagComp.GetItem(_refObj.id, false);
                if (_temp_item != null && _temp_item.count > 0)
                {
                    this._m_lNecklaceList.Add(_temp_item);
                    _temp_total += _temp_item.count;
                }

                return;
            });
            this._m_lNecklaceList.Sort(this.sortNecklace);
            if (this._m_lNecklaceList.Count > 0)
            {
                this._m_NowUseNecklace = this._m_lNecklaceList[0];
            }
            else
            {
                this._m_NowUseNecklace = null;
            }

            // The label shows the summed count, not the number of distinct kinds in the list.
            global::ALPackage.ALUGUICommon.setLabelTxt(this.texNecklaceCount, string.Format("{0}/1", _temp_total));
            if (this._m_wNecklaceIconWnd != null)
            {
                this._m_wNecklaceIconWnd.showWnd();
                this._m_wNecklaceIconWnd.setTexture(this._m_NowUseNecklace != null ? this._m_NowUseNecklace.itemRefObj.spt_icon : this._findWorstNecklaceIcon());
            }

            return;
        }

        /// <summary>
        /// Returns the icon of the lowest-grade bracelet reference as a placeholder, or null when
        /// no such reference exists.
        /// </summary>
        private global::GSpriteIndex _findWorstBraceletIcon()
        {
            JewelScoreGradeRefObj _temp_worstRef = ModelUtil.intimacyComponent.findWorstBraceletRef();
            if (_temp_worstRef == null)
            {
                return null;
            }

            return NPGCommon.getItemIcon(_temp_worstRef.bracelet);
        }

        /// <summary>
        /// Necklace counterpart of _findWorstBraceletIcon. It goes through the bag item table for
        /// the sprite and returns null if either lookup misses.
        /// </summary>
        private global::GSpriteIndex _findWorstNecklaceIcon()
        {
            JewelNecklaceRefObj _temp_worstRef = ModelUtil.intimacyComponent.findWorstNecklaceRef();
            if (_temp_worstRef == null)
            {
                return null;
            }

            BagItemRefObj _temp_itemRef = GRefdataCoreMgr.instance.bagItemCore.getRef(_temp_worstRef.id, true);
            if (_temp_itemRef == null)
            {
                return null;
            }

            return _temp_itemRef.spt_icon;
        }

        /// <summary>
        /// Orders necklaces by score, highest first, and breaks ties by itemId, lowest first. For
        /// example, with a at score 30 (id 5) and b at score 50 (id 2), 50.CompareTo(30) is
        /// positive, so b sorts ahead. An item without a necklace reference gives -1 as the first
        /// argument; when only the second item lacks one, the result is 1.
        /// </summary>
        private int sortNecklace(BagItem _a, BagItem _b)
        {
            JewelNecklaceRefObj _temp_aRef = HotfixRefdataCoreMgr.instance.jeweNecklaceCore.getRef(_a.itemId);
            JewelNecklaceRefObj _temp_bRef = HotfixRefdataCoreMgr.instance.jeweNecklaceCore.getRef(_b.itemId);
            if (_temp_aRef == null)
            {
                return -1;
            }

            if (_temp_bRef == null)
            {
                return 1;
            }

            int _temp_result = _temp_bRef.score.CompareTo(_temp_aRef.score);
            if (_temp_result == 0)
            {
                _temp_result = _a.itemId.CompareTo(_b.itemId);
            }

            return _temp_result;
        }

        /// <summary>
        /// Snaps every box to its current state without playing anything. Boxes below rewardCount
        /// are sampled at the end of their clip (filled); the rest are sampled at its start
        /// (empty). Enabling the state at weight 1, sampling once and then disabling it poses the
        /// object and leaves no animation running.
        /// </summary>
        private void _refreshRewardBoxList()
        {
            if (ModelUtil.intimacyComponent == null || !ModelUtil.intimacyComponent.isInited || this.rewardBoxList == null)
            {
                return;
            }

            long _temp_rewardCount = ModelUtil.intimacyComponent.rewardCount;
            global::UnityEngine.Animation _temp_ani;
            string _temp_aniName = null;
            // _m_lCurBoxNum ends as the smaller of rewardCount and the box count. With 5 boxes and
            // rewardCount 2, boxes 0 and 1 are posed at the end of gift_1 and gift_2, boxes 4, 3
            // and 2 at the start, and the counter becomes 2. With rewardCount 7, all five boxes
            // are filled and the counter stays 5.
            this._m_lCurBoxNum = this.rewardBoxList.Length;
            for (int i = 0; i < _temp_rewardCount; i++)
            {
                if (i >= this.rewardBoxList.Length)
                {
                    break;
                }

                _temp_aniName = "gift_" + (i + 1);
                _temp_ani = this.rewardBoxList[i];
                if (_temp_ani == null || _temp_ani[_temp_aniName] == null)
                {
                    continue;
                }

                _temp_ani[_temp_aniName].enabled = true;
                _temp_ani[_temp_aniName].weight = 1f;
                _temp_ani[_temp_aniName].normalizedTime = 1f;
                _temp_ani.Sample();
                _temp_ani[_temp_aniName].enabled = false;
                _temp_ani[_temp_aniName].weight = 0f;
            }

            if (_temp_rewardCount < this._m_lCurBoxNum)
            {
                this._m_lCurBoxNum = _temp_rewardCount;
            }

            // Runs from the last box down to the counter, so it does nothing when every box is
            // filled.
            for (int i = this.rewardBoxList.Length - 1; i >= this._m_lCurBoxNum; i--)
            {
                _temp_aniName = "gift_" + (i + 1);
                _temp_ani = this.rewardBoxList[i];
                if (_temp_ani == null || _temp_ani[_temp_aniName] == null)
                {
                    continue;
                }

                _temp_ani[_temp_aniName].enabled = true;
                _temp_ani[_temp_aniName].weight = 1f;
                _temp_ani[_temp_aniName].normalizedTime = 0f;
                _temp_ani.Sample();
                _temp_ani[_temp_aniName].enabled = false;
                _temp_ani[_temp_aniName].weight = 0f;
            }

            return;
        }

        /// <summary>
        /// Replaces any earlier give effect. The new effect arrives through the callback and is
        /// stored only when non-null, so _m_sfxGive stays null until it loads.
        /// </summary>
        private void _playGiveSfx()
        {
            if (this._m_sfxGive != null)
            {
                this._m_sfxGive.discard();
            }

            this._m_sfxGive = null;
            if (this.sfxGiveId > 0 && this.sfxGivePos != null)
            {
                UISfxMgr.instance.playUISfx(this.sfxGiveId, this.sfxGivePos, (UISfxObj _uiSfxObj) =>
                {
                    if (_uiSfxObj == null)
                    {
                        return;
                    }

                    this._m_sfxGive = _uiSfxObj;
                    return;
                }, null);
            }

            return;
        }

        /// <summary>
        /// Finds the effect entry for _type on the selected consort and plays its animation. It
        /// then picks a random line from the linked message and plays the audio at the same index.
        /// The content and audio lists are paired by index, so if either is missing or their
        /// lengths differ, only the animation plays.
        /// </summary>
        private void _playConsortVoiceAndAnimation(CommonEnum.EConsortPlayerEffectType _type)
        {
            if (this._m_cConsortInfo == null || this._m_cConsortInfo.consortRefObj == null)
            {
                return;
            }

            ConsortEffectInfoObj _temp_infoObj = this._m_cConsortInfo.consortRefObj.getConsortEffectInfoObj(_type);
            if (_temp_infoObj == null)
            {
                return;
            }

            this._playAni(this._m_cConsortInfo.consortRefObj, _temp_infoObj);
            global::ConsortMessageRefObj _temp_ref = GRefdataCoreMgr.instance.consortMessageRefCore.getRef(_temp_infoObj.chatId, true);
            if (_temp_ref == null || _temp_ref.content_list == null || _temp_ref.audio_list == null || _temp_ref.content_list.Count != _temp_ref.audio_list.Count)
            {
                return;
            }

            string _temp_msg = _temp_ref.content_list.GetRandomItem();
            // IndexOf returns the first match, so a text that appears twice in content_list always
            // uses the audio of its first occurrence.
            int _temp_index = _temp_ref.content_list.IndexOf(_temp_msg);
            long _temp_audioId = _temp_ref.audio_list[_temp_index];
            global::ALPackage.ALUGUICommon.setLabelTxt(this.texBubble, global::WCGSingleton<global::TextTranslate>.instance.getLanguage(_temp_msg));
            this._playAudio(this._m_cConsortInfo.consortRefObj, _temp_audioId);
            return;
        }

        /// <summary>
        /// Sets the MouthLayer weight to 0 before crossfading to the effect's animation. The
        /// animator is addressed by the consort's global_id.
        /// </summary>
        private void _playAni(global::ConsortRefObj _consortRefObj, ConsortEffectInfoObj _consortEffectInfoObj)
        {
            if (_consortRefObj == null || _consortEffectInfoObj == null)
            {
                return;
            }

            global::WCGSingleton<AnimatorRegisterCenter>.instance.setLayerWeight(_consortRefObj.global_id, "MouthLayer", 0f);
            global::WCGSingleton<AnimatorRegisterCenter>.instance.doAnimatorCrossFadePlay(_consortRefObj.global_id, _consortEffectInfoObj.aniName);
            return;
        }

        /// <summary>
        /// Stops every clip still tracked, then starts the mouth-synced audio and tracks its id, so
        /// at most one voice line from this window plays at a time. _onDone is passed through to
        /// the audio control unchanged.
        /// </summary>
        private void _playAudio(global::ConsortRefObj _consortRefObj, long _audioId, System.Action _onDone = null)
        {
            if (_consortRefObj == null)
            {
                return;
            }

            foreach (long _loopAudioId in this._m_lAudioIdList)
            {
                PlayerAudioMgr.instance.stopClip(_loopAudioId);
            }

            this._m_lAudioIdList.Clear();
            long _temp_audioId = global::WCGSingleton<MouthAudioAniControl>.instance.playMouthAniAudio(_consortRefObj.global_id, _audioId, _onDone);
            this._m_lAudioIdList.Add(_temp_audioId);
            return;
        }

        /// <summary>
        /// Stops and forgets every tracked clip. Used on hide and on discard.
        /// </summary>
        private void _stopAllAudio()
        {
            foreach (long _loopAudioId in this._m_lAudioIdList)
            {
                PlayerAudioMgr.instance.stopClip(_loopAudioId);
            }

            this._m_lAudioIdList.Clear();
            return;
        }

        /// <summary>
        /// Shows a tip and stops when the activity is finished or the player has no consort.
        /// Otherwise it queues the consort selection window with a callback.
        /// </summary>
        private void _onClickChooseConsort(UnityEngine.GameObject _go)
        {
            if (NPPlayer.instance.commonActivityComponent.getActivityStatus(HotfixConst.INTIMACY_ACTIVITY_ID) == EActivityStatus.EActivityStatus_DONE)
            {
                _AT_AdditionUIScene<GUIAddSceneCenterTip>.instance.showTextTranslate("#1_activity_is_over");
                return;
            }

            if (NPPlayer.instance.consortComp.getConsortCount() == 0)
            {
                _AT_AdditionUIScene<GUIAddSceneCenterTip>.instance.showTextTranslate("#1_intimacy_activity_not_have_consort");
                return;
            }

            // When invoked, the callback re-reads the selected id from account settings. Only if
            // that id differs from the current consort, or no consort was set, does it reload the
            // consort, redraw it and play the change-consort reaction. Reselecting the same
            // consort does nothing.
            System.Action _onClickConsort = new System.Action(delegate ()
            {
                if (HotfixAccountSettingMgr.instance.hotfixAccountSetting != null)
                {
                    if (this._m_cConsortInfo == null || this._m_cConsortInfo.id != HotfixAccountSettingMgr.instance.hotfixAccountSetting.intimacyActivitySelectConsortId)
                    {
                        this._m_cConsortInfo = NPPlayer.instance.consortComp.getConsortInfo(HotfixAccountSettingMgr.instance.hotfixAccountSetting.intimacyActivitySelectConsortId);
                        this._refreshConsort();
                        this._playConsortVoiceAndAnimation(CommonEnum.EConsortPlayerEffectType.ECONSORT_PLAYER_EFFECT_TYPE_CHANGECONSORT);
                    }
                }

                return;
            });
            NPGUIQueueMgr.instance.AddNode(new NPGGUICustomWndQueueNode("gui/act/intimacy.unity3d", "win_intimacy_consort_select", ALPackage.EALUIWndLayer.POPUP, _onClickConsort, 0, null, true, false, false, false));
            return;
        }

        /// <summary>
        /// Opens the jewel store window unless the activity is finished.
        /// </summary>
        private void _onClickJewelStore(UnityEngine.GameObject _go)
        {
            if (NPPlayer.instance.commonActivityComponent.getActivityStatus(HotfixConst.INTIMACY_ACTIVITY_ID) == EActivityStatus.EActivityStatus_DONE)
            {
                _AT_AdditionUIScene<GUIAddSceneCenterTip>.instance.showTextTranslate("#1_activity_is_over");
                return;
            }

            NPGUIQueueMgr.instance.AddNode(new NPGGUICustomWndQueueNode("gui/act/intimacy.unity3d", "win_intimacy_jewel", ALPackage.EALUIWndLayer.POPUP, null, 0, null, true, false, true, false));
            return;
        }

        /// <summary>
        /// The preview has no activity-status check, so it still works after the activity ends. It
        /// shows the reward configured as romantic_reward_id.
        /// </summary>
        private void _onClickRewardPreview(UnityEngine.GameObject _go)
        {
            long _temp_rewardId = HotfixRefdataCoreMgr.instance.intimacyGeneralCore.romantic_reward_id;
            NPGUIQueueMgr.instance.AddNode(new GQueueActivityRewardPreview(_temp_rewardId));
            return;
        }

        /// <summary>
        /// Checks run in order: the component is ready and no give is pending (both silent), the
        /// activity is still running, a consort is selected, and a bracelet is available. With no
        /// bracelet, confirming the prompt queues the win_intimacy_game window.
        /// </summary>
        private void _onClickUseBraceletButton(UnityEngine.GameObject _go)
        {
            if (ModelUtil.intimacyComponent == null || !ModelUtil.intimacyComponent.isInited || !this._m_bCanGiveBracelet)
            {
                return;
            }

            if (NPPlayer.instance.commonActivityComponent.getActivityStatus(HotfixConst.INTIMACY_ACTIVITY_ID) == EActivityStatus.EActivityStatus_DONE)
            {
                _AT_AdditionUIScene<GUIAddSceneCenterTip>.instance.showTextTranslate("#1_activity_is_over");
                return;
            }

            if (this._m_cConsortInfo == null)
            {
                _AT_AdditionUIScene<GUIAddSceneCenterTip>.instance.showTextTranslate("#1_intimacy_activity_choose_consort_first");
                return;
            }

            if (this._m_NowUseBraceletInfo == null)
            {
                MesMgr.instance.showTwoBtnMes(global::WCGSingleton<global::TextTranslate>.instance.getLanguage("#1_bracelet_not_enough"), global::WCGSingleton<global::TextTranslate>.instance.getLanguage("#1_cancel"), null, global::WCGSingleton<global::TextTranslate>.instance.getLanguage("#1_ok"), () =>
                {
                    NPGUIQueueMgr.instance.AddNode(new NPGGUICustomWndQueueNode("gui/act/intimacy.unity3d", "win_intimacy_game", ALPackage.EALUIWndLayer.POPUP, null, 0, null, true, false, true, true));
                    return;
                });
                return;
            }

            // _m_sSptIndex is shared with the necklace path, so it holds the icon of whichever
            // gift was requested last.
            this._m_sSptIndex = this._m_NowUseBraceletInfo.icon;
            // The score defaults to 0 when the bracelet has no grade data, which falls below any
            // positive like-very threshold.
            this._m_lNowGiveBraceletScore = 0;
            if (this._m_NowUseBraceletInfo.ScoreGradeRef != null)
            {
                this._m_lNowGiveBraceletScore = this._m_NowUseBraceletInfo.ScoreGradeRef.score;
            }

            // The flag stays cleared until the Intimacy_Give_Bracelet message arrives, so repeat
            // clicks while a request is pending are ignored.
            this._m_bCanGiveBracelet = false;
            ModelUtil.intimacyComponent.reqGiveBracelete(this._m_NowUseBraceletInfo.id, this._m_cConsortInfo.id);
            return;
        }

        /// <summary>
        /// Follows the same steps as the bracelet click, using the top necklace from the sorted
        /// list and its score from the necklace table. The request sends the bag item id, whereas
        /// the bracelet request sends the bracelet info id.
        /// </summary>
        private void _onClickUseNecklaceButton(UnityEngine.GameObject _go)
        {
            if (ModelUtil.intimacyComponent == null || !ModelUtil.intimacyComponent.isInited || !this._m_bCanGiveNecklace)
            {
                return;
            }

            if (NPPlayer.instance.commonActivityComponent.getActivityStatus(HotfixConst.INTIMACY_ACTIVITY_ID) == EActivityStatus.EActivityStatus_DONE)
            {
                _AT_AdditionUIScene<GUIAddSceneCenterTip>.instance.showTextTranslate("#1_activity_is_over");
                return;
            }

            if (this._m_cConsortInfo == null)
            {
                _AT_AdditionUIScene<GUIAddSceneCenterTip>.instance.showTextTranslate("#1_intimacy_activity_choose_consort_first");
                return;
            }

            if (this._m_NowUseNecklace == null)
            {
                MesMgr.instance.showTwoBtnMes(global::WCGSingleton<global::TextTranslate>.instance.getLanguage("#1_necklace_not_enough"), global::WCGSingleton<global::TextTranslate>.instance.getLanguage("#1_cancel"), null, global::WCGSingleton<global::TextTranslate>.instance.getLanguage("#1_ok"), () =>
                {
                    NPGUIQueueMgr.instance.AddNode(new NPGGUICustomWndQueueNode("gui/act/intimacy.unity3d", "win_intimacy_game", ALPackage.EALUIWndLayer.POPUP, null, 0, null, true, false, true, true));
                    return;
                });
                return;
            }

            this._m_sSptIndex = this._m_NowUseNecklace.itemRefObj.spt_icon;
            this._m_lNowGiveNecklaceScore = 0;
            JewelNecklaceRefObj _temp_necklaceRef = HotfixRefdataCoreMgr.instance.jeweNecklaceCore.getRef(this._m_NowUseNecklace.itemId);
            if (_temp_necklaceRef != null)
            {
                this._m_lNowGiveNecklaceScore = _temp_necklaceRef.score;
            }

            this._m_bCanGiveNecklace = false;
            ModelUtil.intimacyComponent.reqGiveNecklace(this._m_NowUseNecklace.itemId, this._m_cConsortInfo.id);
            return;
        }

        /// <summary>
        /// Does nothing before the component is ready or while no reward is waiting; otherwise it
        /// asks the component to draw the reward.
        /// </summary>
        private void _onClickGetRewardButton(UnityEngine.GameObject _go)
        {
            if (ModelUtil.intimacyComponent == null || !ModelUtil.intimacyComponent.isInited)
            {
                return;
            }

            if (ModelUtil.intimacyComponent.rewardCount == 0)
            {
                return;
            }

            ModelUtil.intimacyComponent.reqDrawReward();
            return;
        }

        /// <summary>
        /// Expects the new and old values as boxed longs in the first two arguments; any other
        /// boxed type makes the cast throw. A gain shows a tip with the difference, for example 20
        /// when the value goes from 100 to 120. A loss or no change shows nothing.
        /// </summary>
        private void _onSourceChg(params object[] _objects)
        {
            if (_objects == null || _objects.Length < 2)
            {
                return;
            }

            long _temp_newVal = (long)_objects[0];
            long _temp_oldVal = (long)_objects[1];
            if (_temp_oldVal < _temp_newVal)
            {
                _AT_AdditionUIScene<GUIAddSceneGainTips>.instance.showTip(global::WCGSingleton<global::TextTranslate>.instance.getLanguage("#1_activity_add_source", new object[] {(_temp_newVal - _temp_oldVal)}));
            }

            return;
        }

        /// <summary>
        /// Redraws only the consort stat, icon and name; the model itself is left as it is.
        /// </summary>
        private void _onIntimacyChg(params object[] _objects)
        {
            this._refreshConsortInfo();
            return;
        }

        /// <summary>
        /// Both bag add and bag change land here. Only necklaces are recounted, because bracelets
        /// come from the intimacy component and are refreshed through _onRemoveBracelete and
        /// _onGiveBracelet.
        /// </summary>
        private void _onBagItemChg(params object[] _objects)
        {
            this._refreshNecklaceCount();
            return;
        }

        private void _onRemoveBracelete(object[] _args)
        {
            this._refreshBraceletCount();
            return;
        }

        /// <summary>
        /// Plays the fill animation only for boxes from the current counter up to the new
        /// rewardCount, so boxes already filled are not replayed. For example, with the counter at
        /// 2 and a count of 3, box 2 plays gift_3 and the counter becomes 3.
        /// </summary>
        private void _onAddRewardList(object[] _args)
        {
            if (this.rewardBoxList == null)
            {
                return;
            }

            long _temp_rewardCount = ModelUtil.intimacyComponent.rewardCount;
            global::UnityEngine.Animation _temp_ani;
            string _temp_aniName = null;
            for (int i = (int)this._m_lCurBoxNum; i < _temp_rewardCount; i++)
            {
                if (i >= this.rewardBoxList.Length)
                {
                    break;
                }

                _temp_aniName = "gift_" + (i + 1);
                _temp_ani = this.rewardBoxList[i];
                if (_temp_ani == null || _temp_ani[_temp_aniName] == null)
                {
                    continue;
                }

                // StopAll stops any other clip playing on that box's Animation before gift_n
                // starts.
                _temp_ani.Play(_temp_aniName, UnityEngine.PlayMode.StopAll);
            }

            // If rewards exceed the box count, the counter caps at the box count and the method
            // returns without a new chat line. Otherwise the counter matches the count and a
            // gift-type line is shown.
            if (_temp_rewardCount > this.rewardBoxList.Length)
            {
                this._m_lCurBoxNum = this.rewardBoxList.Length;
                return;
            }

            this._m_lCurBoxNum = _temp_rewardCount;
            this._refreshChat("gift");
            return;
        }

        /// <summary>
        /// Snaps every box back to the start of its clip and resets the counter to 0, so the next
        /// added reward starts filling from box 0.
        /// </summary>
        private void _onRemoveRewardList(object[] _args)
        {
            if (this.rewardBoxList == null)
            {
                return;
            }

            global::UnityEngine.Animation _temp_ani;
            string _temp_aniName = null;
            for (int i = 0; i < this.rewardBoxList.Length; i++)
            {
                _temp_aniName = "gift_" + (i + 1);
                _temp_ani = this.rewardBoxList[i];
                if (_temp_ani == null || _temp_ani[_temp_aniName] == null)
                {
                    continue;
                }

                _temp_ani[_temp_aniName].enabled = true;
                _temp_ani[_temp_aniName].weight = 1f;
                _temp_ani[_temp_aniName].normalizedTime = 0f;
                _temp_ani.Sample();
                _temp_ani[_temp_aniName].enabled = false;
                _temp_ani[_temp_aniName].weight = 0f;
            }

            this._m_lCurBoxNum = 0;
            return;
        }

        private void _onUpdateRomantic(object[] _args)
        {
            this._refreshRomanticValue();
            return;
        }

        /// <summary>
        /// Handles the give confirmation. It reopens the button, takes an icon from the pool,
        /// places it on the bracelet button and tweens it to goTargetPos's world position over 0.5
        /// seconds. On arrival it plays the give effect and a like-very or not-like reaction, then
        /// returns the icon to the pool.
        /// </summary>
        private void _onGiveBracelet(object[] _args)
        {
            // The flag is reset before the early returns, so a missing pool or pooled item still
            // lets the player give again.
            this._m_bCanGiveBracelet = true;
            if (this._m_cacheGivingItem == null)
            {
                return;
            }

            GUIWndIntimacyGivingItem givingItem = this._m_cacheGivingItem.popItem();
            if (givingItem == null || givingItem.go == null)
            {
                return;
            }

            // Parenting to the button with zero local position and unit scale makes the flight
            // start from the button itself.
            givingItem.go.transform.SetParent(this.btnUseBracelet.transform);
            givingItem.go.transform.localPosition = UnityEngine.Vector3.zero;
            givingItem.go.transform.localScale = UnityEngine.Vector3.one;
            givingItem.showWnd();
            // Falls back to the lowest-grade bracelet icon when no icon was recorded at click
            // time.
            givingItem.setInfo(this._m_sSptIndex != null ? this._m_sSptIndex : this._findWorstBraceletIcon());
            givingItem.go.transform.DOMove(this.goTargetPos.transform.position, 0.5f).onComplete = () =>
            {
                this._playGiveSfx();
                // The reaction is chosen when the tween ends, comparing the score stored at click
                // time with the configured threshold; a score equal to the threshold counts as
                // like-very.
                if (this._m_lNowGiveBraceletScore >= HotfixRefdataCoreMgr.instance.intimacyGeneralCore.bracelet_gift_like_very_score)
                {
                    this._playConsortVoiceAndAnimation(CommonEnum.EConsortPlayerEffectType.ECONSORT_PLAYER_EFFECT_TYPE_LIKEVERY);
                }
                else
                {
                    this._playConsortVoiceAndAnimation(CommonEnum.EConsortPlayerEffectType.ECONSORT_PLAYER_EFFECT_TYPE_NOTLIKE);
                }

                this._m_cacheGivingItem.pushBackCacheItem(givingItem);
                return;
            };
            // The count and next bracelet are refreshed immediately, while the tween finishes on
            // its own.
            this._refreshBraceletCount();
            return;
        }

        /// <summary>
        /// Necklace version of _onGiveBracelet. The flight starts at the necklace button, the
        /// reaction is chosen against necklace_gift_like_very_score, and the necklace list is
        /// recounted afterwards.
        /// </summary>
        private void _onGiveNecklace(object[] _args)
        {
            this._m_bCanGiveNecklace = true;
            if (this._m_cacheGivingItem == null)
            {
                return;
            }

            GUIWndIntimacyGivingItem givingItem = this._m_cacheGivingItem.popItem();
            if (givingItem == null || givingItem.go == null)
            {
                return;
            }

            givingItem.go.transform.SetParent(this.btnUseNecklace.transform);
            givingItem.go.transform.localPosition = UnityEngine.Vector3.zero;
            givingItem.go.transform.localScale = UnityEngine.Vector3.one;
            givingItem.showWnd();
            givingItem.setInfo(this._m_sSptIndex != null ? this._m_sSptIndex : this._findWorstNecklaceIcon());
            givingItem.go.transform.DOMove(this.goTargetPos.transform.position, 0.5f).onComplete = () =>
            {
                this._playGiveSfx();
                if (this._m_lNowGiveNecklaceScore >= HotfixRefdataCoreMgr.instance.intimacyGeneralCore.necklace_gift_like_very_score)
                {
                    this._playConsortVoiceAndAnimation(CommonEnum.EConsortPlayerEffectType.ECONSORT_PLAYER_EFFECT_TYPE_LIKEVERY);
                }
                else
                {
                    this._playConsortVoiceAndAnimation(CommonEnum.EConsortPlayerEffectType.ECONSORT_PLAYER_EFFECT_TYPE_NOTLIKE);
                }

                this._m_cacheGivingItem.pushBackCacheItem(givingItem);
                return;
            };
            this._refreshNecklaceCount();
            return;
        }

        private GuiWndSprite _m_wBraceletIconWnd;
        private GuiWndSprite _m_wNecklaceIconWnd;
        /// <summary>
        /// Owned necklaces sorted by sortNecklace; index 0 is the one given next.
        /// </summary>
        private List<BagItem> _m_lNecklaceList;
        /// <summary>
        /// Bracelet the next click gives; null means none is held.
        /// </summary>
        private BraceletInfo _m_NowUseBraceletInfo;
        private BagItem _m_NowUseNecklace;
        private GuiWndSprite _m_wConsortPosWnd;
        private GGUIWndCommonBodyTdShow _m_wBodyAndBGWnd;
        /// <summary>
        /// Selected consort. It is null while none is chosen, which blocks both give buttons.
        /// </summary>
        private ConsortInfo _m_cConsortInfo;
        /// <summary>
        /// Icon recorded at click time and shown on the flying gift item.
        /// </summary>
        private global::GSpriteIndex _m_sSptIndex;
        private UISfxObj _m_sfxGive;
        private GuiWndSprite _m_wIntimacyWnd;
        private GUIIntimacyGivingItemWndCache _m_cacheGivingItem;
        /// <summary>
        /// Number of boxes currently shown as filled. Every update that sets it keeps it between 0
        /// and rewardBoxList.Length.
        /// </summary>
        private long _m_lCurBoxNum;
        /// <summary>
        /// Cleared by a click and set again by the matching give message or on show.
        /// </summary>
        private bool _m_bCanGiveBracelet;
        private bool _m_bCanGiveNecklace;
        /// <summary>
        /// Ids of voice clips this window started, stopped by _playAudio and _stopAllAudio.
        /// </summary>
        private List<long> _m_lAudioIdList;
        /// <summary>
        /// Score of the gift in flight, compared with the like-very threshold when its tween ends.
        /// </summary>
        private long _m_lNowGiveBraceletScore;
        private long _m_lNowGiveNecklaceScore;
    }
}

/*
 * Runs the mountain activity window. It shows faith, pole and totem counts, the dispatched hero
 * and gift markers, reading them from the shared mountain component, and turns button clicks into
 * requests on that component. On show it registers message handlers that re-run the matching
 * refresh; on hide it unregisters the same set and drops effects, the giving-item cache and the
 * cached selections. A pole or totem click stores the offered icon in _m_sSptIndex. The server
 * reply then flies a pooled item with that icon to fly_targetGo and, when the tween ends, plays
 * one or two effects depending on the score.
 */
using System.Collections.Generic;
using ALPackage;
using DG.Tweening;
using Hotfix;
using Hotfix.GS2GC.p200_MountainOp;
using FENTEDOR.CustomUI;
using UnityEngine;
using UnityEngine.UI;

namespace FENTEDOR.Hotfix
{
    public class GUIWndMountainSacrifice : NPGGUIWndCustom
    {
        public TextEx txt_manigan_num;
        public TextEx txt_totem_num;
        public TextEx txt_cur_faith;
        public GameObject btn_manigan;
        public GameObject btn_totem;
        public GameObject btn_dispatch;
        public Image img_manigan;
        public Image img_totem;
        public Image img_hero;
        public GameObject btn_reward;
        public GameObject btn_make;
        public GameObject btn_reward_preview;
        public GameObject fly_targetGo;
        public GameObject sfx_parent;
        public GUIMonoSkin prefabGivingItem;
        public GameObject fly_parent;
        public GameObject[] rewardGoList;
        /// <summary>
        /// activityId, high_score and the two effect ids are read as int properties of the window
        /// in _onWndInitDoneMG.
        /// </summary>
        public int activityId;
        /// <summary>
        /// A sacrifice whose gained score is strictly above this value also plays the high effect.
        /// </summary>
        public int high_score;
        public int low_sfx_id;
        /// <summary>
        /// Effect ids; a value of 0 or below plays nothing.
        /// </summary>
        public int high_sfx_id;
        private GuiWndSprite _m_maniganWnd;
        private GuiWndSprite _m_totemWnd;
        private GuiWndSprite _m_heroWnd;
        /// <summary>
        /// Lowest-scoring totem in the bag, chosen by _refreshTotemCount; null when none is owned,
        /// which blocks the totem click.
        /// </summary>
        private BagItem _m_NowShowTotem;
        /// <summary>
        /// Fetched from ModelUtil on each _refreshWnd; the other refreshes return early while it is
        /// null or not inited.
        /// </summary>
        private ActivityMountainComponent _m_mountainComp;
        private UISfxObj _m_sfxObjLow;
        private UISfxObj _m_sfxObjHigh;
        /// <summary>
        /// Icon of the last offered pole or totem, set on click and given to each flying item.
        /// </summary>
        private GSpriteIndex _m_sSptIndex;
        /// <summary>
        /// Pool of flying giving items, created on show and discarded and nulled on hide.
        /// </summary>
        private GUIIntimacyGivingItemWndCache _m_cacheGivingItem;

        public GUIWndMountainSacrifice(string _monoAssetPath, string _monoObjName, ALPackage.EALUIWndLayer _layer = EALUIWndLayer.Layer_N) : base(_monoAssetPath, _monoObjName, _layer)
        {
        }

        /// <summary>
        /// Every handler registered here has a matching unregister in _onHideWndMG, and the two
        /// lists must be kept in step.
        /// </summary>
        protected override void _onShowWnd(object _customParam)
        {
            WCGSingleton<EvenTrackingListener>.instance.sendStepReport(global::HotFixEvenConst.MOUNTAIN_MAIN, "圣山活动主窗口", true);
            ALMsgSys.RegisterMsg(HotfixMsgType.Mountain_Pole_Update, _onPoleUpdate);
            ALMsgSys.RegisterMsg(HotfixMsgType.Mountain_Faith_upd, _onFaithUpdate);
            ALMsgSys.RegisterMsg(HotfixMsgType.Mountain_Ret_Sacrify_Pole, _onSacrificePoleRet);
            ALMsgSys.RegisterMsg(HotfixMsgType.Mountain_Ret_Sacrify_Totem, _onSacrificeTotemRet);
            ALMsgSys.RegisterMsg(HotfixMsgType.Mountain_Gif_upd, _onRewardList);
            ALMsgSys.RegisterMsg(HotfixMsgType.Mountain_Dispatch_Hero_update, _onUpdDispatchHero);
            WinMsg.RegisterMsg(WinMsgType.tribePoplutionChg, _onPopulationChg);
            WinMsg.RegisterMsg(WinMsgType.BAG_ADD_ITEMS, _onBagItemChg);
            WinMsg.RegisterMsg(WinMsgType.BAG_UPDATE_ITEMS, _onBagItemChg);
            // The flag is cleared before the tutorial check. The activity info is therefore queued
            // only if the first entry happens outside the tutorial, and a first entry made during
            // the tutorial never queues it.
            if (HotfixData.instance.isFirstEnterMountain)
            {
                HotfixData.instance.isFirstEnterMountain = false;
                if (!WCGSingleton<MGGame>.instance.isInTutorial)
                {
                    NPGUIQueueMgr.instance.AddNode(new GQueueCommonActivityInfo(activityId));
                }
            }

            // Built lazily from prefabGivingItem with bounds 0 and 100; hide discards it, so each
            // new show builds a fresh one.
            if (_m_cacheGivingItem == null)
            {
                _m_cacheGivingItem = new GUIIntimacyGivingItemWndCache(0, 100);
                _m_cacheGivingItem.init(prefabGivingItem);
            }
            _refreshWnd();
        }

        protected override void _onHideWndMG()
        {
            WCGSingleton<EvenTrackingListener>.instance.sendStepReport(global::HotFixEvenConst.MOUNTAIN_MAIN_CLOSE, "圣山活动主窗口退出", true);
            ALMsgSys.UnregisterMsg(HotfixMsgType.Mountain_Pole_Update, _onPoleUpdate);
            ALMsgSys.UnregisterMsg(HotfixMsgType.Mountain_Faith_upd, _onFaithUpdate);
            ALMsgSys.UnregisterMsg(HotfixMsgType.Mountain_Ret_Sacrify_Pole, _onSacrificePoleRet);
            ALMsgSys.UnregisterMsg(HotfixMsgType.Mountain_Ret_Sacrify_Totem, _onSacrificeTotemRet);
            ALMsgSys.UnregisterMsg(HotfixMsgType.Mountain_Gif_upd, _onRewardList);
            ALMsgSys.UnregisterMsg(HotfixMsgType.Mountain_Dispatch_Hero_update, _onUpdDispatchHero);
            WinMsg.UnregisterMsg(WinMsgType.tribePoplutionChg, _onPopulationChg);
            WinMsg.UnregisterMsg(WinMsgType.BAG_ADD_ITEMS, _onBagItemChg);
            WinMsg.UnregisterMsg(WinMsgType.BAG_UPDATE_ITEMS, _onBagItemChg);
            // Clearing the shown totem and sprite index keeps this visit's picks from carrying
            // over; the next show recomputes them.
            _m_NowShowTotem = null;
            _m_sfxObjLow?.discard();
            _m_sfxObjLow = null;
            _m_sfxObjHigh?.discard();
            _m_sfxObjHigh = null;
            _m_cacheGivingItem?.discard();
            _m_cacheGivingItem = null;
            _m_sSptIndex = null;
        }

        /// <summary>
        /// Frees only the textures and effects; the sprite wrappers survive for reuse, while
        /// _onDiscard discards and nulls them.
        /// </summary>
        protected override void _onReset()
        {
            _m_maniganWnd?.discardTexture();
            _m_totemWnd?.discardTexture();
            _m_heroWnd?.discardTexture();

            _m_sfxObjLow?.discard();
            _m_sfxObjLow = null;
            _m_sfxObjHigh?.discard();
            _m_sfxObjHigh = null;
        }

        protected override void _onDiscard()
        {
            _m_maniganWnd?.discard();
            _m_maniganWnd = null;
            _m_totemWnd?.discard();
            _m_totemWnd = null;
            _m_heroWnd?.discard();
            _m_heroWnd = null;
            _m_sfxObjLow?.discard();
            _m_sfxObjLow = null;
            _m_sfxObjHigh?.discard();
            _m_sfxObjHigh = null;
            _m_sSptIndex = null;
            _m_cacheGivingItem?.discard();
            _m_cacheGivingItem = null;
        }

        /// <summary>
        /// Looks up each widget by property name; the 'as' cast leaves a field null when the
        /// property is missing or of another type, and several later methods check for that.
        /// </summary>
        protected override void _onWndInitDoneMG()
        {
            base._onWndInitDoneMG();
            txt_manigan_num = this.wnd.GetSingleProperty("txt_manigan_num") as TextEx;
            txt_totem_num = this.wnd.GetSingleProperty("txt_totem_num") as TextEx;
            txt_cur_faith = this.wnd.GetSingleProperty("txt_cur_faith") as TextEx;
            btn_manigan = this.wnd.GetSingleProperty("btn_manigan") as GameObject;
            btn_totem = this.wnd.GetSingleProperty("btn_totem") as GameObject;
            img_manigan = this.wnd.GetSingleProperty("img_manigan") as Image;
            img_totem = this.wnd.GetSingleProperty("img_totem") as Image;
            img_hero = this.wnd.GetSingleProperty("img_hero") as Image;
            btn_dispatch = this.wnd.GetSingleProperty("btn_dispatch") as GameObject;
            btn_reward = this.wnd.GetSingleProperty("btn_reward") as GameObject;
            btn_make = this.wnd.GetSingleProperty("btn_make") as GameObject;
            btn_reward_preview = this.wnd.GetSingleProperty("btn_reward_preview") as GameObject;
            fly_targetGo = this.wnd.GetSingleProperty("fly_targetGo") as GameObject;
            sfx_parent = this.wnd.GetSingleProperty("sfx_parent") as GameObject;
            prefabGivingItem = this.wnd.GetSingleProperty("prefabGivingItem") as GUIMonoSkin;
            fly_parent = this.wnd.GetSingleProperty("fly_parent") as GameObject;
            rewardGoList = (GameObject[])this.wnd.GetMultipleProperty("rewardGoList", typeof(GameObject));
            activityId = wnd.GetSingleIntProperty("activityId");
            high_score = wnd.GetSingleIntProperty("high_score");
            low_sfx_id = wnd.GetSingleIntProperty("low_sfx_id");
            high_sfx_id = wnd.GetSingleIntProperty("high_sfx_id");
            // The sprite wrappers are made once per window instance and reused across shows.
            _m_maniganWnd = new GuiWndSprite(img_manigan);
            _m_totemWnd = new GuiWndSprite(img_totem);
            _m_heroWnd = new GuiWndSprite(img_hero);

            MGUtil.combineBtnClick(btn_manigan, _onClickManiganButton);
            MGUtil.combineBtnClick(btn_totem, _onClickTotemButton);
            MGUtil.combineBtnClick(btn_reward, _onClickRewardButton);
            MGUtil.combineBtnClick(btn_dispatch, _onClickDispatch);
            MGUtil.combineBtnClick(btn_make, _onClickMake);
            MGUtil.combineBtnClick(btn_reward_preview, _rewardPreview);
        }

        /// <summary>
        /// _objects holds the TribeInfo at index 0 and the previous and current population at 1 and
        /// 2. The tip shows their difference, so 100 then 120 shows 20. Nothing is shown if the
        /// info or the tribe resource reference with fixed id 1 is missing.
        /// </summary>
        private void _onPopulationChg(params object[] _objects)
        {
            Debug.Log("'当人口增加");
            TribeResRefObj tribeRef = GRefdataCoreMgr.instance.tribeResRefCore.getRef(1L, true);
            TribeInfo info = _objects[0] as TribeInfo;
            if (info == null || tribeRef == null)
            {
                return;
            }
            long preDecadePopulation = 0;
            preDecadePopulation = (long)_objects[1];
            long curDecadePopulation = 0;
            curDecadePopulation = (long)_objects[2];
            GUIAddSceneGainTips.instance.showTip(tribeRef.spt_icon, info.tribeName, curDecadePopulation - preDecadePopulation);
        }

        /// <summary>
        /// Bag adds and bag updates can both change totem stock, so both re-run the totem refresh.
        /// </summary>
        private void _onBagItemChg(params object[] _objects)
        {
            _refreshTotemCount();
        }

        private void _onPoleUpdate(object[] _args)
        {
            _refreshPoleCount();
        }
        private void _onFaithUpdate(object[] _args)
        {
            _refreshFaith();
        }
        private void _onRewardList(object[] _args)
        {
            _refreshRewardList();
        }
        private void _onUpdDispatchHero(object[] _args)
        {
            _refreshDispatchHero();
        }

        /// <summary>
        /// The reply is the first argument. If it is not a GS2GC_200_004_RetSacrifyPole, the fly
        /// still plays but no effect follows. Totem counts refresh at once, without waiting for the
        /// tween.
        /// </summary>
        private void _onSacrificePoleRet(object[] _args)
        {
            GS2GC_200_004_RetSacrifyPole result = _args[0] as GS2GC_200_004_RetSacrifyPole;
            if (null != btn_manigan)
            {
                _onPlayFly(btn_manigan.transform, () =>
                {
                    if (result != null)
                    {
                        _playSfx(result.getGainScore());
                    }
                });
            }
            _refreshTotemCount();
        }
        /// <summary>
        /// Same flow as the pole reply, but the item flies from the totem button.
        /// </summary>
        private void _onSacrificeTotemRet(object[] _args)
        {
            GS2GC_200_006_RetSacrifyTotem result = _args[0] as GS2GC_200_006_RetSacrifyTotem;
            if (null != btn_totem)
            {
                _onPlayFly(btn_totem.transform, () =>
                {
                    if (result != null)
                    {
                        _playSfx(result.getGainScore());
                    }
                });
            }
            _refreshTotemCount();
        }
        /// <summary>
        /// With no cache this returns without calling _doneAction, so no effect plays; if the pool
        /// yields nothing, _doneAction runs at once. Otherwise the item is parented to _transform
        /// at zero offset and unit scale, shows _m_sSptIndex, and moves over 0.5 seconds to
        /// fly_targetGo's world position.
        /// </summary>
        private void _onPlayFly(Transform _transform, System.Action _doneAction)
        {
            if (_m_cacheGivingItem == null)
            {
                return;
            }
            var givingItem = _m_cacheGivingItem.popItem();
            if (givingItem == null || givingItem.go == null)
            {
                _doneAction?.Invoke();
                return;
            }
            givingItem.go.transform.SetParent(_transform);
            givingItem.go.transform.localPosition = Vector3.zero;
            givingItem.go.transform.localScale = Vector3.one;
            givingItem.showWnd();
            givingItem.setInfo(_m_sSptIndex);
            givingItem.go.transform.DOMove(fly_targetGo.transform.position, 0.5f).onComplete = () =>
            {
                // Hide may have discarded the cache during the tween, hence the null check; the
                // item goes back to the pool before the effect starts.
                _m_cacheGivingItem?.pushBackCacheItem(givingItem);
                _doneAction?.Invoke();
            };
        }
        /// <summary>
        /// The low effect plays on every call. With high_score 50, a score of 50 plays only the low
        /// effect and 51 plays both.
        /// </summary>
        private void _playSfx(long _score)
        {
            if (sfx_parent != null)
            {
                _showSfxObjLow(low_sfx_id, sfx_parent.transform);
                if (_score > high_score)
                {
                    _showSfxObjHigh(high_sfx_id, sfx_parent.transform);
                }
            }
        }

        /// <summary>
        /// Stops before any refresh if the component is not inited, leaving the widgets as they
        /// were.
        /// </summary>
        private void _refreshWnd()
        {
            _m_mountainComp = ModelUtil.mountainComponent;
            if (!_m_mountainComp.isInited)
            {
                return;
            }
            _refreshFaith();
            _refreshDispatchHero();
            _refreshPoleCount();
            _refreshTotemCount();
            _refreshRewardList();
        }

        private void _refreshFaith()
        {
            if (_m_mountainComp == null || !_m_mountainComp.isInited)
            {
                return;
            }
            // Shows current faith over give_gift_need_faith, for example 30/100.
            ALUGUICommon.setLabelTxt(txt_cur_faith, string.Format("{0}/{1}", _m_mountainComp.getCurFaith(), HotfixRefdataCoreMgr.instance.mountGeneralCore.give_gift_need_faith));
        }

        private void _refreshDispatchHero()
        {
            if (_m_mountainComp == null || !_m_mountainComp.isInited)
            {
                return;
            }
            // With no dispatched hero the head image is hidden instead of having its texture
            // cleared.
            HeroInfo hero = _m_mountainComp.getCurDispatchHero();
            if (_m_heroWnd != null)
            {
                if (hero == null)
                {
                    _m_heroWnd.hideWnd();
                    return;
                }
                _m_heroWnd.showWnd();
                _m_heroWnd.setTexture(hero.getHeadIcon());
            }
        }
        /// <summary>
        /// Unlike the other refreshes, this one does not check isInited. With a gift count of 2 and
        /// four markers, the first two show and the rest hide; the reward button shows whenever the
        /// count is above 0.
        /// </summary>
        private void _refreshRewardList()
        {
            if (rewardGoList == null || _m_mountainComp == null)
            {
                return;
            }
            int iCount = _m_mountainComp.getCurGiftCount();
            ALUGUICommon.setGameObjEnable(btn_reward, (iCount > 0));
            for (int i = 0; i < rewardGoList.Length; i++)
            {
                ALUGUICommon.setGameObjEnable(rewardGoList[i], (iCount > i));
            }
        }

        private void _refreshPoleCount()
        {
            if (_m_mountainComp == null || !_m_mountainComp.isInited)
            {
                return;
            }
            // The priority pole's icon comes first; failing that the lower pole's item icon is
            // used, and if neither exists the previous texture stays.
            if (_m_maniganWnd != null)
            {
                _m_maniganWnd.showWnd();
                if (_m_mountainComp.getPriorityPole() == null)
                {
                    if (_m_mountainComp.getLowerPole() != null)
                    {
                        _m_maniganWnd.setTexture(NPGCommon.getItemIcon(_m_mountainComp.getLowerPole().pole));
                    }
                }
                else
                {
                    _m_maniganWnd.setTexture(_m_mountainComp.getPriorityPole().SpriteIndex);
                }
            }
            // Owned poles over pole_use_count, the same threshold that the pole click checks.
            ALUGUICommon.setLabelTxt(txt_manigan_num, string.Format("{0}/{1}", _m_mountainComp.getPoleCount(), HotfixRefdataCoreMgr.instance.mountGeneralCore.pole_use_count));
        }

        private void _refreshTotemCount()
        {
            if (_m_mountainComp == null || !_m_mountainComp.isInited)
            {
                return;
            }
            // Gathers every totem type from the totem reference table that the bag holds at least
            // one of, and sums their counts into total.
            var m_TotemList = new List<object>();
            var total = 0L;
            HotfixRefdataCoreMgr.instance.mountTotemCore.dealAllRef((MountTotemRefObj _refObj) =>
            {
                BagItem bagItem = NPPlayer.instance.bagComp.GetItem(_refObj.id);
                if (bagItem != null && bagItem.count > 0)
                {
                    m_TotemList.Add(bagItem);
                    total += bagItem.count;
                }
            });
            // Sorted ascending by score and then by item id, the first entry is the lowest-scoring
            // totem; for example, scores of 10 with id 5 and 10 with id 3 put id 3 first.
            m_TotemList.Sort(sortTotem);
            if (m_TotemList.Count > 0)
            {
                _m_NowShowTotem = m_TotemList[0] as BagItem;
            }
            else
            {
                _m_NowShowTotem = null;
            }
            // The label shows the summed count of all owned totem types over totem_use_count, not
            // the count of the shown totem alone.
            ALUGUICommon.setLabelTxt(txt_totem_num, string.Format("{0}/{1}", total, HotfixRefdataCoreMgr.instance.mountGeneralCore.totem_use_count));

            if (_m_totemWnd != null)
            {
                _m_totemWnd.showWnd();
                if (_m_NowShowTotem != null)
                {
                    _m_totemWnd.setTexture(_m_NowShowTotem.itemRefObj.spt_icon);
                }
                else
                {
                    // With no totem owned, the icon of the component's lower totem is shown
                    // instead.
                    _m_totemWnd.setTexture(_findLowertotemIcon());
                }
            }
        }

        /// <summary>
        /// Requests gifts whenever the component is inited, with no check of gift count or activity
        /// status.
        /// </summary>
        private void _onClickRewardButton(GameObject _go)
        {
            if (null == _m_mountainComp || !_m_mountainComp.isInited)
            {
                return;
            }
            _m_mountainComp.ReqTakeGifts();
        }
        /// <summary>
        /// Make and dispatch both open a window from the same mountain bundle and pass the current
        /// dispatched hero; make uses win_mountain_select on a plain queue node.
        /// </summary>
        private void _onClickMake(GameObject _go)
        {
            if (null == _m_mountainComp || !_m_mountainComp.isInited)
            {
                return;
            }
            CommonActivityInfo info = NPPlayer.instance.commonActivityComponent.getActivityInfo(activityId);
            if (info == null || info.ActivityStatus != EActivityStatus.EActStatus_ACTIVITY_IN)
            {
                GUIAddSceneCenterTip.instance.showTextTranslate("#1_activity_is_over");
                return;
            }
            HeroInfo thisHero = _m_mountainComp.getCurDispatchHero();
            NPGUIQueueMgr.instance.AddNode(new NPGGUICustomWndQueueNode("gui/act/mountain.unity3d", "win_mountain_select", EALUIWndLayer.Layer_N, thisHero));
        }
        private void _onClickDispatch(GameObject _go)
        {
            if (null == _m_mountainComp || !_m_mountainComp.isInited)
            {
                return;
            }
            CommonActivityInfo info = NPPlayer.instance.commonActivityComponent.getActivityInfo(activityId);
            if (info == null || info.ActivityStatus != EActivityStatus.EActStatus_ACTIVITY_IN)
            {
                GUIAddSceneCenterTip.instance.showTextTranslate("#1_activity_is_over");
                return;
            }
            HeroInfo thisHero = _m_mountainComp.getCurDispatchHero();
            // Dispatch opens win_mountain_select_hero through the Ex queue node with its three
            // flags.
            NPGUIQueueMgr.instance.AddNode(new NPGGUICustomWndQueueNodeEx(true, false, true, "gui/act/mountain.unity3d", "win_mountain_select_hero", EALUIWndLayer.Layer_N, thisHero));
        }

        /// <summary>
        /// The guards run in order: component ready, activity running, then enough poles. For
        /// example, 2 poles against a pole_use_count of 3 shows the not-enough tip.
        /// </summary>
        private void _onClickManiganButton(GameObject _go)
        {
            if (_m_mountainComp == null || !_m_mountainComp.isInited)
            {
                return;
            }
            CommonActivityInfo info = NPPlayer.instance.commonActivityComponent.getActivityInfo(activityId);
            if (info == null || info.ActivityStatus != EActivityStatus.EActStatus_ACTIVITY_IN)
            {
                GUIAddSceneCenterTip.instance.showTextTranslate("#1_activity_is_over");
                return;
            }
            if (_m_mountainComp.getPoleCount() < HotfixRefdataCoreMgr.instance.mountGeneralCore.pole_use_count)
            {
                GUIAddSceneCenterTip.instance.showTextTranslate("#1_no_enough_go_to_make_tips");
                return;
            }
            // With no priority pole no sacrifice is sent, but the rank info request below still
            // goes out.
            var pole = _m_mountainComp.getPriorityPole();
            if (pole != null)
            {
                _m_mountainComp.ReqSacrifyPole((int)pole.Id);
                // Kept for the flying item that _onPlayFly shows when the sacrifice reply is
                // handled.
                _m_sSptIndex = pole.SpriteIndex;
            }
            
            if (info != null && info.ActivityMainRef != null)
            {
                NPPlayer.instance.commonRankComp.reqSimpleRankInfo((int)info.ActivityMainRef.rank_id);
            }
        }

        private void _onClickTotemButton(GameObject _go)
        {
            if (_m_mountainComp == null || !_m_mountainComp.isInited)
            {
                return;
            }
            CommonActivityInfo info = NPPlayer.instance.commonActivityComponent.getActivityInfo(activityId);
            if (info == null || info.ActivityStatus != EActivityStatus.EActStatus_ACTIVITY_IN)
            {
                GUIAddSceneCenterTip.instance.showTextTranslate("#1_activity_is_over");
                return;
            }
            // A null _m_NowShowTotem means the last totem refresh found none in the bag.
            if (_m_NowShowTotem == null)
            {
                GUIAddSceneCenterTip.instance.showTextInfo(WCGSingleton<TextTranslate>.instance.getLanguage("#1_no_enough_go_to_make_tips"));
                return;
            }
            _m_sSptIndex = _m_NowShowTotem.itemRefObj.spt_icon;
            _m_mountainComp.ReqSacrifyTotem((int)_m_NowShowTotem.itemId);
            
            if (info != null && info.ActivityMainRef != null)
            {
                NPPlayer.instance.commonRankComp.reqSimpleRankInfo((int)info.ActivityMainRef.rank_id);
            }
        }

        /// <summary>
        /// Opens the faith reward preview with no activity-state check.
        /// </summary>
        private void _rewardPreview(GameObject _go)
        {
            long preRewardId = HotfixRefdataCoreMgr.instance.mountGeneralCore.faith_reward_id;
            NPGUIQueueMgr.instance.AddNode(new GQueueActivityRewardPreview(preRewardId));
        }
        
        /// <summary>
        /// Comparison for List.Sort: orders by totem score ascending, then by item id; an item
        /// without a totem reference sorts before the item it is compared with.
        /// </summary>
        private int sortTotem(object _aObj, object _bObj)
        {
            BagItem a = _aObj as BagItem;
            BagItem b = _bObj as BagItem;
            MountTotemRefObj aRef = HotfixRefdataCoreMgr.instance.mountTotemCore.getRef(a.itemId);
            MountTotemRefObj bRef = HotfixRefdataCoreMgr.instance.mountTotemCore.getRef(b.itemId);
            if (aRef == null)
            {
                return -1;
            }
            if (bRef == null)
            {
                return 1;
            }
            int result = aRef.score.CompareTo(bRef.score);
            if (result == 0)
            {
                result = a.itemId.CompareTo(b.itemId);
            }
            return result;
        }

        /// <summary>
        /// Reaches the icon in two steps: the component's lower totem reference gives an id, and
        /// the bag item table maps that id to spt_icon; null if either step finds nothing.
        /// </summary>
        private GSpriteIndex _findLowertotemIcon()
        {
            var lowerRef = _m_mountainComp.getLowerTotem();
            if (lowerRef == null)
            {
                return null;
            }
            BagItemRefObj totemRef = GRefdataCoreMgr.instance.bagItemCore.getRef(lowerRef.id, true);
            if (totemRef == null)
            {
                return null;
            }
            return totemRef.spt_icon;
        }

        /// <summary>
        /// Discards the previous low effect first, so only the newest is kept; the callback stores
        /// the new object once UISfxMgr hands it over. A non-positive id or a null parent plays
        /// nothing after the old effect is cleared.
        /// </summary>
        private void _showSfxObjLow(long _sfxId, Transform _sfxParent)
        {
            _m_sfxObjLow?.discard();
            _m_sfxObjLow = null;
            if (_sfxId > 0 && _sfxParent != null)
            {
                UISfxMgr.instance.playUISfx(_sfxId, _sfxParent, _uiSfxObj =>
                {
                    if (_uiSfxObj == null)
                    {
                        return;
                    }
                    _m_sfxObjLow = _uiSfxObj;
                }, null);
            }
        }

        /// <summary>
        /// Same pattern for the high effect, kept in its own field so the low and high effects can
        /// run side by side.
        /// </summary>
        private void _showSfxObjHigh(long _sfxId, Transform _sfxParent)
        {
            _m_sfxObjHigh?.discard();
            _m_sfxObjHigh = null;
            if (_sfxId > 0 && _sfxParent != null)
            {
                UISfxMgr.instance.playUISfx(_sfxId, _sfxParent, _uiSfxObj =>
                {
                    if (_uiSfxObj == null)
                    {
                        return;
                    }
                    _m_sfxObjHigh = _uiSfxObj;
                }, null);
            }
        }
    }
}

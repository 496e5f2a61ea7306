/*
 * Client-side state and messaging for the mountain activity. It sends the GC2GS_200 requests and
 * receives the matching GS2GC_200 replies and notifications. It keeps a MountainGameData copy of
 * the server state and keeps the mountain red tips in RefdataRedTipMgr current. _dealInit
 * registers the WinMsg handlers, sets the achievement and rank tips and asks the server for full
 * info; the component counts as initialised only once onRetMountainInfo stores that reply and
 * calls setInitDone. Bag, shop, rank and activity events only recompute red-tip counts or time
 * tags, while server replies either show an error tip or forward the message to listeners through
 * ALMsgSys.
 */
using UnityEngine;
using System.Collections.Generic;
using ALPackage;
using ALBasicProtocolPack;
using FENTEDOR.Hotfix;
using Hotfix;
using Hotfix.HotfixEnum;
using Hotfix.GS2GC.p200_MountainOp;
using Hotfix.GC2GS.p200_MountainOp;
using Hotfix.HotfixCommon;

namespace FENTEDOR.Hotfix
{
    /// <summary>
    /// 活動角色管理组件
    /// </summary>
    public class ActivityMountainComponent : BaseComponent
    {
        public const string NAME = "ActivityMountainComponent";

        /// <summary>
        /// Server state copy; null after clear, in which case the getters return defaults and the
        /// GS2GC notification handlers return early until onRetMountainInfo creates a new one.
        /// </summary>
        private MountainGameData _m_data;
        /// <summary>
        /// Set true only by onRetMountainInfo and reset by clear, so it stays false between the
        /// request sent in _dealInit and the server's first full reply.
        /// </summary>
        private bool _m_bIsInited;

        public override string componentName
        {
            get
            {
                return NAME;
            }
        }

        public bool isInited
        {
            get
            {
                return _m_bIsInited;
            }
        }

        /// <summary>
        /// 組件構造函數
        /// </summary>
        /// <returns></returns>
        public ActivityMountainComponent()
            : base()
        {
            // Created up front so the getters and notification handlers have an empty object to
            // work on before the first info reply; clear later sets it to null.
            _m_data = new MountainGameData();
        }

        /// <summary>
        /// 功能組件init处理接口
        /// </summary>
        protected override void _dealInit()
        {
            if(_AALMonoMain.instance.showDebugOutput)
            {
                Debug.Log(string.Format("【{0}】[Hotfix] MountainComponent deal init", Time.frameCount));
            }

            // These eight registrations must stay matched by the UnregisterMsg calls in
            // _onDiscard; a handler added here without its unregister stays registered after the
            // component is discarded.
            WinMsg.RegisterMsg(WinMsgType.ACTIVITY_IS_STATE_START, _onActivityStart);
            WinMsg.RegisterMsg(WinMsgType.ACHIEVE_REFRESH_ACHIEVE_LIST, _onAchieveChg);
            WinMsg.RegisterMsg(WinMsgType.ACTIVITY_IS_STATE_END, _onActivityClose);
            WinMsg.RegisterMsg(WinMsgType.COMMONRANK_REWARD_CHANGE, _onCommonRankRewardChg);
            WinMsg.RegisterMsg(WinMsgType.BAG_ADD_ITEMS, _onAddBagItem);
            WinMsg.RegisterMsg(WinMsgType.BAG_UPDATE_ITEMS, _onUpdateBagItem);
            WinMsg.RegisterMsg(WinMsgType.ACTIVITY_SHOP_REFRESH, _onActivityShopRefresh);
            WinMsg.RegisterMsg(WinMsgType.ACTIVITY_SHOP_ITEM_COUNT_CHG, _onActivityShopItemCountChg);

            // Both tips are computed from the common activity info, which may already exist before
            // the mountain reply arrives; each helper leaves its tip unchanged when that info is
            // null.
            _setAchievementRewardCount();
            _setRankRewardRedCount();

            // The reply is handled by onRetMountainInfo, which finishes initialisation.
            reqActivityData();
        }

        /// <summary>
        /// 组件废弃处理函数
        /// </summary>
        /// <returns></returns>
        protected override void _onDiscard()
        {
            WinMsg.UnregisterMsg(WinMsgType.ACTIVITY_IS_STATE_START, _onActivityStart);
            WinMsg.UnregisterMsg(WinMsgType.ACHIEVE_REFRESH_ACHIEVE_LIST, _onAchieveChg);
            WinMsg.UnregisterMsg(WinMsgType.ACTIVITY_IS_STATE_END, _onActivityClose);
            WinMsg.UnregisterMsg(WinMsgType.COMMONRANK_REWARD_CHANGE, _onCommonRankRewardChg);
            WinMsg.UnregisterMsg(WinMsgType.BAG_ADD_ITEMS, _onAddBagItem);
            WinMsg.UnregisterMsg(WinMsgType.BAG_UPDATE_ITEMS, _onUpdateBagItem);
            WinMsg.UnregisterMsg(WinMsgType.ACTIVITY_SHOP_REFRESH, _onActivityShopRefresh);
            WinMsg.UnregisterMsg(WinMsgType.ACTIVITY_SHOP_ITEM_COUNT_CHG, _onActivityShopItemCountChg);
            // Runs after every handler is removed, dropping the data and resetting isInited.
            clear();

            if (_AALMonoMain.instance.showDebugOutput)
            {
                Debug.Log(string.Format("【{0}】[Hotfix] MountainComponent discard", Time.frameCount));
            }
        }

		protected override void _onInitDone()
		{
		}

		protected override void _onInitFail()
		{
		}

        /// <summary>
        /// Sets the data to null rather than emptying it; every getter and notification handler
        /// checks for null, and onRetMountainInfo builds a fresh MountainGameData on the next
        /// reply.
        /// </summary>
        public void clear()
        {
            _m_data = null;
            _m_bIsInited = false;

        }

        /// <summary>
        /// Only the start of the mountain activity triggers a new info request, but both red-tip
        /// counts are recomputed for any activity start, reading the mountain activity's info each
        /// time.
        /// </summary>
        private void _onActivityStart(object[] _params)
        {
            if (_params == null || _params.Length < 1)
            {
                return;
            }

            // The first parameter must be a boxed long; unboxing a value of any other type throws
            // InvalidCastException, and the other activity handlers below make the same cast.
            long lActivityId = (long)_params[0];
            if (lActivityId == HotfixConst.MOUNTAIN_ACTIVITY_ID)
            {
                reqActivityData();
            }

            _setAchievementRewardCount();
            _setRankRewardRedCount();
        }

        //********************** 监听活动关闭消息
        private void _onActivityClose(params object[] _obj)
        {
            if (null == _obj || _obj.Length == 0)
            {
                return;
            }

            long lActivityId = (long)_obj[0];
            if (lActivityId == HotfixConst.MOUNTAIN_ACTIVITY_ID)
            {
                // Every mountain tip this component sets is reset here: the five count tips go to
                // zero and the four time-tag tips are marked read.
                RefdataRedTipMgr.instance.setCountByRefRedTipId(HotfixConst.RED_TIP_MOUNTAIN_ACHIEVEMENT,0);
                RefdataRedTipMgr.instance.setCountByRefRedTipId(HotfixConst.RED_TIP_MOUNTAIN_RANK_REWARD,0);
                RefdataRedTipMgr.instance.setCountByRefRedTipId(HotfixConst.RED_TIP_MOUNTAIN_BOX,0);
                RefdataRedTipMgr.instance.setCountByRefRedTipId(HotfixConst.RED_TIP_MOUNTAIN_HAS_TOTEM,0);
                RefdataRedTipMgr.instance.setCountByRefRedTipId(HotfixConst.RED_TIP_MOUNTAIN_HAS_NIMAGAN,0);
                RefdataRedTipMgr.instance.setReadByRefRedTipId(HotfixConst.RED_TIP_MOUNTAIN_TIME_LIMIT_USE);//去打造台红点
                RefdataRedTipMgr.instance.setReadByRefRedTipId(HotfixConst.RED_TIP_MOUNTAIN_DOING);
                RefdataRedTipMgr.instance.setReadByRefRedTipId(HotfixConst.RED_TIP_MOUNTAIN_GAIN_ITEM);
                RefdataRedTipMgr.instance.setReadByRefRedTipId(HotfixConst.RED_TIP_MOUNTAIN_SHOP_NEW_LOCK);//活动商店红点
            }
        }


        /// <summary>
        /// 取得当前派遣道具
        /// </summary>
        public HeroInfo getCurDispatchHero()
        {
            if (null == _m_data)
            {
                return null;
            }

            // Returns null only when there is no data; otherwise the result is whatever heroComp
            // gives for CurHeroId, which comes from the full info reply or OnCurHeroIdChged.
            return NPPlayer.instance.heroComp.getHeroInfo(_m_data.CurHeroId);
        }

        /// <summary>
        /// 取得祭品值
        /// </summary>
        /// <returns></returns>
        public int getCurFaith()
        {
            if (null == _m_data)
            {
                return 0;
            }

            return _m_data.CurFaith;
        }
        
        /// <summary>
        /// 取得当前月神赐予次数
        /// </summary>
        public int getCurGiftCount()
        {
            if (null == _m_data)
            {
                return 0;
            }

            return _m_data.CurGiftCount;
        }
        /// <summary>
        /// 取得柱子个数
        /// </summary>
        public int getPoleCount()
        {
            if (null == _m_data || null == _m_data.PoleList)
            {
                return 0;
            }

            return _m_data.PoleList.Count;
        }

        private void _onCommonRankRewardChg(params object[] _obj)
        {
            _setRankRewardRedCount();
        }

        private void _onAddBagItem(params object[] _obj)
        {
            if (null == _obj || _obj.Length == 0)
            {
                return;
            }

            BagItem addBag = (BagItem)_obj[0];

            if (null == addBag)
            {
                return;
            }

            // A match against any wood config sets the gain-item time tag, once per matching
            // entry; the totem and pole counts below are recomputed for every added item, wood or
            // not.
            for(int i = 0; i < HotfixRefdataCoreMgr.instance.mountWoodCore.refList.Count; i ++)
            {
                if (addBag.itemId == HotfixRefdataCoreMgr.instance.mountWoodCore.refList[i].id)
                {
                    _calGOTOMakeRedTip_GetNewItem();
                }
            }

            _calDoneTotem();
        }

        private void _onUpdateBagItem(params object[] _obj)
        {
            if (null == _obj || _obj.Length < 2)
            {
                return;
            }

            // Expects the changed item first and the change amount, a boxed long, second.
            BagItem changedBag = (BagItem)_obj[0];
            long lChangeVal = (long)_obj[1];
            // Only increases go on: a zero or negative change returns before anything is
            // recomputed, so a drop in totem items does not update the totem count here.
            if (null == changedBag || lChangeVal <= 0)
            {
                return;
            }

            for(int i = 0; i < HotfixRefdataCoreMgr.instance.mountWoodCore.refList.Count; i ++)
            {
                if (lChangeVal > 0)
                {
                    if (changedBag.itemId == HotfixRefdataCoreMgr.instance.mountWoodCore.refList[i].id)
                    {
                        _calGOTOMakeRedTip_GetNewItem();
                    }
                }
            }
            _calDoneTotem();
        }

        private void _onAchieveChg(object[] _params)
        {
            if (_params == null || _params.Length == 0)
            {
                return;
            }

            // Only achievement lists for activity 1010 refresh the count here. The count is also
            // refreshed by the start handler and at init.
            if ((long)_params[0] != HotfixConst.MOUNTAIN_ACTIVITY_ID)
            {
                return;
            }

            _setAchievementRewardCount();
        }

        private void _setRankRewardRedCount()
        {
            // The rank tip is 1 if either the player rank or the alliance rank of the mountain
            // activity has a reward according to commonRankComp, otherwise 0; without activity
            // info the tip is left as it was.
            CommonActivityInfo info = NPPlayer.instance.commonActivityComponent.getActivityInfo(HotfixConst.MOUNTAIN_ACTIVITY_ID);
            if (null != info)
            {
                bool bPlayerUseable = NPPlayer.instance.commonRankComp.hasReward(info.ActivityMainRef.rank_id);
                bool bAllianceUseable = NPPlayer.instance.commonRankComp.hasReward(info.ActivityMainRef.alliance_rank_id);
                if (bPlayerUseable || bAllianceUseable)
                {
                    RefdataRedTipMgr.instance.setCountByRefRedTipId(HotfixConst.RED_TIP_MOUNTAIN_RANK_REWARD, 1);
                }
                else
                {
                    RefdataRedTipMgr.instance.setCountByRefRedTipId(HotfixConst.RED_TIP_MOUNTAIN_RANK_REWARD, 0);
                }
            }
        }

        private void _setAchievementRewardCount()
        {
            CommonActivityInfo info = NPPlayer.instance.commonActivityComponent.getActivityInfo(HotfixConst.MOUNTAIN_ACTIVITY_ID);
            if (null != info)
            {
                // Overwrites the achievement tip with the current count from the activity info, so
                // repeated calls never accumulate.
                RefdataRedTipMgr.instance.setCountByRefRedTipId(HotfixConst.RED_TIP_MOUNTAIN_ACHIEVEMENT, info.getAchievementRewardCount());
            }
        }

        /// <summary>
        /// 获取指定柱子信息
        /// </summary>
        public PoleInfo getPoleInfo(long _id)
        {
            if (null == _m_data || null == _m_data.PoleList)
            {
                return null;
            }

            // List.Find returns the first pole with this id, or null when none matches.
            return _m_data.PoleList.Find((PoleInfo _info) =>
            {
                return _info.Id == _id;
            });
        }

        /// <summary>
        /// 获取优先级最高柱子
        /// </summary>
        public PoleInfo getPriorityPole()
        {
            if (null == _m_data || null == _m_data.PoleList || _m_data.PoleList.Count == 0)
            {
                return null;
            }

            // MountainGameData sorts the list by ascending score on every insert, so this first
            // entry is the lowest-score pole.
            return _m_data.PoleList[0];
        }

        /// <summary>
        /// 获取最低级的柱子配置
        /// </summary>
        public MountPoleGradeRefObj getLowerPole()
        {
            List<MountPoleGradeRefObj> refList = HotfixRefdataCoreMgr.instance.mountPoleGradeCore.refList;

            if (null != refList && refList.Count > 0)
            {
                // Takes the first entry of the grade config list in its stored order; null when
                // the list is null or empty.
                return refList[0];
            }

            return null;
        }

        /// <summary>
        /// 获取最低级的图腾配置
        /// </summary>
        public MountTotemRefObj getLowerTotem()
        {
            // Linear scan for the smallest score; on a tie the earlier entry is kept, so scores
            // 30, 10, 10 return the first 10. An empty config list returns null.
            MountTotemRefObj totemRefObj = null;
            HotfixRefdataCoreMgr.instance.mountTotemCore.refList.ForEach(
                (MountTotemRefObj _refObj)=>
                {
                    if (null == totemRefObj || _refObj.score < totemRefObj.score)
                    {
                        totemRefObj = _refObj;
                    }
                }
                );
            return totemRefObj;
        }
        
        /// <summary>
        /// 添加当前方块列表
        /// </summary>
        public void AddRangeBlock(List<Block> _blockList)
        {
            if (null != _blockList && _m_data != null)
            {
                // Copies the current blocks into the caller's list instead of handing out the
                // internal list; nothing is added when there is no data or the list is null.
                _blockList.AddRange(_m_data.BlockList);
            }
        }

        /// <summary>
        /// 月神仪式点击入口红点，持有可使用道具时出现
        /// </summary>
        private void _calGOTOMakeRedTip_HaveItem()
        {
            // Sums the bag counts of all wood items; a positive total sets the tip's time tag to
            // the current second, while a zero total leaves the tag untouched rather than clearing
            // it.
            long total = 0;
            HotfixRefdataCoreMgr.instance.mountWoodCore.dealAllRef((MountWoodRefObj _refObj)=> {
                
                BagItem bag = NPPlayer.instance.bagComp.GetItem(_refObj.id);
                if (null != bag && bag.count > 0)
                {
                    total += bag.count;
                }
            });
            if (total > 0)
                RefdataRedTipMgr.instance.setTagByRefRedTipId(HotfixConst.RED_TIP_MOUNTAIN_TIME_LIMIT_USE, TimeUtil.getTimeStampSec());
        }

        /// <summary>
        /// 月神仪式农场界面，已放置柱子
        /// </summary>
        private void _calHaveDoing()
        {
            if(null == _m_data)
            {
                return;
            }

            // Sets the tag only while at least one block is stored; an empty block list leaves it
            // unchanged.
            if (null != _m_data.BlockList && _m_data.BlockList.Count > 0)
                RefdataRedTipMgr.instance.setTagByRefRedTipId(HotfixConst.RED_TIP_MOUNTAIN_DOING, TimeUtil.getTimeStampSec());

        }

        /// <summary>
        /// 获得了新物品可使用
        /// </summary>
        private void _calGOTOMakeRedTip_GetNewItem()
        {
            RefdataRedTipMgr.instance.setTagByRefRedTipId(HotfixConst.RED_TIP_MOUNTAIN_GAIN_ITEM, TimeUtil.getTimeStampSec());
        }

        /// <summary>
        /// 设置红点显示可用的 图腾和祭品
        /// </summary>
        private void _calDoneTotem()
        {
            // Two independent counts: the totem tip gets the summed bag count of every totem item,
            // e.g. bag counts 3 and 2 give 5, and the second tip gets the stored pole count, or 0
            // without data. Both overwrite earlier values, so it is called after any bag or pole
            // change.
            long totalTotem = 0;
            HotfixRefdataCoreMgr.instance.mountTotemCore.dealAllRef((MountTotemRefObj _refObj) =>
            {

                BagItem bag = NPPlayer.instance.bagComp.GetItem(_refObj.id);
                if (null != bag && bag.count > 0)
                {
                    totalTotem += bag.count;
                }
            });
            RefdataRedTipMgr.instance.setCountByRefRedTipId(HotfixConst.RED_TIP_MOUNTAIN_HAS_TOTEM, totalTotem);

            long totalItem = 0;
            if (null != _m_data && null != _m_data.PoleList)
            {
                totalItem += _m_data.PoleList.Count;
            }

            RefdataRedTipMgr.instance.setCountByRefRedTipId(HotfixConst.RED_TIP_MOUNTAIN_HAS_NIMAGAN, totalItem);
        }

        /// <summary>
        /// Both shop events only refresh the shop tip's time tag, and only for the mountain
        /// activity id.
        /// </summary>
        private void _onActivityShopRefresh(params object[] _objs)
        {
            if(null == _objs || _objs.Length == 0)
            {
                return;
            }
            long lActivityId = (long)_objs[0];
            if(lActivityId == HotfixConst.MOUNTAIN_ACTIVITY_ID)
            {
                _calActivityShopRedTip();
            }
        }

        private void _onActivityShopItemCountChg(params object[] _objs)
        {
            if(null == _objs || _objs.Length == 0)
            {
                return;
            }

            long lActivityId = (long)_objs[0];
            if(lActivityId == HotfixConst.MOUNTAIN_ACTIVITY_ID)
            {
                _calActivityShopRedTip();
            }
        }

        private void _calActivityShopRedTip()
        {
            RefdataRedTipMgr.instance.setTagByRefRedTipId(HotfixConst.RED_TIP_MOUNTAIN_SHOP_NEW_LOCK, TimeUtil.getTimeStampSec());
        }

        private void _checkActivityShopRedTip()
        {
            // Marks the shop tip read when its saved time tag is older than the current activity's
            // start in seconds, so a tag from before this activity run doesn't count; e.g. a tag
            // of 900 against a start of 1000 is marked read, 1200 is kept. Without activity info
            // it is always marked read.
            _ARedTipNode redTip = RefdataRedTipMgr.instance.getNodeByRefRedTipId(HotfixConst.RED_TIP_MOUNTAIN_SHOP_NEW_LOCK);
            if(null != redTip)
            {
                long lShopRedTipTimeTag = 0;
                AccountSettingMgr.instance.CommonRedTipTimeTagSaver.getTimeTagBySaveKey(redTip.saveKey, out lShopRedTipTimeTag);

                CommonActivityInfo actInfo = NPPlayer.instance.commonActivityComponent.getActivityInfo(HotfixConst.MOUNTAIN_ACTIVITY_ID);
                if(null != actInfo)
                {
                    long lActOpenTimeTag = TimeUtil.dateTime2Seconds(actInfo.DtStartTime);
                    if(lShopRedTipTimeTag < lActOpenTimeTag)
                    {
                        RefdataRedTipMgr.instance.setReadByRefRedTipId(HotfixConst.RED_TIP_MOUNTAIN_SHOP_NEW_LOCK);
                    }
                }
                else
                {
                    RefdataRedTipMgr.instance.setReadByRefRedTipId(HotfixConst.RED_TIP_MOUNTAIN_SHOP_NEW_LOCK);
                }
            }
        }

        /// <summary>
        /// 接受月神栏目信息
        /// </summary>
        public void onRetMountainInfo(GS2GC_200_001_RetMountainInfo _msg)
        {
            // Recreates the data if clear dropped it; updateDate then replaces each field, the two
            // lists only when the reply carries them.
            if (null == _m_data)
            {
                _m_data = new MountainGameData();
            }

            _m_data.updateDate(_msg);

            // Red tips are recomputed from the new data first; isInited and setInitDone are set
            // only after these steps have run.
            _calGOTOMakeRedTip_HaveItem();
            _calHaveDoing();

            _calDoneTotem();

            _checkActivityShopRedTip();

            _m_bIsInited = true;
            setInitDone();
            if (_AALMonoMain.instance.showDebugOutput)
            {
                Debug.Log(string.Format("【{0}】[Hotfix] MountainComponent got server data", Time.frameCount));
            }
        }
        
        /// <summary>
        /// 设置放置柱子回包
        /// </summary>
        public void RetPlacePole(GS2GC_200_002_RetPlacePole _msg)
        {
            // Closes the reconnecting overlay opened by ReqPlacePole with the same (200, 2) pair,
            // before the result is checked, so it closes on success and failure alike.
            MGGame.instance.closeAddSceneReconnecting(200, 2);

            if (_msg.getErrCode() != 0)
            {
                _AT_AdditionUIScene<GUIAddSceneCenterTip>.instance.showErrorInfo(_msg.getErrCode());
            }
            else
            {
                // On success the whole reply goes to ALMsgSys listeners under message id 2001.
                ALMsgSys.SendMsg(2001, new object[] { _msg });
            }

            // The gain-item tip is marked read whatever the outcome.
            RefdataRedTipMgr.instance.setReadByRefRedTipId(HotfixConst.RED_TIP_MOUNTAIN_GAIN_ITEM);
        }
        /// <summary>
        /// 合成图腾回包
        /// </summary>
        public void RetCombineTutem(GS2GC_200_003_RetCombineTotem _msg)
        {
            if (_msg.getErrCode() != 0)
            {
                _AT_AdditionUIScene<GUIAddSceneCenterTip>.instance.showErrorInfo(_msg.getErrCode());
            }
            else
            {
                ALMsgSys.SendMsg(HotfixMsgType.Mountain_Get_Totem, new object[] { _msg.getResultItem() });
            }
            // Totem and pole counts are recomputed even when the server returned an error, as in
            // the two sacrifice replies below.
            _calDoneTotem();

            RefdataRedTipMgr.instance.setReadByRefRedTipId(HotfixConst.RED_TIP_MOUNTAIN_GAIN_ITEM);
        }

        /// <summary>
        /// 供奉柱子回包
        /// </summary>
        public void RetSacrifyPole(GS2GC_200_004_RetSacrifyPole _msg)
        {
            if (_msg.getErrCode() != 0)
            {
                _AT_AdditionUIScene<GUIAddSceneCenterTip>.instance.showErrorInfo(_msg.getErrCode());
            }
            else
            {
                ALMsgSys.SendMsg(HotfixMsgType.Mountain_Ret_Sacrify_Pole, new object[] { _msg });
            }
            _calDoneTotem();

        }
        
        /// <summary>
        /// 供奉图腾回包
        /// </summary>
        public void RetSacrifyTotem(GS2GC_200_006_RetSacrifyTotem _msg)
        {
            if (_msg.getErrCode() != 0)
            {
                _AT_AdditionUIScene<GUIAddSceneCenterTip>.instance.showErrorInfo(_msg.getErrCode());
            }
            else
            {
                ALMsgSys.SendMsg(HotfixMsgType.Mountain_Ret_Sacrify_Totem, new object[] { _msg });
            }
            _calDoneTotem();

        }

        /// <summary>
        /// 领取月神赐予回包
        /// </summary>
        public void RetTakeGifts(GS2GC_200_005_RetTakeGifts _msg)
        {
            if (_msg.getErrCode() != 0)
            {
                _AT_AdditionUIScene<GUIAddSceneCenterTip>.instance.showErrorInfo(_msg.getErrCode());
                // On error nothing is forwarded and no red tip is touched.
                return;
            }
            ALMsgSys.SendMsg(HotfixMsgType.Mountain_Ret_Reward_Suc, new object[] { _msg });
        }

        /// <summary>
        /// 柱子材料添加通知
        /// </summary>
        public void OnAddPoleSection(GS2GC_200_052_OnAddPoleSection _msg)
        {
            if (null == _m_data)
            {
                return;
            }
            // addPoleSection fires message 2003 with the whole block list; no red tip is
            // recomputed here.
            _m_data.addPoleSection(_msg.getSection());
        }

        /// <summary>
        /// 获得月神道具通知
        /// </summary>
        public void OnGainPoleItem(GS2GC_200_053_OnGainPoleItem _msg)
        {
            if (null == _m_data)
            {
                return;
            }

            // A new pole changes the pole count, so the totem and pole tips are recomputed right
            // after.
            _m_data.addPole(_msg.getPole());
            _calDoneTotem();
        }

        /// <summary>
        /// 移除月神道具通知
        /// </summary>
        public void OnRemovedPole(GS2GC_200_056_OnRemovedPole _msg)
        {
            if (null == _m_data)
            {
                return;
            }

            _m_data.removePole(_msg.getPoleId());
            _calDoneTotem();
        }

        /// <summary>
        /// 清空柱子材料通知
        /// </summary>
        public void OnClearPoleSections(GS2GC_200_057_OnClearPoleSections _msg)
        {
            if (null == _m_data)
            {
                return;
            }
            _m_data.clearPoleSections();
        }

        /// <summary>
        /// 当前派遣道具ID更新
        /// </summary>
        public void OnCurHeroIdChged(GS2GC_200_058_OnCurHeroIdChged _msg)
        {
            if (null == _m_data)
            {
                return;
            }

            _m_data.updateCurDispatchHero(_msg.getCurHeroId());
        }

        /// <summary>
        /// 祭品更新通知
        /// </summary>
        public void OnGainMountainItems(GS2GC_200_054_OnFaithChged _msg)
        {
            if (null == _m_data)
            {
                return;
            }
            
            _m_data.updateFaith(_msg.getCurFaith());
        }

        public void OnGiftCountUpd(GS2GC_200_055_OnGiftCountChged _msg)
        {
            if (null == _m_data)
            {
                return;
            }

            // updateGif also sets the box tip count to the new gift count.
            _m_data.updateGif(_msg.getCurGiftCount());
        }

        /// <summary>
        /// 开始造柱子回包
        /// </summary>
        public void RetRoundStart(GS2GC_200_007_RetRoundStart _msg)
        {
            // Pairs with the overlay opened in ReqRoundStart and is closed before the error check,
            // so a failed start does not leave it open.
            MGGame.instance.closeAddSceneReconnecting(200, 7);
            if (_msg.getErrCode() != 0)
            {
                _AT_AdditionUIScene<GUIAddSceneCenterTip>.instance.showErrorInfo(_msg.getErrCode());
                return;
            }

            // Success is forwarded under message id 2009; the two replies below use ids 2012 and
            // 2013 the same way.
            ALMsgSys.SendMsg(2009, new object[]{ _msg });
        }

        /// <summary>
        /// 设置当前派遣道具回包
        /// </summary>
        public void RetSetHero(GS2GC_200_008_RetSetHero _msg)
        {
            if (_msg.getErrCode() != 0)
            {
                _AT_AdditionUIScene<GUIAddSceneCenterTip>.instance.showErrorInfo(_msg.getErrCode());
                return;
            }
            ALMsgSys.SendMsg(2012, new object[] { _msg });
        }

        /// <summary>
        /// 停止造柱子回包
        /// </summary>
        public void RetEnd(GS2GC_200_009_RetFinishPole _msg)
        {
            if (_msg.getErrCode() != 0)
            {
                _AT_AdditionUIScene<GUIAddSceneCenterTip>.instance.showErrorInfo(_msg.getErrCode());
                return;
            }

            ALMsgSys.SendMsg(2013, new object[] { _msg });
        }

        //*********************** 請求活動數據
        public void reqActivityData()
        {
            // Called from _dealInit and on the mountain activity start event; the reply is handled
            // by onRetMountainInfo.
            NPGSClientListener.sendMsgByLog(new GC2GS_200_001_ReqMountainInfo());
        }

        /// <summary>
        /// 請求放置柱子
        /// </summary>
        public void ReqPlacePole(long _itemId, long _timeStamp)
        {
            // Only this request and ReqRoundStart open the reconnecting overlay; their replies
            // close it with the same (200, 2) and (200, 7) pairs.
            MGGame.instance.openAddSceneReconnecting(200, 2, 0, 20.0f);
            NPGSClientListener.sendMsgByLog(new GC2GS_200_002_ReqPlacePole(_itemId, _timeStamp));
        }

        /// <summary>
        /// 请求合成图腾
        /// </summary>
        public void ReqCombineTutem(long _costItemId, int _count)
        {
            NPGSClientListener.sendMsgByLog(new GC2GS_200_003_ReqCombineTotem(_costItemId, _count));
        }

        /// <summary>
        /// 请求供奉柱子
        /// </summary>
        public void ReqSacrifyPole(int _poleId)
        {
            NPGSClientListener.sendMsgByLog(new GC2GS_200_004_ReqSacrifyPole(_poleId));
        }
        
        /// <summary>
        /// 请求领取月神赐予
        /// </summary>
        public void ReqTakeGifts()
        {
            NPGSClientListener.sendMsgByLog(new GC2GS_200_005_ReqTakeGifts());
        }

        /// <summary>
        /// 请求供奉图腾
        /// </summary>
        public void ReqSacrifyTotem(int _totemId)
        {
            NPGSClientListener.sendMsgByLog(new GC2GS_200_006_ReqSacrifyTotem(_totemId));
        }

        /// <summary>
        /// 请求开始造柱子
        /// </summary>
        public void ReqRoundStart(long _startTimeMs)
        {
            MGGame.instance.openAddSceneReconnecting(200, 7, 0, 20.0f);
            // RetRoundStart closes the overlay opened just above.
            NPGSClientListener.sendMsgByLog(new GC2GS_200_007_ReqRoundStart(_startTimeMs));
        }

        /// <summary>
        /// 请求设置道具
        /// </summary>
        public void ReqSetHero(long _heroId)
        {
            NPGSClientListener.sendMsgByLog(new GC2GS_200_008_ReqSetHero(_heroId));
        }

        /// <summary>
        /// 请求结束造柱子
        /// </summary>
        public void ReqEndMake()
        {
            NPGSClientListener.sendMsgByLog(new GC2GS_200_009_ReqFinishPole());
        }
    }
}

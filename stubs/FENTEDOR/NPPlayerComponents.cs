// Stand-ins for the client's player components that the hotfix reads (bag, ranks, team, store
// room, lazy counters, heroes): plain data that the host side fills.
using System;
using System.Collections.Generic;
using CommonEnum;

namespace FENTEDOR
{
    public class BagItem
    {
        public CommonItemData itemData;

        public long itemId { get { return itemData.subId; } }
        public long count { get { return itemData.count; } }

        /// <summary>Adds the options of the item's use row (bag_item_use), in the row's order.</summary>
        public void addRangeOptionItemList(List<CommonCostItem> _list)
        {
            BagItemUseRefObj useRef = GRefdataCoreMgr.instance.bagItemUseCore.getRef(itemId, true);
            if (null != useRef && null != useRef.option_item_list)
                _list.AddRange(useRef.option_item_list);
        }
        public BagItemRefObj itemRefObj { get { return GRefdataCoreMgr.instance.bagItemCore.getRef(itemData.subId, true); } }
    }

    /// <summary>Every item the player holds, by kind and id; the bag is the ITEM kind.</summary>
    public class PlayerBagComponent
    {
        private readonly Dictionary<Tuple<EItemType, long>, BagItem> _m_dicItems = new Dictionary<Tuple<EItemType, long>, BagItem>();

        /// <summary>Called with each item whose count grows.</summary>
        public event Action<BagItem> addItemCountEvent;

        public BagItem getItem(EItemType _itemType, long _itemId)
        {
            BagItem item;
            _m_dicItems.TryGetValue(Tuple.Create(_itemType, _itemId), out item);
            return item;
        }

        /// <summary>The bag item of that id: the ITEM kind, or an energy item, which the host keeps under FRUIT_ENERGY (see NPGCommon.getDefectCommonItem).</summary>
        public BagItem GetItem(long _itemId, bool _log = true) { return getItem(EItemType.ITEM, _itemId) ?? getItemList(EItemType.FRUIT_ENERGY).Find(_i => _i.itemId == _itemId); }

        public long GetItemCount(long _itemId) { return GetItem(_itemId)?.count ?? 0; }

        public List<BagItem> getItemList(EItemType _itemType)
        {
            List<BagItem> list = new List<BagItem>();
            foreach (KeyValuePair<Tuple<EItemType, long>, BagItem> pair in _m_dicItems)
            {
                if (pair.Key.Item1 == _itemType)
                    list.Add(pair.Value);
            }
            return list;
        }

        /// <summary>Host side: the use requests the player made (item id, count), in order; the server's reply changes the bag.</summary>
        public readonly List<Tuple<long, long>> usedItems = new List<Tuple<long, long>>();

        public void useItemForPlayer(BagItem _item, long _count) { if (null != _item) usedItems.Add(Tuple.Create(_item.itemId, _count)); }
        public void useItemForPlayer(long _itemId, long _count) { usedItems.Add(Tuple.Create(_itemId, _count)); }
        public void useItemForPlayer(BagItem _item, long _count, Action _onDone) { useItemForPlayer(_item, _count); }

        /// <summary>Host side: adds (or with a negative count takes) items, and announces it as the client does.</summary>
        public BagItem addItem(EItemType _itemType, long _itemId, long _count)
        {
            BagItem item = getItem(_itemType, _itemId);
            bool isNew = null == item;
            if (isNew)
                _m_dicItems[Tuple.Create(_itemType, _itemId)] = item = new BagItem { itemData = new CommonItemData(_itemType, _itemId, 0) };
            item.itemData.count += _count;
            if (item.count <= 0)
            {
                _m_dicItems.Remove(Tuple.Create(_itemType, _itemId));
                WinMsg.SendMsg(WinMsgType.BAG_REMOVE_ITEM, item);
                return item;
            }
            WinMsg.SendMsg(isNew ? WinMsgType.BAG_ADD_ITEM : WinMsgType.BAG_CHANGE_ITEM, item);
            if (_count > 0)
                addItemCountEvent?.Invoke(item);
            return item;
        }
    }

    public class CommonRankComponent
    {
        /// <summary>Host side: the ranks whose reward is waiting.</summary>
        public readonly HashSet<long> rewardRankIds = new HashSet<long>();
        public readonly List<long> requestedRankIds = new List<long>();

        public bool hasReward(long _rankId) { return rewardRankIds.Contains(_rankId); }

        public void reqSimpleRankInfo(long _rankId) { requestedRankIds.Add(_rankId); }
    }

    public enum ETeamRedTipType
    {
        EMPTY, TEAM, CHAT, TYPE_CHAT = CHAT, ETRT_NEW_COMMISS_NOT_APPLY,
    }

    public class TeamGroupInfo
    {
        public long teamGroupId;
        /// <summary>The player's team in the group, or null when the player has none.</summary>
        public TeamInfo myTeamInfo;
    }

    public class TeamRedTipMgr
    {
        private readonly HashSet<Tuple<long, ETeamRedTipType>> _m_setUnread = new HashSet<Tuple<long, ETeamRedTipType>>();

        public bool needShow(long _groupId, ETeamRedTipType _type) { return _m_setUnread.Contains(Tuple.Create(_groupId, _type)); }
        public long getRedTipCount(long _groupId, ETeamRedTipType _type) { return needShow(_groupId, _type) ? 1 : 0; }
        public void setNotForceRedTipRead(long _groupId, ETeamRedTipType _type) { _m_setUnread.Remove(Tuple.Create(_groupId, _type)); }

        public void setAllRedRead(long _groupId) { _m_setUnread.RemoveWhere(_t => _t.Item1 == _groupId); }
    }

    public class PlayerTeamComponent
    {
        public TeamRedTipMgr teamRedTipMgr = new TeamRedTipMgr();
        public readonly Dictionary<long, TeamGroupInfo> teamGroups = new Dictionary<long, TeamGroupInfo>();
        /// <summary>Host side: the groups whose team notices were asked for (request 063/016).</summary>
        public readonly List<long> remindMsgRequests = new List<long>();

        public void reqAllRemindMsg_063_016(long _groupId) { remindMsgRequests.Add(_groupId); }

        public TeamGroupInfo getTeamGroupInfo(long _groupId)
        {
            TeamGroupInfo info;
            teamGroups.TryGetValue(_groupId, out info);
            return info;
        }
    }

    /// <summary>The timed boxes in the store room, by box item id; requests to the server are kept where the host side reads them.</summary>
    public class StoreRoomBoxComponent
    {
        public readonly List<StoreRoomBox> boxes = new List<StoreRoomBox>();
        public readonly List<string> requests = new List<string>();

        public void getBoxList(long _boxItemId, List<StoreRoomBox> _list) { _list.AddRange(boxes.FindAll(_b => _b.boxItemId == _boxItemId)); }
        public StoreRoomBox getFirstBox(long _boxItemId)
        {
            List<StoreRoomBox> list = new List<StoreRoomBox>();
            getBoxList(_boxItemId, list);
            list.Sort(StoreRoomBox.sortByLeftTime);
            return list.Count > 0 ? list[0] : null;
        }
        public void ReqOverdueList(List<long> _boxItemIds) { requests.Add("overdue " + string.Join(",", _boxItemIds)); }
        public void ReqStoreUseOne(long _storeId) { requests.Add("use_one " + _storeId); }
        public void ReqStoreUseBatch(long _boxItemId) { requests.Add("use_batch " + _boxItemId); }
    }

    public class PlayerLazyCDInfo
    {
        public long lazyCdType;
        public long extraId;
        public long Count;
        public long MaxCount;
        /// <summary>Seconds until the next refill; 0 when full.</summary>
        public long remainSec;
    }

    /// <summary>Counters that refill over time (arrows, ...), by id and extra id.</summary>
    public class PlayerLazyCDComponent
    {
        private readonly Dictionary<Tuple<long, long>, PlayerLazyCDInfo> _m_dicInfo = new Dictionary<Tuple<long, long>, PlayerLazyCDInfo>();

        public Action<PlayerLazyCDInfo> onCountChg;
        public Action<PlayerLazyCDInfo> onCDChg;

        public PlayerLazyCDInfo getLazyCDInfo(long _refId, long _extraId = 0)
        {
            PlayerLazyCDInfo info;
            _m_dicInfo.TryGetValue(Tuple.Create(_refId, _extraId), out info);
            return info;
        }

        public long getCountValue(long _refId, long _extraId = 0) { return getLazyCDInfo(_refId, _extraId)?.Count ?? 0; }

        public long getMaxCountValue(long _refId, long _extraId = 0) { return getLazyCDInfo(_refId, _extraId)?.MaxCount ?? 0; }

        /// <summary>Host side: sets a counter and announces the change.</summary>
        public void setCount(long _refId, long _extraId, long _count, long _maxCount)
        {
            PlayerLazyCDInfo info = getLazyCDInfo(_refId, _extraId);
            if (null == info)
                _m_dicInfo[Tuple.Create(_refId, _extraId)] = info = new PlayerLazyCDInfo { lazyCdType = _refId, extraId = _extraId };
            info.Count = _count;
            info.MaxCount = _maxCount;
            onCountChg?.Invoke(info);
        }
    }

    public class HeroInfo
    {
        public long heroId;
        public string heroName;
        public HeroRefObj heroRef;
        public HeroTitleRefObj titleRef;
        public TribeInfo tribeInfo;

        public HeroInfo() { }

        /// <summary>A hero the player has not got, shown from its table row.</summary>
        public HeroInfo(HeroRefObj _heroRef)
        {
            heroRef = _heroRef;
            heroId = null == _heroRef ? 0 : _heroRef.id;
        }

        public long id { get { return heroId; } }

        public GSpriteIndex getHeadIcon() { return heroRef?.head_icon; }

        public TribeInfo getHeroTribe() { return tribeInfo; }
    }

    public class PlayerHeroComponent
    {
        public readonly Dictionary<long, HeroInfo> heroes = new Dictionary<long, HeroInfo>();

        public bool isHeroUnlock(long _heroId) { return heroes.ContainsKey(_heroId); }

        public void addRangeToList(List<HeroInfo> _list) { _list.AddRange(heroes.Values); }

        public HeroInfo getHeroInfo(long _heroId)
        {
            HeroInfo info;
            heroes.TryGetValue(_heroId, out info);
            return info;
        }
    }
}

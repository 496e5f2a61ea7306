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

        public BagItem GetItem(long _itemId, bool _log = true) { return getItem(EItemType.ITEM, _itemId); }

        public long GetItemCount(long _itemId) { return GetItem(_itemId)?.count ?? 0; }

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
    }

    public class TeamRedTipMgr
    {
        private readonly HashSet<Tuple<long, ETeamRedTipType>> _m_setUnread = new HashSet<Tuple<long, ETeamRedTipType>>();

        public bool needShow(long _groupId, ETeamRedTipType _type) { return _m_setUnread.Contains(Tuple.Create(_groupId, _type)); }

        public void setAllRedRead(long _groupId) { _m_setUnread.RemoveWhere(_t => _t.Item1 == _groupId); }

        /// <summary>Host side: a red tip to show.</summary>
        public void addRed(long _groupId, ETeamRedTipType _type) { _m_setUnread.Add(Tuple.Create(_groupId, _type)); }
    }

    public class PlayerTeamComponent
    {
        public TeamRedTipMgr teamRedTipMgr = new TeamRedTipMgr();
        public readonly Dictionary<long, TeamGroupInfo> teamGroups = new Dictionary<long, TeamGroupInfo>();

        public TeamGroupInfo getTeamGroupInfo(long _groupId)
        {
            TeamGroupInfo info;
            teamGroups.TryGetValue(_groupId, out info);
            return info;
        }
    }

    public class StoreRoomBoxComponent
    {
    }

    public class PlayerLazyCDInfo
    {
        public long lazyCdType;
        public long extraId;
        public long Count;
        public long MaxCount;
    }

    /// <summary>Counters that refill over time (arrows, ...), by id and extra id.</summary>
    public class PlayerLazyCDComponent
    {
        private readonly Dictionary<Tuple<long, long>, PlayerLazyCDInfo> _m_dicInfo = new Dictionary<Tuple<long, long>, PlayerLazyCDInfo>();

        public Action<PlayerLazyCDInfo> onCountChg;

        public PlayerLazyCDInfo getLazyCDInfo(long _refId, long _extraId)
        {
            PlayerLazyCDInfo info;
            _m_dicInfo.TryGetValue(Tuple.Create(_refId, _extraId), out info);
            return info;
        }

        public long getCountValue(long _refId, long _extraId) { return getLazyCDInfo(_refId, _extraId)?.Count ?? 0; }

        public long getMaxCountValue(long _refId, long _extraId) { return getLazyCDInfo(_refId, _extraId)?.MaxCount ?? 0; }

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
    }

    public class PlayerHeroComponent
    {
        public readonly Dictionary<long, HeroInfo> heroes = new Dictionary<long, HeroInfo>();

        public HeroInfo getHeroInfo(long _heroId)
        {
            HeroInfo info;
            heroes.TryGetValue(_heroId, out info);
            return info;
        }
    }
}

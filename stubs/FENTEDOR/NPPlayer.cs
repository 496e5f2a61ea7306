// Stand-in for the client's player data (FENTEDOR.NPPlayer and the components that the hotfix
// reads): plain data that the host side fills; a change that the client would announce is sent
// as the client's window message.
using System;
using System.Collections.Generic;

namespace FENTEDOR
{
    public class NPPlayer
    {
        public static readonly NPPlayer instance = new NPPlayer();

        /// <summary>Host side: the player's character id.</summary>
        public long cid;

        public CommonActivityComponent commonActivityComponent = new CommonActivityComponent();
        public PlayerBagComponent bagComp = new PlayerBagComponent();
        public CommonRankComponent commonRankComp = new CommonRankComponent();
        public PlayerTeamComponent teamComponent = new PlayerTeamComponent();
        public StoreRoomBoxComponent storeRoomBoxComp = new StoreRoomBoxComponent();
        public PlayerLazyCDComponent lazyCdComp = new PlayerLazyCDComponent();
        public PlayerHeroComponent heroComp = new PlayerHeroComponent();
        public PlayerInfoComponent playerInfoComp = new PlayerInfoComponent();
        public PlayerConsortComponent consortComp = new PlayerConsortComponent();
    }

    public class ActivityMainRefObj : ALPackage._IALBasicRefObj
    {
        public long id;
        public long rank_id;
        public long alliance_rank_id;
        public long team_group_id;
        public List<CommonItem> activity_limit_time_item_list;

        public long _refId { get { return id; } }
    }

    public class CommonActivityInfo
    {
        public long id;
        public ActivityMainRefObj ActivityMainRef = new ActivityMainRefObj();
        public EActivityStatus ActivityStatus;
        public DateTime DtStartTime;
        public DateTime DtEndTime;
        public List<CommonActivityAchieveInfo> achieveList = new List<CommonActivityAchieveInfo>();

        /// <summary>The end as whole seconds of the host clock (Time.realtimeSinceStartup).</summary>
        public long timeToEnd { get { return (long)(DtEndTime - TimeUtil.serverStartTime).TotalSeconds; } }

        public long getAchievementRewardCount()
        {
            return achieveList.FindAll(_a => !_a.IsComplete && null != _a.CurStepInfo && _a.CurCount >= _a.CurStepInfo.CompleteCount).Count;
        }

        /// <summary>Adds the achievements that are (once) or are not (!once) one-off.</summary>
        public void addAchieveRangeToList(List<CommonActivityAchieveInfo> _list, bool _once)
        {
            _list.AddRange(achieveList.FindAll(_a => _a.isOnce == _once));
        }
    }

    public class AchievementRefObj
    {
        public long id;
        public long activity_id;
    }

    public class AchieveStepInfo
    {
        public long CompleteCount;
    }

    public class CommonActivityAchieveInfo
    {
        public long id;
        public bool isOnce;
        public bool IsComplete;
        public long CurCount;
        public AchieveStepInfo CurStepInfo;
        public AchievementRefObj AchievementRef = new AchievementRefObj();
    }

    public class CommonActivityComponent
    {
        private readonly Dictionary<long, CommonActivityInfo> _m_dicActivity = new Dictionary<long, CommonActivityInfo>();

        public CommonActivityInfo getActivityInfo(long _activityId)
        {
            CommonActivityInfo info;
            _m_dicActivity.TryGetValue(_activityId, out info);
            return info;
        }

        /// <summary>Host side: the activity shops' items, by activity id and shop item id.</summary>
        public readonly Dictionary<Tuple<long, long>, CommonActivityCommonShopItemInfo> shopItems = new Dictionary<Tuple<long, long>, CommonActivityCommonShopItemInfo>();

        public CommonActivityCommonShopItemInfo getCommonActivityCommonShopItemInfo(long _activityId, long _shopItemId)
        {
            CommonActivityCommonShopItemInfo info;
            shopItems.TryGetValue(Tuple.Create(_activityId, _shopItemId), out info);
            return info;
        }

        public EActivityStatus getActivityStatus(long _activityId)
        {
            CommonActivityInfo info = getActivityInfo(_activityId);
            return null == info ? EActivityStatus.NONE : info.ActivityStatus;
        }

        public bool isActivityRunning(long _activityId)
        {
            return getActivityStatus(_activityId) == EActivityStatus.START;
        }

        public CommonActivityAchieveInfo getAchievementInfo(long _achieveId)
        {
            foreach (CommonActivityInfo info in _m_dicActivity.Values)
            {
                CommonActivityAchieveInfo achieve = info.achieveList.Find(_a => _a.id == _achieveId);
                if (null != achieve)
                    return achieve;
            }
            return null;
        }

        /// <summary>
        /// Host side: sets an activity's state, as the server's activity push does, and announces
        /// a start, an end or a close with the activity id.
        /// </summary>
        public CommonActivityInfo setActivityStatus(long _activityId, EActivityStatus _status)
        {
            CommonActivityInfo info = getActivityInfo(_activityId);
            if (null == info)
                _m_dicActivity[_activityId] = info = new CommonActivityInfo { id = _activityId, ActivityMainRef = new ActivityMainRefObj { id = _activityId } };
            info.ActivityStatus = _status;
            if (_status == EActivityStatus.START)
                WinMsg.SendMsg(WinMsgType.ACTIVITY_START, _activityId);
            else if (_status == EActivityStatus.END)
                WinMsg.SendMsg(WinMsgType.ACTIVITY_END, _activityId);
            else if (_status == EActivityStatus.NONE)
                WinMsg.SendMsg(WinMsgType.ACTIVITY_CLOSE, _activityId);
            return info;
        }
    }
}

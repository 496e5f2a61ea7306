// Stand-in for the client's own tables (FENTEDOR.GRefdataCoreMgr): the ones that the hotfix
// reads, held as plain rows that the host side fills; and the bag item use table, which a hotfix
// patcher patches.
using System.Collections.Generic;
using ALPackage;
using UnityEngine;

namespace FENTEDOR
{
    public class GRefdataCoreMgr
    {
        public static readonly GRefdataCoreMgr instance = new GRefdataCoreMgr();

        public GSOBagItemUseRefSet bagItemUseCore = new GSOBagItemUseRefSet();
        public GRefSet<BagItemRefObj> bagItemCore = new GRefSet<BagItemRefObj>();
        public GRefSet<ActivityMainRefObj> activityMainRefCore = new GRefSet<ActivityMainRefObj>();
        public GRefSet<TeamGroupRefObj> teamGroupRefCore = new GRefSet<TeamGroupRefObj>();
        public GRefSet<QualityRefObj> qualityCore = new GRefSet<QualityRefObj>();
        public GRefSet<TDSceneRefObj> tdSceneRefMap = new GRefSet<TDSceneRefObj>();
        public GRefSet<SfxRefObj> sfxRefCore = new GRefSet<SfxRefObj>();
        public GRefSet<CommonBoxRefObj> commonBoxRefCore = new GRefSet<CommonBoxRefObj>();
        public GRefSet<StoreRoomBoxRefObj> storeRoomBoxRefCore = new GRefSet<StoreRoomBoxRefObj>();
        public GRefSet<HeroRefObj> heroRefCore = new GRefSet<HeroRefObj>();
        public GRefSet<global::ConsortRefObj> consortRefCore = new GRefSet<global::ConsortRefObj>();
        public GRefSet<AllianceFlagRefObj> allianceFlagRefCore = new GRefSet<AllianceFlagRefObj>();
        public GRefSet<PlayerLazyCDRefObj> lazyCdRefCore = new GRefSet<PlayerLazyCDRefObj>();
        public GRefSet<RewardRefObj> rewardMap = new GRefSet<RewardRefObj>();
        public GRefSet<global::ConsortMessageRefObj> consortMessageRefCore = new GRefSet<global::ConsortMessageRefObj>();
        public GRefSet<TribeResRefObj> tribeResRefCore = new GRefSet<TribeResRefObj>();
        public GeneralRefObj general = new GeneralRefObj();

        public TeamGroupRefObj getTeamGroupRefByActivityId(long _activityId)
        {
            return teamGroupRefCore.refList.Find(_r => _r.activity_id == _activityId);
        }

        /// <summary>The quality row of a class and level; the id of a row is class * 100 + level.</summary>
        public QualityRefObj getQuality(EQualityClass _class, long _quality)
        {
            return qualityCore.getRef((long)_class * 100 + _quality, true);
        }
    }

    public class GRefSet<T> where T : _IALBasicRefObj
    {
        public readonly List<T> refList = new List<T>();

        public T getRef(long _id, bool _canNull = false)
        {
            T refObj = refList.Find(_r => _r._refId == _id);
            if (null == refObj && !_canNull)
                Debug.LogError(typeof(T).Name + " has no row " + _id);
            return refObj;
        }

        public void addRef(T _refObj)
        {
            refList.RemoveAll(_r => _r._refId == _refObj._refId);
            refList.Add(_refObj);
        }
    }

    public class GSOBagItemUseRefSet : GRefSet<BagItemUseRefObj>
    {
        public static string objName { get { return "bag_item_use"; } }
    }

    public class BagItemUseRefObj : _IALBasicRefObj
    {
        public long id;
        public List<CommonCostItem> option_item_list;

        public long _refId { get { return id; } }
    }

    public class BagItemRefObj : _IALBasicRefObj
    {
        public long id;
        public string transDesc;
        public string transName;
        public string transSource;
        public GSpriteIndex spt_icon;
        public GTextureIndex tex_icon;
        public long quality;

        public long _refId { get { return id; } }
    }

    public class TeamGroupRefObj : _IALBasicRefObj
    {
        public long group_id;
        public long activity_id;
        public long team_rank_id;
        public CommonItem rank_item;

        public long _refId { get { return group_id; } }
    }

    public enum EQualityClass { QC_ITEM = 1 }

    public class QualityRefObj : _IALBasicRefObj
    {
        public long id;
        public Color font_color;

        public long _refId { get { return id; } }
    }
}

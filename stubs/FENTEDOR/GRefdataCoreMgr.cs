// Stand-in for the client's own tables (FENTEDOR.GRefdataCoreMgr): only the bag item use table,
// which a hotfix patcher patches, held as plain rows that the host side fills.
using System.Collections.Generic;
using ALPackage;

namespace FENTEDOR
{
    public class GRefdataCoreMgr
    {
        public static readonly GRefdataCoreMgr instance = new GRefdataCoreMgr();

        public GSOBagItemUseRefSet bagItemUseCore = new GSOBagItemUseRefSet();
    }

    public class BagItemUseRefObj : _IALBasicRefObj
    {
        public long id;
        public List<CommonCostItem> option_item_list;

        public long _refId { get { return id; } }
    }

    public class GSOBagItemUseRefSet
    {
        public static string objName { get { return "bag_item_use"; } }

        private readonly Dictionary<long, BagItemUseRefObj> _m_dicRef = new Dictionary<long, BagItemUseRefObj>();

        public BagItemUseRefObj getRef(long _id, bool _canNull = false)
        {
            BagItemUseRefObj refObj;
            if (!_m_dicRef.TryGetValue(_id, out refObj) && !_canNull)
                Debug.LogError("bag_item_use has no row " + _id);
            return refObj;
        }

        public void addRef(BagItemUseRefObj _refObj)
        {
            _m_dicRef[_refObj._refId] = _refObj;
        }
    }
}

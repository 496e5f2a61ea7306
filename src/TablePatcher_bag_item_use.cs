/*
 * Maps each row of the table named by GSOBagItemUseRefSet.objName to a BagItemUseRefObj held in
 * GRefdataCoreMgr.instance.bagItemUseCore, keyed by the row's id. onlyServerUseList is never
 * filled, so onlyServerUseLine returns false for every key.
 */
using System;
using FENTEDOR;
using System.Collections.Generic;
using ALPackage;

public class TablePatcher_bag_item_use : _AHotFixTablePatcherBase<BagItemUseRefObj>
{
    public override int getOrder() {
        return 1;
    }

    public override string getTableName() {
        return GSOBagItemUseRefSet.objName;
    }

    protected override BagItemUseRefObj ensureRefObj(Dictionary<string, string> _line) {
        // A missing "id" column makes the dictionary indexer throw, a non-numeric id makes
        // long.Parse throw, and an empty id returns null.
        string idStr = _line["id"];
        if (string.IsNullOrEmpty(idStr)) {
            return null;
        }
        long id = long.Parse(idStr);
        BagItemUseRefObj refObj = GRefdataCoreMgr.instance.bagItemUseCore.getRef(id, true);
        // For an id not yet held, a new object is created and registered through addRef.
        if (null == refObj) {
            refObj = new BagItemUseRefObj();
            GRefdataCoreMgr.instance.bagItemUseCore.addRef(refObj);
        }
        return refObj;
    }

    private HashSet<string> onlyServerUseList;
    
    public override bool onlyServerUseLine(string _key) {
        return (null != onlyServerUseList) && onlyServerUseList.Contains(_key);
    }
}

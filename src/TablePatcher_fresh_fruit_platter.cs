/*
 * Maps each row of the fresh fruit platter table to a GeneralFreshFruitPlatterRefObj in
 * generalFreshFruitPlatterCore. It reuses the object held for the row's id, or appends a new one
 * to refList when none exists.
 */
using System;
using FENTEDOR;
using System.Collections.Generic;
using FENTEDOR.Hotfix;

public class TablePatcher_fresh_fruit_platter : _AHotFixTablePatcherBase<GeneralFreshFruitPlatterRefObj>
{
    public override int getOrder() {
        return 1;
    }

    public override string getTableName() {
        return GeneralFreshFruitPlatterRefObj.objName;
    }

    protected override GeneralFreshFruitPlatterRefObj ensureRefObj(Dictionary<string, string> _line) {
        // An empty id returns null, and a non-numeric id makes long.Parse throw.
        string idStr = _line["id"];
        if (string.IsNullOrEmpty(idStr)) {
            return null;
        }
        long id = long.Parse(idStr);
        GeneralFreshFruitPlatterRefObj refObj = HotfixRefdataCoreMgr.instance.generalFreshFruitPlatterCore.getRef(id);
        if (null == refObj) {
            refObj = new GeneralFreshFruitPlatterRefObj();
            HotfixRefdataCoreMgr.instance.generalFreshFruitPlatterCore.refList.Add(refObj);
        }
        return refObj;
    }

    /// <summary>
    /// onlyServerUseLine returns true only for these six keys, matched exactly with the default
    /// case-sensitive string comparison; every other key returns false.
    /// </summary>
    private HashSet<string> onlyServerUseList = new HashSet<string>(){"name", "reward_id", "tex_icon", "sort_v",
                                                                      "make_desc", "make_desc_args"};
    
    public override bool onlyServerUseLine(string _key) {
        return (null != onlyServerUseList) && onlyServerUseList.Contains(_key);
    }
}

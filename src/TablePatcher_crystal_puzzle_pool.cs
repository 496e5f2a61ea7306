/*
 * Maps each row of the crystal puzzle pool table to a CrystalPuzzleItemPoolRefObj in
 * crystalPuzzleItemPoolCore, keyed by the row's id. A held object is reused, while an unknown id
 * gets a new object appended to refList. No key is treated as server-only.
 */
using System;
using FENTEDOR;
using System.Collections.Generic;
using FENTEDOR.Hotfix;

public class TablePatcher_crystal_puzzle_pool : _AHotFixTablePatcherBase<CrystalPuzzleItemPoolRefObj>
{
    public override int getOrder() {
        return 1;
    }

    public override string getTableName() {
        return CrystalPuzzleItemPoolRefObj.objName;
    }

    protected override CrystalPuzzleItemPoolRefObj ensureRefObj(Dictionary<string, string> _line) {
        // An empty id yields null without creating anything; a non-numeric id makes long.Parse
        // throw.
        string idStr = _line["id"];
        if (string.IsNullOrEmpty(idStr)) {
            return null;
        }
        long id = long.Parse(idStr);
        CrystalPuzzleItemPoolRefObj refObj = HotfixRefdataCoreMgr.instance.crystalPuzzleItemPoolCore.getRef(id);
        if (null == refObj) {
            refObj = new CrystalPuzzleItemPoolRefObj();
            HotfixRefdataCoreMgr.instance.crystalPuzzleItemPoolCore.refList.Add(refObj);
        }
        return refObj;
    }

    private HashSet<string> onlyServerUseList;
    
    public override bool onlyServerUseLine(string _key) {
        return (null != onlyServerUseList) && onlyServerUseList.Contains(_key);
    }
}

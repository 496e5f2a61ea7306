/*
 * Maps each row of the crystal puzzle line table to a CrystalPuzzleLineRefObj in
 * HotfixRefdataCoreMgr.instance.crystalPuzzleLineCore. It reuses the object already held for the
 * row's id, or appends a new one to refList. onlyServerUseList stays null, so no key is marked
 * server-only.
 */
using System;
using FENTEDOR;
using System.Collections.Generic;
using FENTEDOR.Hotfix;

public class TablePatcher_crystal_puzzle_line : _AHotFixTablePatcherBase<CrystalPuzzleLineRefObj>
{
    public override int getOrder() {
        return 1;
    }

    public override string getTableName() {
        return CrystalPuzzleLineRefObj.objName;
    }

    protected override CrystalPuzzleLineRefObj ensureRefObj(Dictionary<string, string> _line) {
        // An empty id returns null, and a non-numeric id makes long.Parse throw.
        string idStr = _line["id"];
        if (string.IsNullOrEmpty(idStr)) {
            return null;
        }
        long id = long.Parse(idStr);
        CrystalPuzzleLineRefObj refObj = HotfixRefdataCoreMgr.instance.crystalPuzzleLineCore.getRef(id);
        if (null == refObj) {
            refObj = new CrystalPuzzleLineRefObj();
            HotfixRefdataCoreMgr.instance.crystalPuzzleLineCore.refList.Add(refObj);
        }
        return refObj;
    }

    private HashSet<string> onlyServerUseList;
    
    public override bool onlyServerUseLine(string _key) {
        return (null != onlyServerUseList) && onlyServerUseList.Contains(_key);
    }
}

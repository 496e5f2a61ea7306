/*
 * Treats the crystal puzzle other table as a general table: isGeneral returns true, and
 * ensureRefObj returns the single crystalPuzzleOtherGeneralCore object for every row, whatever the
 * row holds. onlyServerUseList stays null, so onlyServerUseLine is false for every key.
 */
using System;
using FENTEDOR;
using System.Collections.Generic;
using FENTEDOR.Hotfix;

public class TablePatcher_crystal_puzzle_other : _AHotFixTablePatcherBase<CrystalPuzzleOtherRefObj>
{
    public override int getOrder() {
        return 1;
    }

    public override string getTableName() {
        return CrystalPuzzleOtherRefObj.objName;
    }

    protected override CrystalPuzzleOtherRefObj ensureRefObj(Dictionary<string, string> _line) {
        return HotfixRefdataCoreMgr.instance.crystalPuzzleOtherGeneralCore;
    }

    protected override bool isGeneral() {
        return true;
    }

    private HashSet<string> onlyServerUseList;
    
    public override bool onlyServerUseLine(string _key) {
        return (null != onlyServerUseList) && onlyServerUseList.Contains(_key);
    }
}

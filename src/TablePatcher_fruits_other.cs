/*
 * Treats the fruits other table as a general table: isGeneral returns true, and every row resolves
 * to the one shared fruitsGeneralCore object. onlyServerUseList is left null, so onlyServerUseLine
 * is always false.
 */
using System;
using FENTEDOR;
using System.Collections.Generic;
using FENTEDOR.Hotfix;

public class TablePatcher_fruits_other : _AHotFixTablePatcherBase<FruitsOtherRefObj>
{
    public override int getOrder() {
        return 1;
    }

    public override string getTableName() {
        return FruitsOtherRefObj.objName;
    }

    protected override FruitsOtherRefObj ensureRefObj(Dictionary<string, string> _line) {
        return HotfixRefdataCoreMgr.instance.fruitsGeneralCore;
    }

    protected override bool isGeneral() {
        return true;
    }

    private HashSet<string> onlyServerUseList;
    
    public override bool onlyServerUseLine(string _key) {
        return (null != onlyServerUseList) && onlyServerUseList.Contains(_key);
    }
}

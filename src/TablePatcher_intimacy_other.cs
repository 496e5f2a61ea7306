/*
 * Treats the intimacy other table as a general table: isGeneral returns true, and ensureRefObj
 * hands back the same intimacyGeneralCore object for every row. onlyServerUseList stays null, so
 * onlyServerUseLine returns false for any key.
 */
using System;
using FENTEDOR;
using System.Collections.Generic;
using FENTEDOR.Hotfix;

public class TablePatcher_intimacy_other : _AHotFixTablePatcherBase<IntimacyOtherRefObj>
{
    public override int getOrder() {
        return 1;
    }

    public override string getTableName() {
        return IntimacyOtherRefObj.objName;
    }

    protected override IntimacyOtherRefObj ensureRefObj(Dictionary<string, string> _line) {
        return HotfixRefdataCoreMgr.instance.intimacyGeneralCore;
    }

    protected override bool isGeneral() {
        return true;
    }

    private HashSet<string> onlyServerUseList;
    
    public override bool onlyServerUseLine(string _key) {
        return (null != onlyServerUseList) && onlyServerUseList.Contains(_key);
    }
}

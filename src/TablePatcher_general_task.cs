/*
 * Maps general task table rows onto GeneralTaskRefObj objects already held in generalTaskCore.
 * Only the task_desc_args key is reported as server-only.
 */
using System;
using FENTEDOR;
using System.Collections.Generic;
using FENTEDOR.Hotfix;

public class TablePatcher_general_task : _AHotFixTablePatcherBase<GeneralTaskRefObj>
{
    public override int getOrder() {
        return 1;
    }

    public override string getTableName() {
        return GeneralTaskRefObj.objName;
    }

    protected override GeneralTaskRefObj ensureRefObj(Dictionary<string, string> _line) {
        // No object is created here, so an id not yet in generalTaskCore yields whatever getRef
        // returns. An empty id returns null, and a non-numeric id makes long.Parse throw.
        string idStr = _line["id"];
        if (string.IsNullOrEmpty(idStr)) {
            return null;
        }
        long id = long.Parse(idStr);
        return HotfixRefdataCoreMgr.instance.generalTaskCore.getRef(id);
    }

    private HashSet<string> onlyServerUseList = new HashSet<string>(){"task_desc_args"};
    
    public override bool onlyServerUseLine(string _key) {
        return (null != onlyServerUseList) && onlyServerUseList.Contains(_key);
    }
}

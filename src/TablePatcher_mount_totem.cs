/*
 * Maps each row of the mount totem table to a MountTotemRefObj in mountTotemCore, keyed by the
 * row's id. A held object is reused, or else a new one is appended to refList. onlyServerUseList
 * stays null.
 */
using System;
using FENTEDOR;
using System.Collections.Generic;
using FENTEDOR.Hotfix;

public class TablePatcher_mount_totem : _AHotFixTablePatcherBase<MountTotemRefObj>
{
    public override int getOrder() {
        return 1;
    }

    public override string getTableName() {
        return MountTotemRefObj.objName;
    }

    protected override MountTotemRefObj ensureRefObj(Dictionary<string, string> _line) {
        // An empty id returns null, and a non-numeric id makes long.Parse throw.
        string idStr = _line["id"];
        if (string.IsNullOrEmpty(idStr)) {
            return null;
        }
        long id = long.Parse(idStr);
        MountTotemRefObj refObj = HotfixRefdataCoreMgr.instance.mountTotemCore.getRef(id);
        if (null == refObj) {
            refObj = new MountTotemRefObj();
            HotfixRefdataCoreMgr.instance.mountTotemCore.refList.Add(refObj);
        }
        return refObj;
    }

    private HashSet<string> onlyServerUseList;
    
    public override bool onlyServerUseLine(string _key) {
        return (null != onlyServerUseList) && onlyServerUseList.Contains(_key);
    }
}

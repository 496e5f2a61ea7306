/*
 * Maps each row of the puzzle pool table to a PuzzleItemPoolRefObj in puzzleItemPoolCore, keyed by
 * the row's id. It reuses the object held for that id, or appends a new one to refList. No key is
 * server-only.
 */
using System;
using FENTEDOR;
using System.Collections.Generic;
using FENTEDOR.Hotfix;

public class TablePatcher_puzzle_pool : _AHotFixTablePatcherBase<PuzzleItemPoolRefObj>
{
    public override int getOrder() {
        return 1;
    }

    public override string getTableName() {
        return PuzzleItemPoolRefObj.objName;
    }

    protected override PuzzleItemPoolRefObj ensureRefObj(Dictionary<string, string> _line) {
        // An empty id returns null without creating anything, and a non-numeric id makes
        // long.Parse throw.
        string idStr = _line["id"];
        if (string.IsNullOrEmpty(idStr)) {
            return null;
        }
        long id = long.Parse(idStr);
        PuzzleItemPoolRefObj refObj = HotfixRefdataCoreMgr.instance.puzzleItemPoolCore.getRef(id);
        if (null == refObj) {
            refObj = new PuzzleItemPoolRefObj();
            HotfixRefdataCoreMgr.instance.puzzleItemPoolCore.refList.Add(refObj);
        }
        return refObj;
    }

    private HashSet<string> onlyServerUseList;
    
    public override bool onlyServerUseLine(string _key) {
        return (null != onlyServerUseList) && onlyServerUseList.Contains(_key);
    }
}

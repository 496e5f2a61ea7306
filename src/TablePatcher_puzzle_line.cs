/*
 * Maps each row of the puzzle line table to a PuzzleLineRefObj in puzzleLineCore, keyed by the
 * row's id. An existing object is reused, or else a new one is appended to refList.
 * onlyServerUseList stays null.
 */
using System;
using FENTEDOR;
using System.Collections.Generic;
using FENTEDOR.Hotfix;

public class TablePatcher_puzzle_line : _AHotFixTablePatcherBase<PuzzleLineRefObj>
{
    public override int getOrder() {
        return 1;
    }

    public override string getTableName() {
        return PuzzleLineRefObj.objName;
    }

    protected override PuzzleLineRefObj ensureRefObj(Dictionary<string, string> _line) {
        // An empty id returns null, and a non-numeric id makes long.Parse throw.
        string idStr = _line["id"];
        if (string.IsNullOrEmpty(idStr)) {
            return null;
        }
        long id = long.Parse(idStr);
        PuzzleLineRefObj refObj = HotfixRefdataCoreMgr.instance.puzzleLineCore.getRef(id);
        if (null == refObj) {
            refObj = new PuzzleLineRefObj();
            HotfixRefdataCoreMgr.instance.puzzleLineCore.refList.Add(refObj);
        }
        return refObj;
    }

    private HashSet<string> onlyServerUseList;
    
    public override bool onlyServerUseLine(string _key) {
        return (null != onlyServerUseList) && onlyServerUseList.Contains(_key);
    }
}

/*
 * Maps each step reward row to a GeneralTaskStepRewardRefObj in generalTaskStepRewardCore, reusing
 * the object held for its id or appending a new one. Once the lines have been applied, entries
 * whose id is above the largest patched id are dropped. Only reward_num is server-only.
 */
using System;
using FENTEDOR;
using System.Collections.Generic;
using FENTEDOR.Hotfix;

public class TablePatcher_general_task_step_reward : _AHotFixTablePatcherBase<GeneralTaskStepRewardRefObj>
{
    public override int getOrder() {
        return 1;
    }

    public override string getTableName() {
        return GeneralTaskStepRewardRefObj.objName;
    }

    protected override GeneralTaskStepRewardRefObj ensureRefObj(Dictionary<string, string> _line) {
        // An empty id returns null, and a non-numeric id makes long.Parse throw.
        string idStr = _line["id"];
        if (string.IsNullOrEmpty(idStr)) {
            return null;
        }
        long id = long.Parse(idStr);
        GeneralTaskStepRewardRefObj refObj = HotfixRefdataCoreMgr.instance.generalTaskStepRewardCore.getRef(id);
        if (null == refObj) {
            refObj = new GeneralTaskStepRewardRefObj();
            HotfixRefdataCoreMgr.instance.generalTaskStepRewardCore.refList.Add(refObj);
        }
        return refObj;
    }

    protected override void onLinesUpdatedOver(List<GeneralTaskStepRewardRefObj> patchedLines) {
        // Removes every held entry whose _refId exceeds the largest patched id. With patched ids
        // 1, 2 and 5 and held ids 1 to 8, entries 6, 7 and 8 are removed. An empty patch gives
        // maxId 0, which removes every entry with a positive id.
        long maxId = calMaxId(patchedLines);
        // Walking the list backwards lets RemoveAt shift only indices that have already been
        // visited.
        for (int iRef = HotfixRefdataCoreMgr.instance.generalTaskStepRewardCore.refList.Count - 1;  iRef >= 0; --iRef) {
            if (HotfixRefdataCoreMgr.instance.generalTaskStepRewardCore.refList[iRef]._refId > maxId) {
                HotfixRefdataCoreMgr.instance.generalTaskStepRewardCore.refList.RemoveAt(iRef);
            }
        }
    }
    
    private long calMaxId(List<GeneralTaskStepRewardRefObj> _patchedLines) {
        // Starting at 0 means negative or zero ids never raise the maximum.
        long maxV = 0;
        foreach (GeneralTaskStepRewardRefObj refObj in _patchedLines) {
            if (refObj._refId > maxV) {
                maxV = refObj._refId;
            }
        }
        return maxV;
    }

    private HashSet<string> onlyServerUseList = new HashSet<string>(){"reward_num"};
    
    public override bool onlyServerUseLine(string _key) {
        return (null != onlyServerUseList) && onlyServerUseList.Contains(_key);
    }
}

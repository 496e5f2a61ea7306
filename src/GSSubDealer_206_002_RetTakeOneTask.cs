using Hotfix.GS2GC.p206_TaskOp;
using ALBasicProtocolPack;
using FENTEDOR.Hotfix;

/// <summary>
/// Take-one-task reply handler. A null reply is ignored rather than passed to the task component.
/// </summary>
public class GSSubDealer_206_002_RetTakeOneTask : HotfixSubDealer<GS2GC_206_002_RetTakeOneTask> {
    protected override void _dealProtocolByLog(_IALProtocolDealer _dealer, GS2GC_206_002_RetTakeOneTask _msg) {
        if (_msg == null) {
            return;
        }
        ModelUtil.generalTaskComponent.RetTakeOneTask(_msg);
    }
}

using Hotfix.GS2GC.p206_TaskOp;
using ALBasicProtocolPack;
using FENTEDOR.Hotfix;

/// <summary>
/// Push handler for a changed task taken count. A null message is dropped before dispatch.
/// </summary>
public class GSSubDealer_206_053_OnTaskTakenCountChged : HotfixSubDealer<GS2GC_206_053_OnTaskTakenCountChged> {
    protected override void _dealProtocolByLog(_IALProtocolDealer _dealer, GS2GC_206_053_OnTaskTakenCountChged _msg) {
        if (_msg == null) {
            return;
        }
        ModelUtil.generalTaskComponent.OnTaskTakenCountChged(_msg);
    }
}

using Hotfix.GS2GC.p206_TaskOp;
using ALBasicProtocolPack;
using FENTEDOR.Hotfix;

/// <summary>
/// Take-one-step reply handler. A null reply returns early and never reaches the task component.
/// </summary>
public class GSSubDealer_206_003_RetTakeOneStep : HotfixSubDealer<GS2GC_206_003_RetTakeOneStep> {
    protected override void _dealProtocolByLog(_IALProtocolDealer _dealer, GS2GC_206_003_RetTakeOneStep _msg) {
        if (_msg == null) {
            return;
        }
        ModelUtil.generalTaskComponent.RetTakeOneStep(_msg);
    }
}

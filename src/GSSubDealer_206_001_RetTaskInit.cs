using Hotfix.GS2GC.p206_TaskOp;
using ALBasicProtocolPack;
using FENTEDOR.Hotfix;

/// <summary>
/// Task init reply handler. A null reply is dropped before it reaches the task component.
/// </summary>
public class GSSubDealer_206_001_RetTaskInit : HotfixSubDealer<GS2GC_206_001_RetTaskInit> {
    protected override void _dealProtocolByLog(_IALProtocolDealer _dealer, GS2GC_206_001_RetTaskInit _msg) {
        if (_msg == null) {
            return;
        }
        ModelUtil.generalTaskComponent.onRetTaskInit(_msg);
    }
}

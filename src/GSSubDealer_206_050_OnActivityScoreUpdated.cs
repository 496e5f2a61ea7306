using Hotfix.GS2GC.p206_TaskOp;
using ALBasicProtocolPack;
using FENTEDOR.Hotfix;

/// <summary>
/// Push handler for an updated activity score. A null message is dropped before dispatch.
/// </summary>
public class GSSubDealer_206_050_OnActivityScoreUpdated : HotfixSubDealer<GS2GC_206_050_OnActivityScoreUpdated> {
    protected override void _dealProtocolByLog(_IALProtocolDealer _dealer, GS2GC_206_050_OnActivityScoreUpdated _msg) {
        if (_msg == null) {
            return;
        }
        ModelUtil.generalTaskComponent.OnActivityScoreUpdated(_msg);
    }
}

using Hotfix.GS2GC.p206_TaskOp;
using ALBasicProtocolPack;
using FENTEDOR.Hotfix;

/// <summary>
/// Push handler for a changed task score. A null message returns early and is never forwarded.
/// </summary>
public class GSSubDealer_206_052_OnTaskScoreChged : HotfixSubDealer<GS2GC_206_052_OnTaskScoreChged> {
    protected override void _dealProtocolByLog(_IALProtocolDealer _dealer, GS2GC_206_052_OnTaskScoreChged _msg) {
        if (_msg == null) {
            return;
        }
        ModelUtil.generalTaskComponent.OnTaskScoreChged(_msg);
    }
}

using Hotfix.GS2GC.p206_TaskOp;
using ALBasicProtocolPack;
using FENTEDOR.Hotfix;

/// <summary>
/// Push handler for a taken step reward. A null message is ignored before dispatch.
/// </summary>
public class GSSubDealer_206_051_OnStepRewardTaken : HotfixSubDealer<GS2GC_206_051_OnStepRewardTaken> {
    protected override void _dealProtocolByLog(_IALProtocolDealer _dealer, GS2GC_206_051_OnStepRewardTaken _msg) {
        if (_msg == null) {
            return;
        }
        ModelUtil.generalTaskComponent.OnStepRewardTaken(_msg);
    }
}

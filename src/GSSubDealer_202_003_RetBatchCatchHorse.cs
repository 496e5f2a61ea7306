using Hotfix.GS2GC.p202_TameHorseOp;
using ALBasicProtocolPack;
using FENTEDOR.Hotfix;

/// <summary>
/// Batch catch-horse reply handler. A null reply is ignored rather than passed to the tame-horse
/// component.
/// </summary>
public class GSSubDealer_202_003_RetBatchCatchHorse : HotfixSubDealer<GS2GC_202_003_RetBatchCatchHorse> {
    protected override void _dealProtocolByLog(_IALProtocolDealer _dealer, GS2GC_202_003_RetBatchCatchHorse _msg) {
        if (_msg == null) {
            return;
        }
        ModelUtil.tameHorseComponent.retBatchCatchHorse(_msg);
    }
}

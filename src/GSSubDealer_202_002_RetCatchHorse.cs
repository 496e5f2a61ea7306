using Hotfix.GS2GC.p202_TameHorseOp;
using ALBasicProtocolPack;
using FENTEDOR.Hotfix;

/// <summary>
/// Catch-horse reply handler. A null reply is dropped before it reaches the tame-horse component.
/// </summary>
public class GSSubDealer_202_002_RetCatchHorse : HotfixSubDealer<GS2GC_202_002_RetCatchHorse> {
    protected override void _dealProtocolByLog(_IALProtocolDealer _dealer, GS2GC_202_002_RetCatchHorse _msg) {
        if (_msg == null) {
            return;
        }
        ModelUtil.tameHorseComponent.retCatchHorse(_msg);
    }
}

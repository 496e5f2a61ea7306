using Hotfix.GS2GC.p202_TameHorseOp;
using ALBasicProtocolPack;
using FENTEDOR.Hotfix;

/// <summary>
/// Activity rank-score reply handler. A null reply is dropped before it is forwarded to the
/// tame-horse component.
/// </summary>
public class GSSubDealer_202_005_RetActivityRankScore : HotfixSubDealer<GS2GC_202_005_RetActivityRankScore> {
    protected override void _dealProtocolByLog(_IALProtocolDealer _dealer, GS2GC_202_005_RetActivityRankScore _msg) {
        if (_msg == null) {
            return;
        }
        ModelUtil.tameHorseComponent.retActivityRankScore(_msg);
    }
}

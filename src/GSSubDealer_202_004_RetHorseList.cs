using Hotfix.GS2GC.p202_TameHorseOp;
using ALBasicProtocolPack;
using FENTEDOR.Hotfix;

/// <summary>
/// Horse-list reply handler. A null reply returns early and never reaches the tame-horse component.
/// </summary>
public class GSSubDealer_202_004_RetHorseList : HotfixSubDealer<GS2GC_202_004_RetHorseList> {
    protected override void _dealProtocolByLog(_IALProtocolDealer _dealer, GS2GC_202_004_RetHorseList _msg) {
        if (_msg == null) {
            return;
        }
        ModelUtil.tameHorseComponent.retHorseList(_msg);
    }
}

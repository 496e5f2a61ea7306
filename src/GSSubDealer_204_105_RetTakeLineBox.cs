using Hotfix.GS2GC.p204_PuzzleDiamondOp;
using ALBasicProtocolPack;
using FENTEDOR.Hotfix;

/// <summary>
/// Crystal puzzle take-line-box reply handler. A null reply returns early and is never forwarded.
/// </summary>
public class GSSubDealer_204_105_RetTakeLineBox : HotfixSubDealer<GS2GC_204_105_RetTakeLineBox> {
    protected override void _dealProtocolByLog(_IALProtocolDealer _dealer, GS2GC_204_105_RetTakeLineBox _msg) {
        if (_msg == null) {
            return;
        }
        ModelUtil.crystalPuzzleComponent.RetTakeLineBox(_msg);
    }
}

using Hotfix.GS2GC.p204_PuzzleDiamondOp;
using ALBasicProtocolPack;
using FENTEDOR.Hotfix;

/// <summary>
/// Crystal puzzle map-clean reward reply handler. A null reply returns early and is never
/// forwarded.
/// </summary>
public class GSSubDealer_204_112_RetTakeMapCleanReward : HotfixSubDealer<GS2GC_204_112_RetTakeMapCleanReward> {
    protected override void _dealProtocolByLog(_IALProtocolDealer _dealer, GS2GC_204_112_RetTakeMapCleanReward _msg) {
        if (_msg == null) {
            return;
        }
        ModelUtil.crystalPuzzleComponent.RetTakeMapCleanReward(_msg);
    }
}

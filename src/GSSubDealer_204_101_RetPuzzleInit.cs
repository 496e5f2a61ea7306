using Hotfix.GS2GC.p204_PuzzleDiamondOp;
using ALBasicProtocolPack;
using FENTEDOR.Hotfix;

/// <summary>
/// Crystal puzzle init reply handler. It forwards to onRetPuzzleInfo of the crystal puzzle
/// component, so the handler name and the method name differ.
/// </summary>
public class GSSubDealer_204_101_RetPuzzleInit : HotfixSubDealer<GS2GC_204_101_RetPuzzleInit> {
    protected override void _dealProtocolByLog(_IALProtocolDealer _dealer, GS2GC_204_101_RetPuzzleInit _msg) {
        if (_msg == null) {
            return;
        }
        ModelUtil.crystalPuzzleComponent.onRetPuzzleInfo(_msg);
    }
}

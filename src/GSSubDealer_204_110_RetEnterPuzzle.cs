using Hotfix.GS2GC.p204_PuzzleDiamondOp;
using ALBasicProtocolPack;
using FENTEDOR.Hotfix;

/// <summary>
/// Crystal puzzle enter reply handler. It forwards the reply to the crystal puzzle component's
/// RetEnterPuzzle.
/// </summary>
public class GSSubDealer_204_110_RetEnterPuzzle : HotfixSubDealer<GS2GC_204_110_RetEnterPuzzle> {
    protected override void _dealProtocolByLog(_IALProtocolDealer _dealer, GS2GC_204_110_RetEnterPuzzle _msg) {
        if (_msg == null) {
            return;
        }
        ModelUtil.crystalPuzzleComponent.RetEnterPuzzle(_msg);
    }
}

using Hotfix.GS2GC.p204_PuzzleOp;
using ALBasicProtocolPack;
using FENTEDOR.Hotfix;

/// <summary>
/// Enter-puzzle reply handler. It forwards the reply to the puzzle component's RetEnterPuzzle.
/// </summary>
public class GSSubDealer_204_010_RetEnterPuzzle : HotfixSubDealer<GS2GC_204_010_RetEnterPuzzle> {
    protected override void _dealProtocolByLog(_IALProtocolDealer _dealer, GS2GC_204_010_RetEnterPuzzle _msg) {
        if (_msg == null) {
            return;
        }
        ModelUtil.puzzleComponent.RetEnterPuzzle(_msg);
    }
}

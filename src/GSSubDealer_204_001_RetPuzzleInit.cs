using Hotfix.GS2GC.p204_PuzzleOp;
using ALBasicProtocolPack;
using FENTEDOR.Hotfix;

/// <summary>
/// Puzzle init reply handler. It forwards to onRetPuzzleInfo, so the handler name and the method
/// name differ.
/// </summary>
public class GSSubDealer_204_001_RetPuzzleInit : HotfixSubDealer<GS2GC_204_001_RetPuzzleInit> {
    protected override void _dealProtocolByLog(_IALProtocolDealer _dealer, GS2GC_204_001_RetPuzzleInit _msg) {
        if (_msg == null) {
            return;
        }
        ModelUtil.puzzleComponent.onRetPuzzleInfo(_msg);
    }
}

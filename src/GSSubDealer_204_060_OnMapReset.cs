using Hotfix.GS2GC.p204_PuzzleOp;
using ALBasicProtocolPack;
using FENTEDOR.Hotfix;

/// <summary>
/// Push handler for a map reset. A null message returns early and never reaches the puzzle
/// component.
/// </summary>
public class GSSubDealer_204_060_OnMapReset : HotfixSubDealer<GS2GC_204_060_OnMapReset> {
    protected override void _dealProtocolByLog(_IALProtocolDealer _dealer, GS2GC_204_060_OnMapReset _msg) {
        if (_msg == null) {
            return;
        }
        ModelUtil.puzzleComponent.OnMapReset(_msg);
    }
}

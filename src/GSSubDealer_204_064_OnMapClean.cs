using Hotfix.GS2GC.p204_PuzzleOp;
using ALBasicProtocolPack;
using FENTEDOR.Hotfix;

/// <summary>
/// Push handler for a cleared map. A null message is ignored before it reaches the puzzle
/// component.
/// </summary>
public class GSSubDealer_204_064_OnMapClean : HotfixSubDealer<GS2GC_204_064_OnMapClean> {
    protected override void _dealProtocolByLog(_IALProtocolDealer _dealer, GS2GC_204_064_OnMapClean _msg) {
        if (_msg == null) {
            return;
        }
        ModelUtil.puzzleComponent.OnMapClean(_msg);
    }
}

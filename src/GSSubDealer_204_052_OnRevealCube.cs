using Hotfix.GS2GC.p204_PuzzleOp;
using ALBasicProtocolPack;
using FENTEDOR.Hotfix;

/// <summary>
/// Push handler for a revealed cube. A null message is ignored before it reaches the puzzle
/// component.
/// </summary>
public class GSSubDealer_204_052_OnRevealCube : HotfixSubDealer<GS2GC_204_052_OnRevealCube> {
    protected override void _dealProtocolByLog(_IALProtocolDealer _dealer, GS2GC_204_052_OnRevealCube _msg) {
        if (_msg == null) {
            return;
        }
        ModelUtil.puzzleComponent.OnRevealCube(_msg);
    }
}

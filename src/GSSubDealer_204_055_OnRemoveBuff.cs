using Hotfix.GS2GC.p204_PuzzleOp;
using ALBasicProtocolPack;
using FENTEDOR.Hotfix;

/// <summary>
/// Push handler for a removed buff. A null message is ignored before it reaches the puzzle
/// component.
/// </summary>
public class GSSubDealer_204_055_OnRemoveBuff : HotfixSubDealer<GS2GC_204_055_OnRemoveBuff> {
    protected override void _dealProtocolByLog(_IALProtocolDealer _dealer, GS2GC_204_055_OnRemoveBuff _msg) {
        if (_msg == null) {
            return;
        }
        ModelUtil.puzzleComponent.OnRemoveBuff(_msg);
    }
}

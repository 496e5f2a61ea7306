using Hotfix.GS2GC.p204_PuzzleOp;
using ALBasicProtocolPack;
using FENTEDOR.Hotfix;

/// <summary>
/// Roll-one reply handler. A null reply is dropped before it reaches the puzzle component.
/// </summary>
public class GSSubDealer_204_002_RetRollOne : HotfixSubDealer<GS2GC_204_002_RetRollOne> {
    protected override void _dealProtocolByLog(_IALProtocolDealer _dealer, GS2GC_204_002_RetRollOne _msg) {
        if (_msg == null) {
            return;
        }
        ModelUtil.puzzleComponent.RetRollOne(_msg);
    }
}

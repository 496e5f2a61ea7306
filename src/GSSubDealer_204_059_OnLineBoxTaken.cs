using Hotfix.GS2GC.p204_PuzzleOp;
using ALBasicProtocolPack;
using FENTEDOR.Hotfix;

/// <summary>
/// Push handler for a taken line box. A null message is dropped before it reaches the puzzle
/// component.
/// </summary>
public class GSSubDealer_204_059_OnLineBoxTaken : HotfixSubDealer<GS2GC_204_059_OnLineBoxTaken> {
    protected override void _dealProtocolByLog(_IALProtocolDealer _dealer, GS2GC_204_059_OnLineBoxTaken _msg) {
        if (_msg == null) {
            return;
        }
        ModelUtil.puzzleComponent.OnLineBoxTaken(_msg);
    }
}

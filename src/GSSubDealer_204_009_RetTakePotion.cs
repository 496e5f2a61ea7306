using Hotfix.GS2GC.p204_PuzzleOp;
using ALBasicProtocolPack;
using FENTEDOR.Hotfix;

/// <summary>
/// Take-potion reply handler. A null reply is dropped before it reaches the puzzle component.
/// </summary>
public class GSSubDealer_204_009_RetTakePotion : HotfixSubDealer<GS2GC_204_009_RetTakePotion> {
    protected override void _dealProtocolByLog(_IALProtocolDealer _dealer, GS2GC_204_009_RetTakePotion _msg) {
        if (_msg == null) {
            return;
        }
        ModelUtil.puzzleComponent.RetTakePotion(_msg);
    }
}

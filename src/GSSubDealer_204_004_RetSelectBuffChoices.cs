using Hotfix.GS2GC.p204_PuzzleOp;
using ALBasicProtocolPack;
using FENTEDOR.Hotfix;

/// <summary>
/// Select-buff-choices reply handler. A null reply is ignored rather than passed to the puzzle
/// component.
/// </summary>
public class GSSubDealer_204_004_RetSelectBuffChoices : HotfixSubDealer<GS2GC_204_004_RetSelectBuffChoices> {
    protected override void _dealProtocolByLog(_IALProtocolDealer _dealer, GS2GC_204_004_RetSelectBuffChoices _msg) {
        if (_msg == null) {
            return;
        }
        ModelUtil.puzzleComponent.RetSelectBuffChoices(_msg);
    }
}

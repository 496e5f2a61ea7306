using Hotfix.GS2GC.p204_PuzzleOp;
using ALBasicProtocolPack;
using FENTEDOR.Hotfix;

/// <summary>
/// Take-line-box reply handler. A null reply returns early and never reaches the puzzle component.
/// </summary>
public class GSSubDealer_204_005_RetTakeLineBox : HotfixSubDealer<GS2GC_204_005_RetTakeLineBox> {
    protected override void _dealProtocolByLog(_IALProtocolDealer _dealer, GS2GC_204_005_RetTakeLineBox _msg) {
        if (_msg == null) {
            return;
        }
        ModelUtil.puzzleComponent.RetTakeLineBox(_msg);
    }
}

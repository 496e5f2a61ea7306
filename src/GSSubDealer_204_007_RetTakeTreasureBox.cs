using Hotfix.GS2GC.p204_PuzzleOp;
using ALBasicProtocolPack;
using FENTEDOR.Hotfix;

/// <summary>
/// Take-treasure-box reply handler. A null reply is ignored, so the puzzle component only receives
/// real messages.
/// </summary>
public class GSSubDealer_204_007_RetTakeTreasureBox : HotfixSubDealer<GS2GC_204_007_RetTakeTreasureBox> {
    protected override void _dealProtocolByLog(_IALProtocolDealer _dealer, GS2GC_204_007_RetTakeTreasureBox _msg) {
        if (_msg == null) {
            return;
        }
        ModelUtil.puzzleComponent.RetTakeTreasureBox(_msg);
    }
}

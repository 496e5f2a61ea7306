using Hotfix.GS2GC.p204_PuzzleDiamondOp;
using ALBasicProtocolPack;
using FENTEDOR.Hotfix;

/// <summary>
/// Crystal puzzle take-treasure-box reply handler. A null reply is ignored before dispatch.
/// </summary>
public class GSSubDealer_204_107_RetTakeTreasureBox : HotfixSubDealer<GS2GC_204_107_RetTakeTreasureBox> {
    protected override void _dealProtocolByLog(_IALProtocolDealer _dealer, GS2GC_204_107_RetTakeTreasureBox _msg) {
        if (_msg == null) {
            return;
        }
        ModelUtil.crystalPuzzleComponent.RetTakeTreasureBox(_msg);
    }
}

using Hotfix.GS2GC.p204_PuzzleDiamondOp;
using ALBasicProtocolPack;
using FENTEDOR.Hotfix;

/// <summary>
/// Crystal puzzle push handler for a gained treasure box. A null message is ignored before
/// dispatch.
/// </summary>
public class GSSubDealer_204_156_OnGainTreasureBox : HotfixSubDealer<GS2GC_204_156_OnGainTreasureBox> {
    protected override void _dealProtocolByLog(_IALProtocolDealer _dealer, GS2GC_204_156_OnGainTreasureBox _msg) {
        if (_msg == null) {
            return;
        }
        ModelUtil.crystalPuzzleComponent.OnGainTreasureBox(_msg);
    }
}

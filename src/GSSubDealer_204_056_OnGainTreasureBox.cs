using Hotfix.GS2GC.p204_PuzzleOp;
using ALBasicProtocolPack;
using FENTEDOR.Hotfix;

/// <summary>
/// Push handler for a gained treasure box. A null message is dropped before it is forwarded.
/// </summary>
public class GSSubDealer_204_056_OnGainTreasureBox : HotfixSubDealer<GS2GC_204_056_OnGainTreasureBox> {
    protected override void _dealProtocolByLog(_IALProtocolDealer _dealer, GS2GC_204_056_OnGainTreasureBox _msg) {
        if (_msg == null) {
            return;
        }
        ModelUtil.puzzleComponent.OnGainTreasureBox(_msg);
    }
}

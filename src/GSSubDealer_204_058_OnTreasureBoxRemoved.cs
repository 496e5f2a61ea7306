using Hotfix.GS2GC.p204_PuzzleOp;
using ALBasicProtocolPack;
using FENTEDOR.Hotfix;

/// <summary>
/// Push handler for a removed treasure box. A null message is ignored before dispatch.
/// </summary>
public class GSSubDealer_204_058_OnTreasureBoxRemoved : HotfixSubDealer<GS2GC_204_058_OnTreasureBoxRemoved> {
    protected override void _dealProtocolByLog(_IALProtocolDealer _dealer, GS2GC_204_058_OnTreasureBoxRemoved _msg) {
        if (_msg == null) {
            return;
        }
        ModelUtil.puzzleComponent.OnTreasureBoxRemoved(_msg);
    }
}

using Hotfix.GS2GC.p204_PuzzleOp;
using ALBasicProtocolPack;
using FENTEDOR.Hotfix;

/// <summary>
/// Push handler for an updated treasure box. A null message returns early and is never forwarded.
/// </summary>
public class GSSubDealer_204_057_OnTreasureBoxUpdated : HotfixSubDealer<GS2GC_204_057_OnTreasureBoxUpdated> {
    protected override void _dealProtocolByLog(_IALProtocolDealer _dealer, GS2GC_204_057_OnTreasureBoxUpdated _msg) {
        if (_msg == null) {
            return;
        }
        ModelUtil.puzzleComponent.OnTreasureBoxUpdated(_msg);
    }
}

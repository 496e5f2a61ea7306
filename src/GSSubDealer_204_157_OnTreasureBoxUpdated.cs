using Hotfix.GS2GC.p204_PuzzleDiamondOp;
using ALBasicProtocolPack;
using FENTEDOR.Hotfix;

/// <summary>
/// Crystal puzzle push handler for an updated treasure box. A null message is dropped before
/// dispatch.
/// </summary>
public class GSSubDealer_204_157_OnTreasureBoxUpdated : HotfixSubDealer<GS2GC_204_157_OnTreasureBoxUpdated> {
    protected override void _dealProtocolByLog(_IALProtocolDealer _dealer, GS2GC_204_157_OnTreasureBoxUpdated _msg) {
        if (_msg == null) {
            return;
        }
        ModelUtil.crystalPuzzleComponent.OnTreasureBoxUpdated(_msg);
    }
}

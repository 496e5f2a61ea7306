using Hotfix.GS2GC.p204_PuzzleDiamondOp;
using ALBasicProtocolPack;
using FENTEDOR.Hotfix;

/// <summary>
/// Crystal puzzle push handler for a removed treasure box. A null message returns early and is
/// never forwarded.
/// </summary>
public class GSSubDealer_204_158_OnTreasureBoxRemoved : HotfixSubDealer<GS2GC_204_158_OnTreasureBoxRemoved> {
    protected override void _dealProtocolByLog(_IALProtocolDealer _dealer, GS2GC_204_158_OnTreasureBoxRemoved _msg) {
        if (_msg == null) {
            return;
        }
        ModelUtil.crystalPuzzleComponent.OnTreasureBoxRemoved(_msg);
    }
}

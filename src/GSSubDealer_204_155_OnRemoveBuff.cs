using Hotfix.GS2GC.p204_PuzzleDiamondOp;
using ALBasicProtocolPack;
using FENTEDOR.Hotfix;

/// <summary>
/// Crystal puzzle push handler for a removed buff. A null message is dropped before dispatch.
/// </summary>
public class GSSubDealer_204_155_OnRemoveBuff : HotfixSubDealer<GS2GC_204_155_OnRemoveBuff> {
    protected override void _dealProtocolByLog(_IALProtocolDealer _dealer, GS2GC_204_155_OnRemoveBuff _msg) {
        if (_msg == null) {
            return;
        }
        ModelUtil.crystalPuzzleComponent.OnRemoveBuff(_msg);
    }
}

using Hotfix.GS2GC.p204_PuzzleDiamondOp;
using ALBasicProtocolPack;
using FENTEDOR.Hotfix;

/// <summary>
/// Crystal puzzle push handler for a gained buff. A null message is ignored before dispatch.
/// </summary>
public class GSSubDealer_204_153_OnGainBuff : HotfixSubDealer<GS2GC_204_153_OnGainBuff> {
    protected override void _dealProtocolByLog(_IALProtocolDealer _dealer, GS2GC_204_153_OnGainBuff _msg) {
        if (_msg == null) {
            return;
        }
        ModelUtil.crystalPuzzleComponent.OnGainBuff(_msg);
    }
}

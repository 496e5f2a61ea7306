using Hotfix.GS2GC.p204_PuzzleOp;
using ALBasicProtocolPack;
using FENTEDOR.Hotfix;

/// <summary>
/// Push handler for a gained buff. A null message returns early and never reaches the puzzle
/// component.
/// </summary>
public class GSSubDealer_204_053_OnGainBuff : HotfixSubDealer<GS2GC_204_053_OnGainBuff> {
    protected override void _dealProtocolByLog(_IALProtocolDealer _dealer, GS2GC_204_053_OnGainBuff _msg) {
        if (_msg == null) {
            return;
        }
        ModelUtil.puzzleComponent.OnGainBuff(_msg);
    }
}

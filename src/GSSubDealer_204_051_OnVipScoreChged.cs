using Hotfix.GS2GC.p204_PuzzleOp;
using ALBasicProtocolPack;
using FENTEDOR.Hotfix;

/// <summary>
/// Push handler for a changed VIP score. A null message is dropped before it reaches the puzzle
/// component.
/// </summary>
public class GSSubDealer_204_051_OnVipScoreChged : HotfixSubDealer<GS2GC_204_051_OnVipScoreChged> {
    protected override void _dealProtocolByLog(_IALProtocolDealer _dealer, GS2GC_204_051_OnVipScoreChged _msg) {
        if (_msg == null) {
            return;
        }
        ModelUtil.puzzleComponent.OnVipScoreChged(_msg);
    }
}

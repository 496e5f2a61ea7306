using Hotfix.GS2GC.p204_PuzzleOp;
using ALBasicProtocolPack;
using FENTEDOR.Hotfix;

/// <summary>
/// Map-clean reward reply handler. A null reply is ignored rather than passed to the puzzle
/// component.
/// </summary>
public class GSSubDealer_204_012_RetTakeMapCleanReward : HotfixSubDealer<GS2GC_204_012_RetTakeMapCleanReward> {
    protected override void _dealProtocolByLog(_IALProtocolDealer _dealer, GS2GC_204_012_RetTakeMapCleanReward _msg) {
        if (_msg == null) {
            return;
        }
        ModelUtil.puzzleComponent.RetTakeMapCleanReward(_msg);
    }
}

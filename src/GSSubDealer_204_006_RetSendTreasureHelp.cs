using Hotfix.GS2GC.p204_PuzzleOp;
using ALBasicProtocolPack;
using FENTEDOR.Hotfix;

/// <summary>
/// Send-treasure-help reply handler. A null reply is dropped before it is forwarded to the puzzle
/// component.
/// </summary>
public class GSSubDealer_204_006_RetSendTreasureHelp : HotfixSubDealer<GS2GC_204_006_RetSendTreasureHelp> {
    protected override void _dealProtocolByLog(_IALProtocolDealer _dealer, GS2GC_204_006_RetSendTreasureHelp _msg) {
        if (_msg == null) {
            return;
        }
        ModelUtil.puzzleComponent.RetSendTreasureHelp(_msg);
    }
}

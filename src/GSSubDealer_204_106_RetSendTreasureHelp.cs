using Hotfix.GS2GC.p204_PuzzleDiamondOp;
using ALBasicProtocolPack;
using FENTEDOR.Hotfix;

/// <summary>
/// Crystal puzzle send-treasure-help reply handler. A null reply is dropped before dispatch.
/// </summary>
public class GSSubDealer_204_106_RetSendTreasureHelp : HotfixSubDealer<GS2GC_204_106_RetSendTreasureHelp> {
    protected override void _dealProtocolByLog(_IALProtocolDealer _dealer, GS2GC_204_106_RetSendTreasureHelp _msg) {
        if (_msg == null) {
            return;
        }
        ModelUtil.crystalPuzzleComponent.RetSendTreasureHelp(_msg);
    }
}

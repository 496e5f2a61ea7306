using Hotfix.GS2GC.p204_PuzzleOp;
using ALBasicProtocolPack;
using FENTEDOR.Hotfix;

/// <summary>
/// Push handler for a changed free-dice count. A null message is ignored before dispatch.
/// </summary>
public class GSSubDealer_204_061_FreeDiceChged : HotfixSubDealer<GS2GC_204_061_FreeDiceChged> {
    protected override void _dealProtocolByLog(_IALProtocolDealer _dealer, GS2GC_204_061_FreeDiceChged _msg) {
        if (_msg == null) {
            return;
        }
        ModelUtil.puzzleComponent.FreeDiceChged(_msg);
    }
}

using Hotfix.GS2GC.p204_PuzzleDiamondOp;
using ALBasicProtocolPack;
using FENTEDOR.Hotfix;

/// <summary>
/// Crystal puzzle push handler for a changed free-dice count. A null message is ignored before
/// dispatch.
/// </summary>
public class GSSubDealer_204_161_FreeDiceChged : HotfixSubDealer<GS2GC_204_161_FreeDiceChged> {
    protected override void _dealProtocolByLog(_IALProtocolDealer _dealer, GS2GC_204_161_FreeDiceChged _msg) {
        if (_msg == null) {
            return;
        }
        ModelUtil.crystalPuzzleComponent.FreeDiceChged(_msg);
    }
}

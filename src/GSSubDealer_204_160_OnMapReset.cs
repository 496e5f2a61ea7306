using Hotfix.GS2GC.p204_PuzzleDiamondOp;
using ALBasicProtocolPack;
using FENTEDOR.Hotfix;

/// <summary>
/// Crystal puzzle push handler for a map reset. A null message is dropped before dispatch.
/// </summary>
public class GSSubDealer_204_160_OnMapReset : HotfixSubDealer<GS2GC_204_160_OnMapReset> {
    protected override void _dealProtocolByLog(_IALProtocolDealer _dealer, GS2GC_204_160_OnMapReset _msg) {
        if (_msg == null) {
            return;
        }
        ModelUtil.crystalPuzzleComponent.OnMapReset(_msg);
    }
}

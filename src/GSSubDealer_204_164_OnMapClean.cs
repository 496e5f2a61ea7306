using Hotfix.GS2GC.p204_PuzzleDiamondOp;
using ALBasicProtocolPack;
using FENTEDOR.Hotfix;

/// <summary>
/// Crystal puzzle push handler for a cleared map. A null message returns early and is never
/// forwarded.
/// </summary>
public class GSSubDealer_204_164_OnMapClean : HotfixSubDealer<GS2GC_204_164_OnMapClean> {
    protected override void _dealProtocolByLog(_IALProtocolDealer _dealer, GS2GC_204_164_OnMapClean _msg) {
        if (_msg == null) {
            return;
        }
        ModelUtil.crystalPuzzleComponent.OnMapClean(_msg);
    }
}

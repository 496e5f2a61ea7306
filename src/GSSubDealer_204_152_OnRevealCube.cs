using Hotfix.GS2GC.p204_PuzzleDiamondOp;
using ALBasicProtocolPack;
using FENTEDOR.Hotfix;

/// <summary>
/// Crystal puzzle push handler for a revealed cube. A null message is dropped before dispatch.
/// </summary>
public class GSSubDealer_204_152_OnRevealCube : HotfixSubDealer<GS2GC_204_152_OnRevealCube> {
    protected override void _dealProtocolByLog(_IALProtocolDealer _dealer, GS2GC_204_152_OnRevealCube _msg) {
        if (_msg == null) {
            return;
        }
        ModelUtil.crystalPuzzleComponent.OnRevealCube(_msg);
    }
}

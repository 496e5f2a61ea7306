using Hotfix.GS2GC.p204_PuzzleDiamondOp;
using ALBasicProtocolPack;
using FENTEDOR.Hotfix;

/// <summary>
/// Crystal puzzle push handler for a taken line box. A null message is ignored before dispatch.
/// </summary>
public class GSSubDealer_204_159_OnLineBoxTaken : HotfixSubDealer<GS2GC_204_159_OnLineBoxTaken> {
    protected override void _dealProtocolByLog(_IALProtocolDealer _dealer, GS2GC_204_159_OnLineBoxTaken _msg) {
        if (_msg == null) {
            return;
        }
        ModelUtil.crystalPuzzleComponent.OnLineBoxTaken(_msg);
    }
}

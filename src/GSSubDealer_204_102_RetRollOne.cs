using Hotfix.GS2GC.p204_PuzzleDiamondOp;
using ALBasicProtocolPack;
using FENTEDOR.Hotfix;

/// <summary>
/// Crystal puzzle roll-one reply handler. A null reply is dropped before it reaches the crystal
/// puzzle component.
/// </summary>
public class GSSubDealer_204_102_RetRollOne : HotfixSubDealer<GS2GC_204_102_RetRollOne> {
    protected override void _dealProtocolByLog(_IALProtocolDealer _dealer, GS2GC_204_102_RetRollOne _msg) {
        if (_msg == null) {
            return;
        }
        ModelUtil.crystalPuzzleComponent.RetRollOne(_msg);
    }
}

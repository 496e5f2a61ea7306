using Hotfix.GS2GC.p204_PuzzleDiamondOp;
using ALBasicProtocolPack;
using FENTEDOR.Hotfix;

/// <summary>
/// Crystal puzzle roll-ten reply handler. The message and the component method keep the spelling
/// RolTen.
/// </summary>
public class GSSubDealer_204_103_RetRolTen : HotfixSubDealer<GS2GC_204_103_RetRolTen> {
    protected override void _dealProtocolByLog(_IALProtocolDealer _dealer, GS2GC_204_103_RetRolTen _msg) {
        if (_msg == null) {
            return;
        }
        ModelUtil.crystalPuzzleComponent.RetRolTen(_msg);
    }
}

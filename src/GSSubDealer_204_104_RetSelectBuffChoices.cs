using Hotfix.GS2GC.p204_PuzzleDiamondOp;
using ALBasicProtocolPack;
using FENTEDOR.Hotfix;

/// <summary>
/// Crystal puzzle select-buff-choices reply handler. A null reply is ignored before dispatch.
/// </summary>
public class GSSubDealer_204_104_RetSelectBuffChoices : HotfixSubDealer<GS2GC_204_104_RetSelectBuffChoices> {
    protected override void _dealProtocolByLog(_IALProtocolDealer _dealer, GS2GC_204_104_RetSelectBuffChoices _msg) {
        if (_msg == null) {
            return;
        }
        ModelUtil.crystalPuzzleComponent.RetSelectBuffChoices(_msg);
    }
}

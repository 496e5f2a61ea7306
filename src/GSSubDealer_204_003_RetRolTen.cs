using Hotfix.GS2GC.p204_PuzzleOp;
using ALBasicProtocolPack;
using FENTEDOR.Hotfix;

/// <summary>
/// Roll-ten reply handler. The message and the component method keep the spelling RolTen.
/// </summary>
public class GSSubDealer_204_003_RetRolTen : HotfixSubDealer<GS2GC_204_003_RetRolTen> {
    protected override void _dealProtocolByLog(_IALProtocolDealer _dealer, GS2GC_204_003_RetRolTen _msg) {
        if (_msg == null) {
            return;
        }
        ModelUtil.puzzleComponent.RetRolTen(_msg);
    }
}

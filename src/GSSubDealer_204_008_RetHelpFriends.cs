using Hotfix.GS2GC.p204_PuzzleOp;
using ALBasicProtocolPack;
using FENTEDOR.Hotfix;

/// <summary>
/// Help-friends reply handler. A null reply returns early and is never passed to the puzzle
/// component.
/// </summary>
public class GSSubDealer_204_008_RetHelpFriends : HotfixSubDealer<GS2GC_204_008_RetHelpFriends> {
    protected override void _dealProtocolByLog(_IALProtocolDealer _dealer, GS2GC_204_008_RetHelpFriends _msg) {
        if (_msg == null) {
            return;
        }
        ModelUtil.puzzleComponent.RetHelpFriends(_msg);
    }
}

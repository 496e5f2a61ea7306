using Hotfix.GS2GC.p204_PuzzleOp;
using ALBasicProtocolPack;
using FENTEDOR.Hotfix;

/// <summary>
/// Push handler for an added help seeker. A null message returns early and is never forwarded.
/// </summary>
public class GSSubDealer_204_065_OnHelpSeekerAdd : HotfixSubDealer<GS2GC_204_065_OnHelpSeekerAdd> {
    protected override void _dealProtocolByLog(_IALProtocolDealer _dealer, GS2GC_204_065_OnHelpSeekerAdd _msg) {
        if (_msg == null) {
            return;
        }
        ModelUtil.puzzleComponent.OnHelpSeekerAdd(_msg);
    }
}

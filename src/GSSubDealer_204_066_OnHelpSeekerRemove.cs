using Hotfix.GS2GC.p204_PuzzleOp;
using ALBasicProtocolPack;
using FENTEDOR.Hotfix;

/// <summary>
/// Push handler for a removed help seeker. A null message is dropped before dispatch.
/// </summary>
public class GSSubDealer_204_066_OnHelpSeekerRemove : HotfixSubDealer<GS2GC_204_066_OnHelpSeekerRemove> {
    protected override void _dealProtocolByLog(_IALProtocolDealer _dealer, GS2GC_204_066_OnHelpSeekerRemove _msg) {
        if (_msg == null) {
            return;
        }
        ModelUtil.puzzleComponent.OnHelpSeekerRemove(_msg);
    }
}

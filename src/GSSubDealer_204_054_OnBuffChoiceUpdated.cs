using Hotfix.GS2GC.p204_PuzzleOp;
using ALBasicProtocolPack;
using FENTEDOR.Hotfix;

/// <summary>
/// Push handler for updated buff choices. A null message is dropped before dispatch.
/// </summary>
public class GSSubDealer_204_054_OnBuffChoiceUpdated : HotfixSubDealer<GS2GC_204_054_OnBuffChoiceUpdated> {
    protected override void _dealProtocolByLog(_IALProtocolDealer _dealer, GS2GC_204_054_OnBuffChoiceUpdated _msg) {
        if (_msg == null) {
            return;
        }
        ModelUtil.puzzleComponent.OnBuffChoiceUpdated(_msg);
    }
}

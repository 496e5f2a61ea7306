using Hotfix.GS2GC.p204_PuzzleDiamondOp;
using ALBasicProtocolPack;
using FENTEDOR.Hotfix;

/// <summary>
/// Crystal puzzle push handler for updated buff choices. A null message returns early and is never
/// forwarded.
/// </summary>
public class GSSubDealer_204_154_OnBuffChoiceUpdated : HotfixSubDealer<GS2GC_204_154_OnBuffChoiceUpdated> {
    protected override void _dealProtocolByLog(_IALProtocolDealer _dealer, GS2GC_204_154_OnBuffChoiceUpdated _msg) {
        if (_msg == null) {
            return;
        }
        ModelUtil.crystalPuzzleComponent.OnBuffChoiceUpdated(_msg);
    }
}

using Hotfix.GS2GC.p204_PuzzleOp;
using ALBasicProtocolPack;
using FENTEDOR.Hotfix;

/// <summary>
/// Push handler for a puzzle marquee notice. A null message is dropped before it reaches the puzzle
/// component.
/// </summary>
public class GSSubDealer_204_063_OnPuzzleMarquee : HotfixSubDealer<GS2GC_204_063_OnPuzzleMarquee> {
    protected override void _dealProtocolByLog(_IALProtocolDealer _dealer, GS2GC_204_063_OnPuzzleMarquee _msg) {
        if (_msg == null) {
            return;
        }
        ModelUtil.puzzleComponent.OnPuzzleMarquee(_msg);
    }
}

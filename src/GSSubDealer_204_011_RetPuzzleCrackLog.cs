using Hotfix.GS2GC.p204_PuzzleOp;
using ALBasicProtocolPack;
using FENTEDOR.Hotfix;

/// <summary>
/// Crack-log reply handler. The component method takes the log list itself, so only getNewLogList()
/// is passed on.
/// </summary>
public class GSSubDealer_204_011_RetPuzzleCrackLog : HotfixSubDealer<GS2GC_204_011_RetPuzzleCrackLog> {
    protected override void _dealProtocolByLog(_IALProtocolDealer _dealer, GS2GC_204_011_RetPuzzleCrackLog _msg) {
        if (_msg == null) {
            return;
        }
        ModelUtil.puzzleComponent.RetPuzzleCrackLog(_msg.getNewLogList());
    }
}

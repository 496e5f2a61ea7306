using ALBasicProtocolPack;
using FENTEDOR.Hotfix;
using Hotfix.GS2GC.p209_ArcheryOp;

/// <summary>
/// Handles the server's rank-score reply and forwards it unchanged to the archery component. The
/// dealer reads no field, so the component alone decides how the score is shown.
/// </summary>
public class GSSubDealer_209_007_RetRankScore : FENTEDOR.Hotfix.HotfixSubDealer<GS2GC_209_007_RetRankScore>  {
   protected override void _dealProtocolByLog(_IALProtocolDealer _dealer, Hotfix.GS2GC.p209_ArcheryOp.GS2GC_209_007_RetRankScore _msg)
    {
        ModelUtil.archeryComponent.RetRankScore_209_007(_msg);
    }
}

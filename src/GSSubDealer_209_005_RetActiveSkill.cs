using ALBasicProtocolPack;
using FENTEDOR.Hotfix;
using Hotfix.GS2GC.p209_ArcheryOp;

/// <summary>
/// Handles the server's active-skill reply and forwards it unchanged to the archery component. The
/// dealer holds no state and does no filtering.
/// </summary>
public class GSSubDealer_209_005_RetActiveSkill : FENTEDOR.Hotfix.HotfixSubDealer<GS2GC_209_005_RetActiveSkill>  {
   protected override void _dealProtocolByLog(_IALProtocolDealer _dealer, Hotfix.GS2GC.p209_ArcheryOp.GS2GC_209_005_RetActiveSkill _msg)
    {
        ModelUtil.archeryComponent.RetActiveSkill_209_005(_msg);
    }
}

/*
 * Routes every GS2GC_209_052_OnSkillChg message, unchanged, to
 * ModelUtil.archeryComponent.OnSkillChg_209_052, ignoring the _dealer argument and doing no other
 * work.
 */
using ALBasicProtocolPack;
using FENTEDOR.Hotfix;
using Hotfix.HotfixCommon;
using Hotfix.GS2GC.p209_ArcheryOp;
using FENTEDOR;

public class GSSubDealer_209_052_OnSkillChg : FENTEDOR.Hotfix.HotfixSubDealer<GS2GC_209_052_OnSkillChg>  {
   protected override void _dealProtocolByLog(_IALProtocolDealer _dealer, Hotfix.GS2GC.p209_ArcheryOp.GS2GC_209_052_OnSkillChg _msg)
    {
        ModelUtil.archeryComponent.OnSkillChg_209_052(_msg);
    }

}

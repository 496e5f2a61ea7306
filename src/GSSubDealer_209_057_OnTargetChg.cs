/*
 * Routes each GS2GC_209_057_OnTargetChg message, unchanged, to
 * ModelUtil.archeryComponent.OnTargetChg_209_057, leaving the _dealer argument unused and doing
 * nothing more.
 */
using ALBasicProtocolPack;
using FENTEDOR.Hotfix;
using Hotfix.HotfixCommon;
using Hotfix.GS2GC.p209_ArcheryOp;
using FENTEDOR;

public class GSSubDealer_209_057_OnTargetChg : FENTEDOR.Hotfix.HotfixSubDealer<GS2GC_209_057_OnTargetChg>  {
   protected override void _dealProtocolByLog(_IALProtocolDealer _dealer, Hotfix.GS2GC.p209_ArcheryOp.GS2GC_209_057_OnTargetChg _msg)
    {
        ModelUtil.archeryComponent.OnTargetChg_209_057(_msg);
    }

}

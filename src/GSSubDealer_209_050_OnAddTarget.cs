/*
 * Passes every GS2GC_209_050_OnAddTarget message as it arrives to
 * ModelUtil.archeryComponent.OnAddTarget_209_050, leaving the _dealer argument unused and
 * returning nothing.
 */
using ALBasicProtocolPack;
using FENTEDOR.Hotfix;
using Hotfix.HotfixCommon;
using Hotfix.GS2GC.p209_ArcheryOp;
using FENTEDOR;

public class GSSubDealer_209_050_OnAddTarget : FENTEDOR.Hotfix.HotfixSubDealer<GS2GC_209_050_OnAddTarget>  {
   protected override void _dealProtocolByLog(_IALProtocolDealer _dealer, Hotfix.GS2GC.p209_ArcheryOp.GS2GC_209_050_OnAddTarget _msg)
    {
        ModelUtil.archeryComponent.OnAddTarget_209_050(_msg);
    }
}

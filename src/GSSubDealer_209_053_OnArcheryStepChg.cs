/*
 * Sends each GS2GC_209_053_OnArcheryStepChg message straight on to
 * ModelUtil.archeryComponent.OnArcheryStepChg_209_053; the _dealer argument is not read by this
 * override at all.
 */
using ALBasicProtocolPack;
using FENTEDOR.Hotfix;
using Hotfix.HotfixCommon;
using Hotfix.GS2GC.p209_ArcheryOp;
using FENTEDOR;

public class GSSubDealer_209_053_OnArcheryStepChg : FENTEDOR.Hotfix.HotfixSubDealer<GS2GC_209_053_OnArcheryStepChg>  {
   protected override void _dealProtocolByLog(_IALProtocolDealer _dealer, Hotfix.GS2GC.p209_ArcheryOp.GS2GC_209_053_OnArcheryStepChg _msg)
    {
        ModelUtil.archeryComponent.OnArcheryStepChg_209_053(_msg);
    }

}

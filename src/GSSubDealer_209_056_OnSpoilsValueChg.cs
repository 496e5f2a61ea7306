/*
 * Forwards every GS2GC_209_056_OnSpoilsValueChg message directly to
 * ModelUtil.archeryComponent.OnSpoilsValueChg_209_056; the _dealer parameter is ignored and
 * nothing else happens in this handler.
 */
using ALBasicProtocolPack;
using FENTEDOR.Hotfix;
using Hotfix.HotfixCommon;
using Hotfix.GS2GC.p209_ArcheryOp;
using FENTEDOR;

public class GSSubDealer_209_056_OnSpoilsValueChg : FENTEDOR.Hotfix.HotfixSubDealer<GS2GC_209_056_OnSpoilsValueChg>  {
   protected override void _dealProtocolByLog(_IALProtocolDealer _dealer, Hotfix.GS2GC.p209_ArcheryOp.GS2GC_209_056_OnSpoilsValueChg _msg)
    {
        ModelUtil.archeryComponent.OnSpoilsValueChg_209_056(_msg);
    }

}

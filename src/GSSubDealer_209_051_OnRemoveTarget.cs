/*
 * Forwards each received GS2GC_209_051_OnRemoveTarget message directly to
 * ModelUtil.archeryComponent.OnRemoveTarget_209_051; the _dealer parameter plays no part in the
 * handling here.
 */
using ALBasicProtocolPack;
using FENTEDOR.Hotfix;
using Hotfix.HotfixCommon;
using Hotfix.GS2GC.p209_ArcheryOp;
using FENTEDOR;

public class GSSubDealer_209_051_OnRemoveTarget : FENTEDOR.Hotfix.HotfixSubDealer<GS2GC_209_051_OnRemoveTarget>  {
   protected override void _dealProtocolByLog(_IALProtocolDealer _dealer, Hotfix.GS2GC.p209_ArcheryOp.GS2GC_209_051_OnRemoveTarget _msg)
    {
        ModelUtil.archeryComponent.OnRemoveTarget_209_051(_msg);
    }
}

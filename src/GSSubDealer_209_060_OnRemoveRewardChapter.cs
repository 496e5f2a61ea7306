/*
 * Forwards each GS2GC_209_060_OnRemoveRewardChapter message unchanged to
 * ModelUtil.archeryComponent.OnRemoveRewardChapter_209_060; the _dealer parameter goes unused and
 * no other state changes in this override.
 */
using ALBasicProtocolPack;
using FENTEDOR.Hotfix;
using Hotfix.HotfixCommon;
using Hotfix.GS2GC.p209_ArcheryOp;
using FENTEDOR;

public class GSSubDealer_209_060_OnRemoveRewardChapter : FENTEDOR.Hotfix.HotfixSubDealer<GS2GC_209_060_OnRemoveRewardChapter>  {
   protected override void _dealProtocolByLog(_IALProtocolDealer _dealer, Hotfix.GS2GC.p209_ArcheryOp.GS2GC_209_060_OnRemoveRewardChapter _msg)
    {
        ModelUtil.archeryComponent.OnRemoveRewardChapter_209_060(_msg);
    }
}

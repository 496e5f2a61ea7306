/*
 * Hands each GS2GC_209_054_OnAddRewardChapter message, as received, to
 * ModelUtil.archeryComponent.OnAddRewardChapter_209_054; the _dealer argument goes unused and no
 * other state is touched here.
 */
using ALBasicProtocolPack;
using FENTEDOR.Hotfix;
using Hotfix.HotfixCommon;
using Hotfix.GS2GC.p209_ArcheryOp;
using FENTEDOR;

public class GSSubDealer_209_054_OnAddRewardChapter : FENTEDOR.Hotfix.HotfixSubDealer<GS2GC_209_054_OnAddRewardChapter>  {
   protected override void _dealProtocolByLog(_IALProtocolDealer _dealer, Hotfix.GS2GC.p209_ArcheryOp.GS2GC_209_054_OnAddRewardChapter _msg)
    {
        ModelUtil.archeryComponent.OnAddRewardChapter_209_054(_msg);
    }

}

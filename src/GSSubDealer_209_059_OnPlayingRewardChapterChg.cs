/*
 * Sends every GS2GC_209_059_OnPlayingRewardChapterChg message straight on to
 * ModelUtil.archeryComponent.OnPlayingRewardChapterChg_209_059; the _dealer argument is not read
 * and this override does no other work.
 */
using ALBasicProtocolPack;
using FENTEDOR.Hotfix;
using Hotfix.HotfixCommon;
using Hotfix.GS2GC.p209_ArcheryOp;
using FENTEDOR;

public class GSSubDealer_209_059_OnPlayingRewardChapterChg : FENTEDOR.Hotfix.HotfixSubDealer<GS2GC_209_059_OnPlayingRewardChapterChg>  {
   protected override void _dealProtocolByLog(_IALProtocolDealer _dealer, Hotfix.GS2GC.p209_ArcheryOp.GS2GC_209_059_OnPlayingRewardChapterChg _msg)
    {
        ModelUtil.archeryComponent.OnPlayingRewardChapterChg_209_059(_msg);
    }
}

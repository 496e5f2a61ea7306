/*
 * Hands each GS2GC_209_008_RetStartChapter message, unchanged, to
 * ModelUtil.archeryComponent.RetStartStage_209_008; the _dealer argument is not used by this
 * override.
 */
using ALBasicProtocolPack;
using FENTEDOR.Hotfix;
using Hotfix.HotfixCommon;
using Hotfix.GS2GC.p209_ArcheryOp;
using FENTEDOR;

public class GSSubDealer_209_008_RetStartChapter : FENTEDOR.Hotfix.HotfixSubDealer<GS2GC_209_008_RetStartChapter>  {
   protected override void _dealProtocolByLog(_IALProtocolDealer _dealer, Hotfix.GS2GC.p209_ArcheryOp.GS2GC_209_008_RetStartChapter _msg)
    {
        ModelUtil.archeryComponent.RetStartStage_209_008(_msg);
    }

}

/*
 * Passes each GS2GC_209_055_OnRewardChapterArrowChg message unchanged to
 * ModelUtil.archeryComponent.OnRewardChapterArrowChg_209_055, without reading the _dealer argument
 * or doing any other work in this override.
 */
using ALBasicProtocolPack;
using FENTEDOR.Hotfix;
using Hotfix.HotfixCommon;
using Hotfix.GS2GC.p209_ArcheryOp;
using FENTEDOR;

public class GSSubDealer_209_055_OnRewardChapterArrowChg : FENTEDOR.Hotfix.HotfixSubDealer<GS2GC_209_055_OnRewardChapterArrowChg>  {
   protected override void _dealProtocolByLog(_IALProtocolDealer _dealer, Hotfix.GS2GC.p209_ArcheryOp.GS2GC_209_055_OnRewardChapterArrowChg _msg)
    {
        ModelUtil.archeryComponent.OnRewardChapterArrowChg_209_055(_msg);
    }
}

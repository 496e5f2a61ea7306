/*
 * Hands each GS2GC_209_058_OnGainRewardItem message to
 * ModelUtil.archeryComponent.OnGainRewardItem, a method without the numeric suffix the other
 * handlers use; _dealer is ignored.
 */
using ALBasicProtocolPack;
using FENTEDOR.Hotfix;
using Hotfix.HotfixCommon;
using Hotfix.GS2GC.p209_ArcheryOp;
using FENTEDOR;

public class GSSubDealer_209_058_OnGainRewardItem : FENTEDOR.Hotfix.HotfixSubDealer<GS2GC_209_058_OnGainRewardItem>  {
   protected override void _dealProtocolByLog(_IALProtocolDealer _dealer, Hotfix.GS2GC.p209_ArcheryOp.GS2GC_209_058_OnGainRewardItem _msg)
    {
        ModelUtil.archeryComponent.OnGainRewardItem(_msg);
    }
}

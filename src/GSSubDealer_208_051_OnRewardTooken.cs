using Hotfix.GS2GC.p208_OnTimeGiftOp;
using ALBasicProtocolPack;
using FENTEDOR.Hotfix;

/// <summary>
/// Push handler for a taken reward. The message and the component method keep the spelling Tooken.
/// </summary>
public class GSSubDealer_208_051_OnRewardTooken : HotfixSubDealer<GS2GC_208_051_OnRewardTooken> {
    protected override void _dealProtocolByLog(_IALProtocolDealer _dealer, GS2GC_208_051_OnRewardTooken _msg) {
        if (_msg == null) {
            return;
        }
        ModelUtil.generalOnTimeGiftComponent.OnRewardTooken(_msg);
    }
}

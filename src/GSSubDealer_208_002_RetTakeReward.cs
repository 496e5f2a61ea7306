using Hotfix.GS2GC.p208_OnTimeGiftOp;
using ALBasicProtocolPack;
using FENTEDOR.Hotfix;

/// <summary>
/// On-time gift take-reward reply handler. A null reply is dropped before it reaches the component.
/// </summary>
public class GSSubDealer_208_002_RetTakeReward : HotfixSubDealer<GS2GC_208_002_RetTakeReward> {
    protected override void _dealProtocolByLog(_IALProtocolDealer _dealer, GS2GC_208_002_RetTakeReward _msg) {
        if (_msg == null) {
            return;
        }
        ModelUtil.generalOnTimeGiftComponent.RetTakeReward(_msg);
    }
}

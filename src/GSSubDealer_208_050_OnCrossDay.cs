using Hotfix.GS2GC.p208_OnTimeGiftOp;
using ALBasicProtocolPack;
using FENTEDOR.Hotfix;

/// <summary>
/// Cross-day push handler. It calls the RetTakeReward overload that takes this message, not a
/// method named after the day change.
/// </summary>
public class GSSubDealer_208_050_OnCrossDay : HotfixSubDealer<GS2GC_208_050_OnCrossDay> {
    protected override void _dealProtocolByLog(_IALProtocolDealer _dealer, GS2GC_208_050_OnCrossDay _msg) {
        if (_msg == null) {
            return;
        }
        ModelUtil.generalOnTimeGiftComponent.RetTakeReward(_msg);
    }
}

using Hotfix.GS2GC.p208_OnTimeGiftOp;
using ALBasicProtocolPack;
using FENTEDOR.Hotfix;

/// <summary>
/// On-time gift init reply handler. It forwards to OnTimeGiftInit, so the handler name and the
/// method name differ.
/// </summary>
public class GSSubDealer_208_001_RetOnTimeGiftInit : HotfixSubDealer<GS2GC_208_001_RetOnTimeGiftInit> {
    protected override void _dealProtocolByLog(_IALProtocolDealer _dealer, GS2GC_208_001_RetOnTimeGiftInit _msg) {
        if (_msg == null) {
            return;
        }
        ModelUtil.generalOnTimeGiftComponent.OnTimeGiftInit(_msg);
    }
}

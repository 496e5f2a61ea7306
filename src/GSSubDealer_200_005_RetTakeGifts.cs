/*
 * Receives GS2GC_200_005_RetTakeGifts, returns on a null message, and otherwise passes it straight
 * to RetTakeGifts on ModelUtil.mountainComponent.
 */
using Hotfix.GS2GC.p200_MountainOp;
using ALBasicProtocolPack;
using GameProtocolPack;
using FENTEDOR;
using FENTEDOR.Hotfix;

public class GSSubDealer_200_005_RetTakeGifts : HotfixSubDealer<GS2GC_200_005_RetTakeGifts> {
    protected override void _dealProtocolByLog(_IALProtocolDealer _dealer, GS2GC_200_005_RetTakeGifts _msg) {
        if (_msg == null) {
            return;
        }
        ModelUtil.mountainComponent.RetTakeGifts(_msg);
    }
}

/*
 * Receives GS2GC_200_006_RetSacrifyTotem, skips a null message, and otherwise forwards it
 * unchanged to RetSacrifyTotem on the shared ModelUtil.mountainComponent.
 */
using Hotfix.GS2GC.p200_MountainOp;
using ALBasicProtocolPack;
using GameProtocolPack;
using FENTEDOR;
using FENTEDOR.Hotfix;

public class GSSubDealer_200_006_RetSacrifyTotem : HotfixSubDealer<GS2GC_200_006_RetSacrifyTotem> {
    protected override void _dealProtocolByLog(_IALProtocolDealer _dealer, GS2GC_200_006_RetSacrifyTotem _msg) {
        if (_msg == null) {
            return;
        }
        ModelUtil.mountainComponent.RetSacrifyTotem(_msg);
    }
}

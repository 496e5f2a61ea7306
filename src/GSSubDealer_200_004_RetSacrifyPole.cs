/*
 * Receives GS2GC_200_004_RetSacrifyPole, ignores a null message, and otherwise forwards it
 * directly to RetSacrifyPole on the shared ModelUtil.mountainComponent.
 */
using Hotfix.GS2GC.p200_MountainOp;
using ALBasicProtocolPack;
using GameProtocolPack;
using FENTEDOR;
using FENTEDOR.Hotfix;

public class GSSubDealer_200_004_RetSacrifyPole : HotfixSubDealer<GS2GC_200_004_RetSacrifyPole> {
    protected override void _dealProtocolByLog(_IALProtocolDealer _dealer, GS2GC_200_004_RetSacrifyPole _msg) {
        if (_msg == null) {
            return;
        }
        ModelUtil.mountainComponent.RetSacrifyPole(_msg);
    }
}

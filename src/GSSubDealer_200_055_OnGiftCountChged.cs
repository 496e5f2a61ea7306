/*
 * Receives the GS2GC_200_055_OnGiftCountChged push, skips a null message, and otherwise passes it
 * to OnGiftCountUpd on ModelUtil.mountainComponent.
 */
using Hotfix.GS2GC.p200_MountainOp;
using ALBasicProtocolPack;
using GameProtocolPack;
using FENTEDOR;
using FENTEDOR.Hotfix;

public class GSSubDealer_200_055_OnGiftCountChged : HotfixSubDealer<GS2GC_200_055_OnGiftCountChged> {
    protected override void _dealProtocolByLog(_IALProtocolDealer _dealer, GS2GC_200_055_OnGiftCountChged _msg) {
        if (_msg == null) {
            return;
        }
        ModelUtil.mountainComponent.OnGiftCountUpd(_msg);
    }
}

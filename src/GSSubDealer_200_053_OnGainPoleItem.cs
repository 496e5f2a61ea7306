/*
 * Receives the GS2GC_200_053_OnGainPoleItem push, ignores it when null, and otherwise hands it
 * unchanged to OnGainPoleItem on ModelUtil.mountainComponent.
 */
using Hotfix.GS2GC.p200_MountainOp;
using ALBasicProtocolPack;
using GameProtocolPack;
using FENTEDOR;
using FENTEDOR.Hotfix;

public class GSSubDealer_200_053_OnGainPoleItem : HotfixSubDealer<GS2GC_200_053_OnGainPoleItem> {
    protected override void _dealProtocolByLog(_IALProtocolDealer _dealer, GS2GC_200_053_OnGainPoleItem _msg) {
        if (_msg == null) {
            return;
        }
        ModelUtil.mountainComponent.OnGainPoleItem(_msg);
    }
}

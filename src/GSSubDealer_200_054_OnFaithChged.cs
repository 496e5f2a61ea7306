/*
 * Receives the GS2GC_200_054_OnFaithChged push, drops it when null, and otherwise forwards it to
 * OnGainMountainItems on ModelUtil.mountainComponent.
 */
using Hotfix.GS2GC.p200_MountainOp;
using ALBasicProtocolPack;
using GameProtocolPack;
using FENTEDOR;
using FENTEDOR.Hotfix;

public class GSSubDealer_200_054_OnFaithChged : HotfixSubDealer<GS2GC_200_054_OnFaithChged> {
    protected override void _dealProtocolByLog(_IALProtocolDealer _dealer, GS2GC_200_054_OnFaithChged _msg) {
        if (_msg == null) {
            return;
        }
        ModelUtil.mountainComponent.OnGainMountainItems(_msg);
    }
}

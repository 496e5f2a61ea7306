/*
 * Receives the GS2GC_200_056_OnRemovedPole push, returns early when null, and otherwise forwards
 * it unchanged to OnRemovedPole on ModelUtil.mountainComponent.
 */
using Hotfix.GS2GC.p200_MountainOp;
using ALBasicProtocolPack;
using GameProtocolPack;
using FENTEDOR;
using FENTEDOR.Hotfix;

public class GSSubDealer_200_056_OnRemovedPole : HotfixSubDealer<GS2GC_200_056_OnRemovedPole> {
    protected override void _dealProtocolByLog(_IALProtocolDealer _dealer, GS2GC_200_056_OnRemovedPole _msg) {
        if (_msg == null) {
            return;
        }
        ModelUtil.mountainComponent.OnRemovedPole(_msg);
    }
}

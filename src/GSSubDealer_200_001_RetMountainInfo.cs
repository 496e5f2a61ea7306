/*
 * Receives a GS2GC_200_001_RetMountainInfo message, ignores it when null, and otherwise forwards
 * it unchanged to onRetMountainInfo on ModelUtil.mountainComponent.
 */
using Hotfix.GS2GC.p200_MountainOp;
using ALBasicProtocolPack;
using GameProtocolPack;
using FENTEDOR;
using FENTEDOR.Hotfix;

public class GSSubDealer_200_001_RetMountainInfo : HotfixSubDealer<GS2GC_200_001_RetMountainInfo> {
    protected override void _dealProtocolByLog(_IALProtocolDealer _dealer, GS2GC_200_001_RetMountainInfo _msg) {
        if (_msg == null) {
            return;
        }
        ModelUtil.mountainComponent.onRetMountainInfo(_msg);
    }
}

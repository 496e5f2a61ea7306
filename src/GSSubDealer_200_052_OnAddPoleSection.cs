/*
 * Receives the GS2GC_200_052_OnAddPoleSection push, returns early when null, and otherwise
 * forwards it unchanged to OnAddPoleSection on ModelUtil.mountainComponent.
 */
using Hotfix.GS2GC.p200_MountainOp;
using ALBasicProtocolPack;
using GameProtocolPack;
using FENTEDOR;
using FENTEDOR.Hotfix;

public class GSSubDealer_200_052_OnAddPoleSection : HotfixSubDealer<GS2GC_200_052_OnAddPoleSection> {
    protected override void _dealProtocolByLog(_IALProtocolDealer _dealer, GS2GC_200_052_OnAddPoleSection _msg) {
        if (_msg == null) {
            return;
        }
        ModelUtil.mountainComponent.OnAddPoleSection(_msg);
    }
}

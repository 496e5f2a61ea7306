/*
 * Receives the GS2GC_200_057_OnClearPoleSections push, ignores a null message, and otherwise hands
 * it unchanged to OnClearPoleSections on the shared ModelUtil.mountainComponent.
 */
using Hotfix.GS2GC.p200_MountainOp;
using ALBasicProtocolPack;
using GameProtocolPack;
using FENTEDOR;
using FENTEDOR.Hotfix;

public class GSSubDealer_200_057_OnClearPoleSections : HotfixSubDealer<GS2GC_200_057_OnClearPoleSections> {
    protected override void _dealProtocolByLog(_IALProtocolDealer _dealer, GS2GC_200_057_OnClearPoleSections _msg) {
        if (_msg == null) {
            return;
        }
        ModelUtil.mountainComponent.OnClearPoleSections(_msg);
    }
}

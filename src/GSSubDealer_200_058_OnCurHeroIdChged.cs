/*
 * Receives the GS2GC_200_058_OnCurHeroIdChged push, drops a null message, and otherwise forwards
 * it unchanged to OnCurHeroIdChged on ModelUtil.mountainComponent.
 */
using Hotfix.GS2GC.p200_MountainOp;
using ALBasicProtocolPack;
using GameProtocolPack;
using FENTEDOR;
using FENTEDOR.Hotfix;

public class GSSubDealer_200_058_OnCurHeroIdChged : HotfixSubDealer<GS2GC_200_058_OnCurHeroIdChged> {
    protected override void _dealProtocolByLog(_IALProtocolDealer _dealer, GS2GC_200_058_OnCurHeroIdChged _msg) {
        if (_msg == null) {
            return;
        }
        ModelUtil.mountainComponent.OnCurHeroIdChged(_msg);
    }
}

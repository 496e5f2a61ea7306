/*
 * Receives GS2GC_200_008_RetSetHero, drops a null message, and otherwise forwards it unchanged to
 * RetSetHero on ModelUtil.mountainComponent.
 */
using Hotfix.GS2GC.p200_MountainOp;
using ALBasicProtocolPack;
using GameProtocolPack;
using FENTEDOR;
using FENTEDOR.Hotfix;

public class GSSubDealer_200_008_RetSetHero : HotfixSubDealer<GS2GC_200_008_RetSetHero> {
    protected override void _dealProtocolByLog(_IALProtocolDealer _dealer, GS2GC_200_008_RetSetHero _msg) {
        if (_msg == null) {
            return;
        }
        ModelUtil.mountainComponent.RetSetHero(_msg);
    }
}

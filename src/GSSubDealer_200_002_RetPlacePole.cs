/*
 * Receives GS2GC_200_002_RetPlacePole, drops a null message, and otherwise passes it as is to
 * RetPlacePole on ModelUtil.mountainComponent.
 */
using Hotfix.GS2GC.p200_MountainOp;
using ALBasicProtocolPack;
using GameProtocolPack;
using FENTEDOR;
using FENTEDOR.Hotfix;

public class GSSubDealer_200_002_RetPlacePole : HotfixSubDealer<GS2GC_200_002_RetPlacePole> {
    protected override void _dealProtocolByLog(_IALProtocolDealer _dealer, GS2GC_200_002_RetPlacePole _msg) {
        if (_msg == null) {
            return;
        }
        ModelUtil.mountainComponent.RetPlacePole(_msg);
    }
}

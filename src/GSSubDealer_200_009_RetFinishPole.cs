/*
 * Receives GS2GC_200_009_RetFinishPole, ignores a null message, and otherwise passes it to the
 * component method RetEnd on ModelUtil.mountainComponent.
 */
using Hotfix.GS2GC.p200_MountainOp;
using ALBasicProtocolPack;
using GameProtocolPack;
using FENTEDOR;
using FENTEDOR.Hotfix;

public class GSSubDealer_200_009_RetFinishPole : HotfixSubDealer<GS2GC_200_009_RetFinishPole> {
    protected override void _dealProtocolByLog(_IALProtocolDealer _dealer, GS2GC_200_009_RetFinishPole _msg) {
        if (_msg == null) {
            return;
        }
        ModelUtil.mountainComponent.RetEnd(_msg);
    }
}

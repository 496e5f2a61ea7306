/*
 * Receives GS2GC_200_003_RetCombineTotem, returns early on a null message, and otherwise hands it
 * unchanged to RetCombineTutem on ModelUtil.mountainComponent.
 */
using Hotfix.GS2GC.p200_MountainOp;
using ALBasicProtocolPack;
using GameProtocolPack;
using FENTEDOR;
using FENTEDOR.Hotfix;

public class GSSubDealer_200_003_RetCombineTotem : HotfixSubDealer<GS2GC_200_003_RetCombineTotem> {
    protected override void _dealProtocolByLog(_IALProtocolDealer _dealer, GS2GC_200_003_RetCombineTotem _msg) {
        if (_msg == null) {
            return;
        }
        ModelUtil.mountainComponent.RetCombineTutem(_msg);
    }
}

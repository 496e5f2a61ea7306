using Hotfix.GS2GC.p205_FoodOp;
using ALBasicProtocolPack;
using FENTEDOR.Hotfix;

/// <summary>
/// Enter-room reply handler. A null reply returns early and never reaches the food component.
/// </summary>
public class GSSubDealer_205_003_RetEnterRoom : HotfixSubDealer<GS2GC_205_003_RetEnterRoom> {
    protected override void _dealProtocolByLog(_IALProtocolDealer _dealer, GS2GC_205_003_RetEnterRoom _msg) {
        if (_msg == null) {
            return;
        }
        ModelUtil.generalFoodComponent.retEnterRoom(_msg);
    }
}

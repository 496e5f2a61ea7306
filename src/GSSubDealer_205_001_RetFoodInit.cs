using Hotfix.GS2GC.p205_FoodOp;
using ALBasicProtocolPack;
using FENTEDOR.Hotfix;

/// <summary>
/// Food init reply handler. A null reply is dropped before it reaches the food component.
/// </summary>
public class GSSubDealer_205_001_RetFoodInit : HotfixSubDealer<GS2GC_205_001_RetFoodInit> {
    protected override void _dealProtocolByLog(_IALProtocolDealer _dealer, GS2GC_205_001_RetFoodInit _msg) {
        if (_msg == null) {
            return;
        }
        ModelUtil.generalFoodComponent.onRetFoodInit(_msg);
    }
}

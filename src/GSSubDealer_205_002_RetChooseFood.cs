using Hotfix.GS2GC.p205_FoodOp;
using ALBasicProtocolPack;
using FENTEDOR.Hotfix;

/// <summary>
/// Choose-food reply handler. A null reply is ignored rather than passed to the food component.
/// </summary>
public class GSSubDealer_205_002_RetChooseFood : HotfixSubDealer<GS2GC_205_002_RetChooseFood> {
    protected override void _dealProtocolByLog(_IALProtocolDealer _dealer, GS2GC_205_002_RetChooseFood _msg) {
        if (_msg == null) {
            return;
        }
        ModelUtil.generalFoodComponent.RetChooseFood(_msg);
    }
}

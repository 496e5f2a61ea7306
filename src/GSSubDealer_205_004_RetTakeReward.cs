using Hotfix.GS2GC.p205_FoodOp;
using ALBasicProtocolPack;
using FENTEDOR.Hotfix;

/// <summary>
/// Take-reward reply handler. A null reply is dropped before it is forwarded to the food component.
/// </summary>
public class GSSubDealer_205_004_RetTakeReward : HotfixSubDealer<GS2GC_205_004_RetTakeReward> {
    protected override void _dealProtocolByLog(_IALProtocolDealer _dealer, GS2GC_205_004_RetTakeReward _msg) {
        if (_msg == null) {
            return;
        }
        ModelUtil.generalFoodComponent.retTakeReward(_msg);
    }
}

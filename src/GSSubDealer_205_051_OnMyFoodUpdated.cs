using Hotfix.GS2GC.p205_FoodOp;
using ALBasicProtocolPack;
using FENTEDOR.Hotfix;

/// <summary>
/// Push handler for the player's updated food. A null message is dropped before dispatch.
/// </summary>
public class GSSubDealer_205_051_OnMyFoodUpdated : HotfixSubDealer<GS2GC_205_051_OnMyFoodUpdated> {
    protected override void _dealProtocolByLog(_IALProtocolDealer _dealer, GS2GC_205_051_OnMyFoodUpdated _msg) {
        if (_msg == null) {
            return;
        }
        ModelUtil.generalFoodComponent.onMyFoodUpdated(_msg);
    }
}

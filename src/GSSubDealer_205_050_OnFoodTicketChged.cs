using Hotfix.GS2GC.p205_FoodOp;
using ALBasicProtocolPack;
using FENTEDOR.Hotfix;

/// <summary>
/// Push handler for a changed food ticket count. A null message is ignored before dispatch.
/// </summary>
public class GSSubDealer_205_050_OnFoodTicketChged : HotfixSubDealer<GS2GC_205_050_OnFoodTicketChged> {
    protected override void _dealProtocolByLog(_IALProtocolDealer _dealer, GS2GC_205_050_OnFoodTicketChged _msg) {
        if (_msg == null) {
            return;
        }
        ModelUtil.generalFoodComponent.onFoodTicketChged(_msg);
    }
}

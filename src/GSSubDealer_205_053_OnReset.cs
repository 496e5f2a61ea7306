using Hotfix.GS2GC.p205_FoodOp;
using ALBasicProtocolPack;
using FENTEDOR.Hotfix;

/// <summary>
/// Push handler for the food activity reset. A null message is ignored before dispatch.
/// </summary>
public class GSSubDealer_205_053_OnReset : HotfixSubDealer<GS2GC_205_053_OnReset> {
    protected override void _dealProtocolByLog(_IALProtocolDealer _dealer, GS2GC_205_053_OnReset _msg) {
        if (_msg == null) {
            return;
        }
        ModelUtil.generalFoodComponent.onReset(_msg);
    }
}

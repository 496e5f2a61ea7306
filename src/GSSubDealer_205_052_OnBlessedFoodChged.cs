using Hotfix.GS2GC.p205_FoodOp;
using ALBasicProtocolPack;
using FENTEDOR.Hotfix;

/// <summary>
/// Push handler for a changed blessed food. A null message returns early and is never forwarded.
/// </summary>
public class GSSubDealer_205_052_OnBlessedFoodChged : HotfixSubDealer<GS2GC_205_052_OnBlessedFoodChged> {
    protected override void _dealProtocolByLog(_IALProtocolDealer _dealer, GS2GC_205_052_OnBlessedFoodChged _msg) {
        if (_msg == null) {
            return;
        }
        ModelUtil.generalFoodComponent.onBlessedFoodChged(_msg);
    }
}

using Hotfix.GS2GC.p205_FoodOp;
using ALBasicProtocolPack;
using FENTEDOR.Hotfix;

/// <summary>
/// Push handler for a taken free ticket. The message and the component method keep the spelling
/// Tooken.
/// </summary>
public class GSSubDealer_205_054_OnFreeTicketTooken : HotfixSubDealer<GS2GC_205_054_OnFreeTicketTooken> {
    protected override void _dealProtocolByLog(_IALProtocolDealer _dealer, GS2GC_205_054_OnFreeTicketTooken _msg) {
        if (_msg == null) {
            return;
        }
        ModelUtil.generalFoodComponent.OnFreeTicketTooken(_msg);
    }
}

using Hotfix.GS2GC.p207_FruitOp;
using ALBasicProtocolPack;
using FENTEDOR.Hotfix;

/// <summary>
/// Push handler for a new fruit plate. A null message is ignored before dispatch.
/// </summary>
public class GSSubDealer_207_051_OnNewFruitPlate : HotfixSubDealer<GS2GC_207_051_OnNewFruitPlate> {
    protected override void _dealProtocolByLog(_IALProtocolDealer _dealer, GS2GC_207_051_OnNewFruitPlate _msg) {
        if (_msg == null) {
            return;
        }
        ModelUtil.generalFruitComponent.OnNewFruitPlate(_msg);
    }
}

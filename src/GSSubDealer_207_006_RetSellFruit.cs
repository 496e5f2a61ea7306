using Hotfix.GS2GC.p207_FruitOp;
using ALBasicProtocolPack;
using FENTEDOR.Hotfix;

/// <summary>
/// Sell-fruit reply handler. A null reply returns early and is never passed to the fruit component.
/// </summary>
public class GSSubDealer_207_006_RetSellFruit : HotfixSubDealer<GS2GC_207_006_RetSellFruit> {
    protected override void _dealProtocolByLog(_IALProtocolDealer _dealer, GS2GC_207_006_RetSellFruit _msg) {
        if (_msg == null) {
            return;
        }
        ModelUtil.generalFruitComponent.RetSellFruit(_msg);
    }
}

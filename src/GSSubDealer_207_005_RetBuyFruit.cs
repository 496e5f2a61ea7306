using Hotfix.GS2GC.p207_FruitOp;
using ALBasicProtocolPack;
using FENTEDOR.Hotfix;

/// <summary>
/// Buy-fruit reply handler. A null reply is ignored, so the fruit component only receives real
/// messages.
/// </summary>
public class GSSubDealer_207_005_RetBuyFruit : HotfixSubDealer<GS2GC_207_005_RetBuyFruit> {
    protected override void _dealProtocolByLog(_IALProtocolDealer _dealer, GS2GC_207_005_RetBuyFruit _msg) {
        if (_msg == null) {
            return;
        }
        ModelUtil.generalFruitComponent.RetBuyFruit(_msg);
    }
}

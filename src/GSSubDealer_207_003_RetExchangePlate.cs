using Hotfix.GS2GC.p207_FruitOp;
using ALBasicProtocolPack;
using FENTEDOR.Hotfix;

/// <summary>
/// Exchange-plate reply handler. A null reply returns early and never reaches the fruit component.
/// </summary>
public class GSSubDealer_207_003_RetExchangePlate : HotfixSubDealer<GS2GC_207_003_RetExchangePlate> {
    protected override void _dealProtocolByLog(_IALProtocolDealer _dealer, GS2GC_207_003_RetExchangePlate _msg) {
        if (_msg == null) {
            return;
        }
        ModelUtil.generalFruitComponent.RetExchangePlate(_msg);
    }
}

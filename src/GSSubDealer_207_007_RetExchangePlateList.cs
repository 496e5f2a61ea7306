using Hotfix.GS2GC.p207_FruitOp;
using ALBasicProtocolPack;
using FENTEDOR.Hotfix;

/// <summary>
/// Exchange-plate list reply handler. A null reply is dropped before it reaches the fruit
/// component.
/// </summary>
public class GSSubDealer_207_007_RetExchangePlateList : HotfixSubDealer<GS2GC_207_007_RetExchangePlateList> {
    protected override void _dealProtocolByLog(_IALProtocolDealer _dealer, GS2GC_207_007_RetExchangePlateList _msg) {
        if (_msg == null) {
            return;
        }
        ModelUtil.generalFruitComponent.RetExchangePlateList(_msg);
    }
}

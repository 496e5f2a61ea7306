using Hotfix.GS2GC.p207_FruitOp;
using ALBasicProtocolPack;
using FENTEDOR.Hotfix;

/// <summary>
/// Shop item list reply handler. A null reply is dropped before it is forwarded to the fruit
/// component.
/// </summary>
public class GSSubDealer_207_004_RetShopItemList : HotfixSubDealer<GS2GC_207_004_RetShopItemList> {
    protected override void _dealProtocolByLog(_IALProtocolDealer _dealer, GS2GC_207_004_RetShopItemList _msg) {
        if (_msg == null) {
            return;
        }
        ModelUtil.generalFruitComponent.RetShopItemList(_msg);
    }
}

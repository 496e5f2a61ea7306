using Hotfix.GS2GC.p207_FruitOp;
using ALBasicProtocolPack;
using FENTEDOR.Hotfix;

/// <summary>
/// Fruit init reply handler. A null reply is dropped before it reaches the fruit component.
/// </summary>
public class GSSubDealer_207_001_RetFruitInit : HotfixSubDealer<GS2GC_207_001_RetFruitInit> {
    protected override void _dealProtocolByLog(_IALProtocolDealer _dealer, GS2GC_207_001_RetFruitInit _msg) {
        if (_msg == null) {
            return;
        }
        ModelUtil.generalFruitComponent.RetFruitInit(_msg);
    }
}

using Hotfix.GS2GC.p207_FruitOp;
using ALBasicProtocolPack;
using FENTEDOR.Hotfix;

/// <summary>
/// Hit-fruit reply handler. A null reply is ignored rather than passed to the fruit component.
/// </summary>
public class GSSubDealer_207_002_RetHitFruit : HotfixSubDealer<GS2GC_207_002_RetHitFruit> {
    protected override void _dealProtocolByLog(_IALProtocolDealer _dealer, GS2GC_207_002_RetHitFruit _msg) {
        if (_msg == null) {
            return;
        }
        ModelUtil.generalFruitComponent.RetHitFruit(_msg);
    }
}

using Hotfix.GS2GC.p207_FruitOp;
using ALBasicProtocolPack;
using FENTEDOR.Hotfix;

/// <summary>
/// Push handler for changed fruit money. A null message returns early and is never forwarded.
/// </summary>
public class GSSubDealer_207_054_OnFruitMoneyChged : HotfixSubDealer<GS2GC_207_054_OnFruitMoneyChged> {
    protected override void _dealProtocolByLog(_IALProtocolDealer _dealer, GS2GC_207_054_OnFruitMoneyChged _msg) {
        if (_msg == null) {
            return;
        }
        ModelUtil.generalFruitComponent.OnFruitMoneyChged(_msg);
    }
}

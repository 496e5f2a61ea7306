using Hotfix.GS2GC.p207_FruitOp;
using ALBasicProtocolPack;
using FENTEDOR.Hotfix;

/// <summary>
/// Exchange-keepsake reply handler. A null reply is ignored rather than passed to the fruit
/// component.
/// </summary>
public class GSSubDealer_207_009_RetExchangeKeepsake : HotfixSubDealer<GS2GC_207_009_RetExchangeKeepsake> {
    protected override void _dealProtocolByLog(_IALProtocolDealer _dealer, GS2GC_207_009_RetExchangeKeepsake _msg) {
        if (_msg == null) {
            return;
        }
        ModelUtil.generalFruitComponent.RetExchangeKeepsake(_msg);
    }
}

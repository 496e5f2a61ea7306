using Hotfix.GS2GC.p207_FruitOp;
using ALBasicProtocolPack;
using FENTEDOR.Hotfix;

/// <summary>
/// Push handler for a changed exchange plate. The component method takes the plate itself, so only
/// getExchangePlate() is passed on.
/// </summary>
public class GSSubDealer_207_056_OnExchangeChg : HotfixSubDealer<GS2GC_207_056_OnExchangeChg> {
    protected override void _dealProtocolByLog(_IALProtocolDealer _dealer, GS2GC_207_056_OnExchangeChg _msg) {
        if (_msg == null) {
            return;
        }
        ModelUtil.generalFruitComponent.OnExchangeChg(_msg.getExchangePlate());
    }
}

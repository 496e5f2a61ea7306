using Hotfix.GS2GC.p207_FruitOp;
using ALBasicProtocolPack;
using FENTEDOR.Hotfix;

/// <summary>
/// Push handler for one updated fruit. A null message is dropped before dispatch.
/// </summary>
public class GSSubDealer_207_050_OnUpdateOneFruit : HotfixSubDealer<GS2GC_207_050_OnUpdateOneFruit> {
    protected override void _dealProtocolByLog(_IALProtocolDealer _dealer, GS2GC_207_050_OnUpdateOneFruit _msg) {
        if (_msg == null) {
            return;
        }
        ModelUtil.generalFruitComponent.OnUpdateOneFruit(_msg);
    }
}

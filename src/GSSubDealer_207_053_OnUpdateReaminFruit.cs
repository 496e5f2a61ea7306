using Hotfix.GS2GC.p207_FruitOp;
using ALBasicProtocolPack;
using FENTEDOR.Hotfix;

/// <summary>
/// Push handler for the remaining fruit. The message and the component method keep the spelling
/// Reamin.
/// </summary>
public class GSSubDealer_207_053_OnUpdateReaminFruit : HotfixSubDealer<GS2GC_207_053_OnUpdateReaminFruit> {
    protected override void _dealProtocolByLog(_IALProtocolDealer _dealer, GS2GC_207_053_OnUpdateReaminFruit _msg) {
        if (_msg == null) {
            return;
        }
        ModelUtil.generalFruitComponent.OnUpdateReaminFruit(_msg);
    }
}

using Hotfix.GS2GC.p207_FruitOp;
using ALBasicProtocolPack;
using FENTEDOR.Hotfix;

/// <summary>
/// Push handler for a friend score notice. A null message is dropped before dispatch.
/// </summary>
public class GSSubDealer_207_055_OnFriendScoreNotify : HotfixSubDealer<GS2GC_207_055_OnFriendScoreNotify> {
    protected override void _dealProtocolByLog(_IALProtocolDealer _dealer, GS2GC_207_055_OnFriendScoreNotify _msg) {
        if (_msg == null) {
            return;
        }
        ModelUtil.generalFruitComponent.OnFriendScoreNotify(_msg);
    }
}

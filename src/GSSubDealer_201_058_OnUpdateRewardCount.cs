using Hotfix.GS2GC.p201_IntimacyOp;
using ALBasicProtocolPack;
using FENTEDOR.Hotfix;

/// <summary>
/// Handler for the push that updates the reward count. The component method takes the count itself,
/// so only getRewardCount() is passed on.
/// </summary>
public class GSSubDealer_201_058_OnUpdateRewardCount : HotfixSubDealer<GS2GC_201_058_OnUpdateRewardCount>
{
    protected override void _dealProtocolByLog(_IALProtocolDealer _dealer, GS2GC_201_058_OnUpdateRewardCount _msg)
    {
        if (_msg == null)
        {
            return;
        }
        ModelUtil.intimacyComponent.onUpdateRewardCount(_msg.getRewardCount());
    }
}

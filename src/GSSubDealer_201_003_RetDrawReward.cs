/*
 * Receives GS2GC_201_003_RetDrawReward, drops a null message, and otherwise hands it unchanged to
 * retDrawReward on the shared ModelUtil.intimacyComponent.
 */
using Hotfix.GS2GC.p201_IntimacyOp;
using ALBasicProtocolPack;
using GameProtocolPack;
using FENTEDOR;
using FENTEDOR.Hotfix;

public class GSSubDealer_201_003_RetDrawReward : HotfixSubDealer<GS2GC_201_003_RetDrawReward>
{
    protected override void _dealProtocolByLog(_IALProtocolDealer _dealer, GS2GC_201_003_RetDrawReward _msg)
    {
        if (_msg == null)
        {
            return;
        }
        ModelUtil.intimacyComponent.retDrawReward(_msg);
    }
}

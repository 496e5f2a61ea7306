/*
 * Receives GS2GC_201_005_RetGiveNecklace, ignores a null message, and otherwise passes it
 * unchanged to retGiveNecklace on the shared ModelUtil.intimacyComponent.
 */
using Hotfix.GS2GC.p201_IntimacyOp;
using ALBasicProtocolPack;
using GameProtocolPack;
using FENTEDOR;
using FENTEDOR.Hotfix;

public class GSSubDealer_201_005_RetGiveNecklace : HotfixSubDealer<GS2GC_201_005_RetGiveNecklace>
{
    protected override void _dealProtocolByLog(_IALProtocolDealer _dealer, GS2GC_201_005_RetGiveNecklace _msg)
    {
        if (_msg == null)
        {
            return;
        }
        ModelUtil.intimacyComponent.retGiveNecklace(_msg);
    }
}

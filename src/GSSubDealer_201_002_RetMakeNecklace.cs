/*
 * Receives GS2GC_201_002_RetMakeNecklace, ignores a null message, and otherwise forwards it
 * unchanged to retMakeNecklace on the shared ModelUtil.intimacyComponent.
 */
using Hotfix.GS2GC.p201_IntimacyOp;
using ALBasicProtocolPack;
using GameProtocolPack;
using FENTEDOR;
using FENTEDOR.Hotfix;

public class GSSubDealer_201_002_RetMakeNecklace : HotfixSubDealer<GS2GC_201_002_RetMakeNecklace>
{
    protected override void _dealProtocolByLog(_IALProtocolDealer _dealer, GS2GC_201_002_RetMakeNecklace _msg)
    {
        if (_msg == null)
        {
            return;
        }
        ModelUtil.intimacyComponent.retMakeNecklace(_msg);
    }
}

/*
 * Receives GS2GC_201_011_RetJewelList, drops a null message, and otherwise hands it unchanged to
 * retJewelList on the shared ModelUtil.intimacyComponent.
 */
using Hotfix.GS2GC.p201_IntimacyOp;
using ALBasicProtocolPack;
using GameProtocolPack;
using FENTEDOR;
using FENTEDOR.Hotfix;

public class GSSubDealer_201_011_RetJewelList : HotfixSubDealer<GS2GC_201_011_RetJewelList>
{
    protected override void _dealProtocolByLog(_IALProtocolDealer _dealer, GS2GC_201_011_RetJewelList _msg)
    {
        if (_msg == null)
        {
            return;
        }
        ModelUtil.intimacyComponent.retJewelList(_msg);
    }
}

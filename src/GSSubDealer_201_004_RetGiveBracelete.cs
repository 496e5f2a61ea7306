/*
 * Receives GS2GC_201_004_RetGiveBracelete, returns early on a null message, and otherwise forwards
 * it unchanged to retGiveBracelete on ModelUtil.intimacyComponent.
 */
using Hotfix.GS2GC.p201_IntimacyOp;
using ALBasicProtocolPack;
using GameProtocolPack;
using FENTEDOR;
using FENTEDOR.Hotfix;

public class GSSubDealer_201_004_RetGiveBracelete : HotfixSubDealer<GS2GC_201_004_RetGiveBracelete>
{
    protected override void _dealProtocolByLog(_IALProtocolDealer _dealer, GS2GC_201_004_RetGiveBracelete _msg)
    {
        if (_msg == null)
        {
            return;
        }
        ModelUtil.intimacyComponent.retGiveBracelete(_msg);
    }
}

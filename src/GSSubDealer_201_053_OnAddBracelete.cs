/*
 * Receives the GS2GC_201_053_OnAddBracelete push, skips a null message, and otherwise hands it
 * unchanged to addBracelete on ModelUtil.intimacyComponent.
 */
using Hotfix.GS2GC.p201_IntimacyOp;
using ALBasicProtocolPack;
using GameProtocolPack;
using FENTEDOR;
using FENTEDOR.Hotfix;

public class GSSubDealer_201_053_OnAddBracelete : HotfixSubDealer<GS2GC_201_053_OnAddBracelete>
{
    protected override void _dealProtocolByLog(_IALProtocolDealer _dealer, GS2GC_201_053_OnAddBracelete _msg)
    {
        if (_msg == null)
        {
            return;
        }
        ModelUtil.intimacyComponent.addBracelete(_msg);
    }
}

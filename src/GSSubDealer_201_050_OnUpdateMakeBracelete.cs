/*
 * Receives the GS2GC_201_050_OnUpdateMakeBracelete push, drops it when null, and otherwise
 * forwards it to updateMakeBracelete on ModelUtil.intimacyComponent.
 */
using Hotfix.GS2GC.p201_IntimacyOp;
using ALBasicProtocolPack;
using GameProtocolPack;
using FENTEDOR;
using FENTEDOR.Hotfix;

public class GSSubDealer_201_050_OnUpdateMakeBracelete : HotfixSubDealer<GS2GC_201_050_OnUpdateMakeBracelete>
{
    protected override void _dealProtocolByLog(_IALProtocolDealer _dealer, GS2GC_201_050_OnUpdateMakeBracelete _msg)
    {
        if (_msg == null)
        {
            return;
        }
        ModelUtil.intimacyComponent.updateMakeBracelete(_msg);
    }
}

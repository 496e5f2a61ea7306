/*
 * Receives GS2GC_201_012_RetStartMakeBracelet, returns on a null message, and otherwise forwards
 * it unchanged to retStartMakeBracelet on ModelUtil.intimacyComponent.
 */
using Hotfix.GS2GC.p201_IntimacyOp;
using ALBasicProtocolPack;
using GameProtocolPack;
using FENTEDOR;
using FENTEDOR.Hotfix;

public class GSSubDealer_201_012_RetStartMakeBracelet : HotfixSubDealer<GS2GC_201_012_RetStartMakeBracelet>
{
    protected override void _dealProtocolByLog(_IALProtocolDealer _dealer, GS2GC_201_012_RetStartMakeBracelet _msg)
    {
        if (_msg == null)
        {
            return;
        }
        ModelUtil.intimacyComponent.retStartMakeBracelet(_msg);
    }
}

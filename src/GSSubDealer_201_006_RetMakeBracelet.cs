/*
 * Receives GS2GC_201_006_RetMakeBracelet, skips a null message, and otherwise forwards it
 * unchanged to retMakeBracelet on the shared ModelUtil.intimacyComponent.
 */
using Hotfix.GS2GC.p201_IntimacyOp;
using ALBasicProtocolPack;
using GameProtocolPack;
using FENTEDOR;
using FENTEDOR.Hotfix;

public class GSSubDealer_201_006_RetMakeBracelet : HotfixSubDealer<GS2GC_201_006_RetMakeBracelet>
{
    protected override void _dealProtocolByLog(_IALProtocolDealer _dealer, GS2GC_201_006_RetMakeBracelet _msg)
    {
        if (_msg == null)
        {
            return;
        }
        ModelUtil.intimacyComponent.retMakeBracelet(_msg);
    }
}

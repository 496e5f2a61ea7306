/*
 * Receives GS2GC_201_013_RetEndMakeBracelet, ignores a null message, and otherwise passes it
 * unchanged to retEndMakeBracelet on ModelUtil.intimacyComponent.
 */
using Hotfix.GS2GC.p201_IntimacyOp;
using ALBasicProtocolPack;
using GameProtocolPack;
using FENTEDOR;
using FENTEDOR.Hotfix;

public class GSSubDealer_201_013_RetEndMakeBracelet : HotfixSubDealer<GS2GC_201_013_RetEndMakeBracelet>
{
    protected override void _dealProtocolByLog(_IALProtocolDealer _dealer, GS2GC_201_013_RetEndMakeBracelet _msg)
    {
        if (_msg == null)
        {
            return;
        }
        ModelUtil.intimacyComponent.retEndMakeBracelet(_msg);
    }
}

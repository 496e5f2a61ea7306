using Hotfix.GS2GC.p201_IntimacyOp;
using ALBasicProtocolPack;
using FENTEDOR.Hotfix;

/// <summary>
/// Handler for the push that updates the romantic value. A null message is dropped before it
/// reaches onUpdateRomantic.
/// </summary>
public class GSSubDealer_201_060_OnUpdateRomantic : HotfixSubDealer<GS2GC_201_060_OnUpdateRomantic>
{
    protected override void _dealProtocolByLog(_IALProtocolDealer _dealer, GS2GC_201_060_OnUpdateRomantic _msg)
    {
        if (_msg == null)
        {
            return;
        }
        ModelUtil.intimacyComponent.onUpdateRomantic(_msg);
    }
}

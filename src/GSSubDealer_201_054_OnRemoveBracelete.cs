using Hotfix.GS2GC.p201_IntimacyOp;
using ALBasicProtocolPack;
using FENTEDOR.Hotfix;

/// <summary>
/// Handler for the push that removes a bracelet. A null message returns early and is never passed
/// to removeBracelete.
/// </summary>
public class GSSubDealer_201_054_OnRemoveBracelete : HotfixSubDealer<GS2GC_201_054_OnRemoveBracelete>
{
    protected override void _dealProtocolByLog(_IALProtocolDealer _dealer, GS2GC_201_054_OnRemoveBracelete _msg)
    {
        if (_msg == null)
        {
            return;
        }
        ModelUtil.intimacyComponent.removeBracelete(_msg);
    }
}

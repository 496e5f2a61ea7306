using ALBasicProtocolPack;
using FENTEDOR.Hotfix;
using Hotfix.GS2GC.p209_ArcheryOp;

/// <summary>
/// Handles the server's reply to a shot at a target and forwards it unchanged to the archery
/// component, which applies the result.
/// </summary>
public class GSSubDealer_209_004_RetArcheryTarget : FENTEDOR.Hotfix.HotfixSubDealer<GS2GC_209_004_RetArcheryTarget>  {
   protected override void _dealProtocolByLog(_IALProtocolDealer _dealer, Hotfix.GS2GC.p209_ArcheryOp.GS2GC_209_004_RetArcheryTarget _msg)
    {
        ModelUtil.archeryComponent.RetArcheryTarget_209_004(_msg);
    }
}

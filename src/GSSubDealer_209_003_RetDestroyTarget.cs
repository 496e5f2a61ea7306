using ALBasicProtocolPack;
using FENTEDOR.Hotfix;
using Hotfix.GS2GC.p209_ArcheryOp;

/// <summary>
/// Handles the server's destroy-target reply and forwards it unchanged to the archery component.
/// The dealer reads no field of the message.
/// </summary>
public class GSSubDealer_209_003_RetDestroyTarget : FENTEDOR.Hotfix.HotfixSubDealer<GS2GC_209_003_RetDestroyTarget>  {
   protected override void _dealProtocolByLog(_IALProtocolDealer _dealer, Hotfix.GS2GC.p209_ArcheryOp.GS2GC_209_003_RetDestroyTarget _msg)
    {
        ModelUtil.archeryComponent.RetDestroyTarget_209_003(_msg);
    }
}

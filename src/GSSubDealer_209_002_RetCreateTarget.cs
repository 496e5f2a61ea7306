using ALBasicProtocolPack;
using FENTEDOR.Hotfix;
using Hotfix.GS2GC.p209_ArcheryOp;

/// <summary>
/// Handles the server's create-target reply and forwards it unchanged to the archery component. The
/// dealer neither checks nor transforms the message before passing it on.
/// </summary>
public class GSSubDealer_209_002_RetCreateTarget : FENTEDOR.Hotfix.HotfixSubDealer<GS2GC_209_002_RetCreateTarget>  {
   protected override void _dealProtocolByLog(_IALProtocolDealer _dealer, Hotfix.GS2GC.p209_ArcheryOp.GS2GC_209_002_RetCreateTarget _msg)
    {
        ModelUtil.archeryComponent.RetCreateTarget_209_002(_msg);
    }
}

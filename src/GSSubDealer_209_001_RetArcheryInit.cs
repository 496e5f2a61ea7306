using ALBasicProtocolPack;
using FENTEDOR.Hotfix;
using Hotfix.GS2GC.p209_ArcheryOp;

/// <summary>
/// Handles the server's archery init reply by passing the whole message to the archery component.
/// The dealer itself keeps no state and does nothing else with the message.
/// </summary>
public class GSSubDealer_209_001_RetArcheryInit : FENTEDOR.Hotfix.HotfixSubDealer<GS2GC_209_001_RetArcheryInit>  {
   protected override void _dealProtocolByLog(_IALProtocolDealer _dealer, Hotfix.GS2GC.p209_ArcheryOp.GS2GC_209_001_RetArcheryInit _msg)
    {
        ModelUtil.archeryComponent.RetArcheryInit_209_001(_msg);
    }
}

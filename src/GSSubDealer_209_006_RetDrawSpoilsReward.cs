using ALBasicProtocolPack;
using FENTEDOR.Hotfix;
using Hotfix.GS2GC.p209_ArcheryOp;

/// <summary>
/// Handles the server's draw-spoils-reward reply and forwards it unchanged to the archery
/// component. The dealer performs no checks of its own on the rewards in the message.
/// </summary>
public class GSSubDealer_209_006_RetDrawSpoilsReward : FENTEDOR.Hotfix.HotfixSubDealer<GS2GC_209_006_RetDrawSpoilsReward>  {
   protected override void _dealProtocolByLog(_IALProtocolDealer _dealer, Hotfix.GS2GC.p209_ArcheryOp.GS2GC_209_006_RetDrawSpoilsReward _msg)
    {
        ModelUtil.archeryComponent.RetDrawSpoilsReward_209_006(_msg);
    }
}

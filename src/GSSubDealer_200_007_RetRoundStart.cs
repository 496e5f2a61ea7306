/*
 * Receives GS2GC_200_007_RetRoundStart, ignores a null message, and otherwise hands it directly to
 * RetRoundStart on the shared ModelUtil.mountainComponent.
 */
using Hotfix.GS2GC.p200_MountainOp;
using ALBasicProtocolPack;
using GameProtocolPack;
using FENTEDOR;
using FENTEDOR.Hotfix;

public class GSSubDealer_200_007_RetRoundStart : HotfixSubDealer<GS2GC_200_007_RetRoundStart> {
    protected override void _dealProtocolByLog(_IALProtocolDealer _dealer, GS2GC_200_007_RetRoundStart _msg) {
        if (_msg == null) {
            return;
        }
        ModelUtil.mountainComponent.RetRoundStart(_msg);
    }
}

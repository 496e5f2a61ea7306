/*
 * Receives GS2GC_201_001_RetIntimacy, returns on a null message, and otherwise passes it unchanged
 * to retIntimacy on ModelUtil.intimacyComponent.
 */
using Hotfix.GS2GC.p201_IntimacyOp;
using ALBasicProtocolPack;
using GameProtocolPack;
using FENTEDOR;
using FENTEDOR.Hotfix;

public class GSSubDealer_201_001_RetIntimacy : HotfixSubDealer<GS2GC_201_001_RetIntimacy> {
    protected override void _dealProtocolByLog(_IALProtocolDealer _dealer, GS2GC_201_001_RetIntimacy _msg) {
        if (_msg == null) {
            return;
        }
        ModelUtil.intimacyComponent.retIntimacy(_msg);
    }
}

using Hotfix.GS2GC.p202_TameHorseOp;
using ALBasicProtocolPack;
using FENTEDOR.Hotfix;

/// <summary>
/// Gain-item list reply handler. It forwards to retGainRecordList, so the handler name and the
/// method name differ.
/// </summary>
public class GSSubDealer_202_001_RetGainItemList : HotfixSubDealer<GS2GC_202_001_RetGainItemList> {
    protected override void _dealProtocolByLog(_IALProtocolDealer _dealer, GS2GC_202_001_RetGainItemList _msg) {
        if (_msg == null) {
            return;
        }
        ModelUtil.tameHorseComponent.retGainRecordList(_msg);
    }
}

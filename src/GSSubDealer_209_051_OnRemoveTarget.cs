using ALBasicProtocolPack;
using FENTEDOR.Hotfix;
using Hotfix.HotfixCommon;
using Hotfix.GS2GC.p105_MapOp;
using Hotfix.GS2GC.p110_MsgOp;
using Hotfix.GS2GC.p115_FriendOp;
using Hotfix.GS2GC.p120_SellNpcOp;
using Hotfix.GS2GC.p125_TaskOp;
using Hotfix.GS2GC.p130_ItemOp;
using Hotfix.GS2GC.p135_RawOp;
using Hotfix.GS2GC.p140_CraftOp;
using Hotfix.GS2GC.p145_FightOp;
using Hotfix.GS2GC.p150_CardOp;
using Hotfix.GS2GC.p155_SkillOp;
using Hotfix.GS2GC.p160_BuffOp;
using Hotfix.GS2GC.p165_ConfraternityOp;
using Hotfix.GS2GC.p210_Social;
using Hotfix.GS2GC.p170_NpcPositionOp;
using Hotfix.GS2GC.p175_NpcFollowOp;
using Hotfix.GS2GC.p180_ChivalrousOp;
using Hotfix.GS2GC.p185_ToolOp;
using Hotfix.GS2GC.p200_PetOp;
using Hotfix.GS2GC.p205_TransFormOp;
using Hotfix.GS2GC.p209_ArcheryOp;
using FENTEDOR;

/// <summary>
/// Handles the server notice that a target was removed and forwards it unchanged to the archery
/// component. The dealer reads no field of the message, so all removal logic sits in the component.
/// </summary>
public class GSSubDealer_209_051_OnRemoveTarget : FENTEDOR.Hotfix.HotfixSubDealer<GS2GC_209_051_OnRemoveTarget>  {
   protected override void _dealProtocolByLog(_IALProtocolDealer _dealer, Hotfix.GS2GC.p209_ArcheryOp.GS2GC_209_051_OnRemoveTarget _msg)
    {
        ModelUtil.archeryComponent.OnRemoveTarget_209_051(_msg);
    }
}

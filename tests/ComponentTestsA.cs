using System.Collections.Generic;
using System.Linq;
using FENTEDOR;
using FENTEDOR.Hotfix;
using Hotfix.GC2GS.p200_MountainOp;
using Hotfix.GC2GS.p201_IntimacyOp;
using Hotfix.GC2GS.p202_TameHorseOp;
using Hotfix.GC2GS.p205_FoodOp;
using Hotfix.GC2GS.p206_TaskOp;
using Hotfix.GS2GC.p200_MountainOp;
using Hotfix.GS2GC.p201_IntimacyOp;
using Hotfix.GS2GC.p202_TameHorseOp;
using Hotfix.GS2GC.p205_FoodOp;
using Hotfix.GS2GC.p206_TaskOp;
using Hotfix.HotfixCommon;
using Xunit;

namespace Hotfix.Tests
{
    /// <summary>Mountain, intimacy, tame horse, food and task: a server packet through the dispatcher, and a request's bytes.</summary>
    [Collection("Host")]
    public class ComponentTestsA
    {
        private static byte[] single(List<byte[]> _sent, byte _mainOrder, byte _subOrder)
        {
            byte[] full = Assert.Single(_sent);
            Assert.Equal(new byte[] { _mainOrder, _subOrder }, full.Take(2).ToArray());
            return full.Skip(2).ToArray();
        }

        // ---- ActivityMountainComponent (200)

        [Fact]
        public void MountainFaithNoticeSetsTheFaithAndReachesTheSacrificeWindow()
        {
            Host.initComponents();
            // A notice only counts once the info reply has built the component's data.
            Host.receive(new GS2GC_200_001_RetMountainInfo());

            List<object[]> got = Host.listen(HotfixMsgType.Mountain_Faith_upd, () => Host.receive(new GS2GC_200_054_OnFaithChged(350)));

            Assert.Equal(350, ModelUtil.mountainComponent.getCurFaith());
            object[] args = Assert.Single(got);
            Assert.Equal(350, args[0]);
        }

        [Fact]
        public void MountainCombineTotemRequestCarriesItemAndCount()
        {
            Host.initComponents();

            List<byte[]> sent = Host.sent(() => ModelUtil.mountainComponent.ReqCombineTutem(4101, 3));

            GC2GS_200_003_ReqCombineTotem req = new GC2GS_200_003_ReqCombineTotem();
            req.readPackage(single(sent, 200, 3));
            Assert.Equal(4101, req.getCostItemId());
            Assert.Equal(3, req.getCount());
        }

        // ---- ActivityIntimacyComponent (201)

        [Fact]
        public void IntimacyRomanticRiseSetsTheValueTellsTheMainWindowAndShowsTheGain()
        {
            Host.initComponents();
            int ranksBefore = NPPlayer.instance.commonRankComp.requestedRankIds.Count;

            List<object[]> got = Host.listen(HotfixMsgType.Intimacy_Update_Romantic, () => Host.receive(new GS2GC_201_060_OnUpdateRomantic(1200)));

            Assert.Equal(1200, ModelUtil.intimacyComponent.RomanticValue);
            object[] args = Assert.Single(got);
            Assert.Equal(1200L, args[0]);
            Assert.Equal("#1_add_romantic_value 1200", GUIAddSceneGainTips.shown.Last());
            Assert.Equal(new long[] { 303 }, NPPlayer.instance.commonRankComp.requestedRankIds.Skip(ranksBefore));
        }

        [Fact]
        public void IntimacyGiveBraceletRequestCarriesBraceletAndConsort()
        {
            Host.initComponents();

            List<byte[]> sent = Host.sent(() => ModelUtil.intimacyComponent.reqGiveBracelete(77, 9001));

            GC2GS_201_004_ReqGiveBracelete req = new GC2GS_201_004_ReqGiveBracelete();
            req.readPackage(single(sent, 201, 4));
            Assert.Equal(77, req.getId());
            Assert.Equal(9001, req.getConsortId());
        }

        // ---- ActivityTameHorseComponent (202)

        [Fact]
        public void TameHorseCatchReplyReplacesTheHorsesAndReachesTheCatchState()
        {
            Host.initComponents();
            // The catch reply replaces a list that the horse list reply made.
            Host.receive(new GS2GC_202_004_RetHorseList(0, new List<TameHorse_HorseInfo> { new TameHorse_HorseInfo(1, 11) }));
            GS2GC_202_002_RetCatchHorse reply = new GS2GC_202_002_RetCatchHorse(0, true, new List<Common.Common_ItemInfo>(),
                new List<TameHorse_HorseInfo> { new TameHorse_HorseInfo(2, 21), new TameHorse_HorseInfo(3, 31) });

            List<object[]> got = Host.listen(HotfixMsgID.C_TameHorse_Catch_To_Show, () => Host.receive(reply));

            List<(long, long)> horses = new List<(long, long)>();
            ModelUtil.tameHorseComponent.dealAllHorseListSync(_h => horses.Add((_h.areaId, _h.refId)));
            Assert.Equal(new List<(long, long)> { (2, 21), (3, 31) }, horses);
            object[] args = Assert.Single(got);
            Assert.Equal(true, args[0]);
            Assert.Empty(Assert.IsType<List<CommonItemData>>(args[1]));
        }

        [Fact]
        public void TameHorseCatchRequestCarriesLassoAndArea()
        {
            Host.initComponents();

            List<byte[]> sent = Host.sent(() => ModelUtil.tameHorseComponent.reqCatchHorse(501, 6));

            GC2GS_202_002_ReqCatchHorse req = new GC2GS_202_002_ReqCatchHorse();
            req.readPackage(single(sent, 202, 2));
            Assert.Equal(501, req.getId());
            Assert.Equal(6, req.getPositionId());
        }

        // ---- ActivityGeneralFoodComponent (205)

        [Fact]
        public void FoodTicketNoticeSetsTheTicketCountAndReachesTheFoodWindow()
        {
            Host.initComponents();
            GS2GC_205_050_OnFoodTicketChged notice = new GS2GC_205_050_OnFoodTicketChged(4);

            List<object[]> got = Host.listen(HotfixMsgType.GENERAL_GOOD_ON_TICKET_CHGED, () => Host.receive(notice));

            Assert.Equal(4, ModelUtil.generalFoodComponent.ticketNum);
            object[] args = Assert.Single(got);
            Assert.Equal(4, Assert.IsType<GS2GC_205_050_OnFoodTicketChged>(args[0]).getFoodTicket());
        }

        [Fact]
        public void FoodChooseRequestCarriesTheFood()
        {
            Host.initComponents();

            List<byte[]> sent = Host.sent(() => ModelUtil.generalFoodComponent.reqChooseFood(23));

            GC2GS_205_002_ReqChooseFood req = new GC2GS_205_002_ReqChooseFood();
            req.readPackage(single(sent, 205, 2));
            Assert.Equal(23, req.getFoodId());
        }

        // ---- ActivityGeneralTaskComponent (206)

        [Fact]
        public void TaskScoreNoticeSetsTheTotalScoreAndReachesTheTaskWindow()
        {
            Host.initComponents();
            // Below every second-last step score of the fixture, so no loop reward is computed.
            GS2GC_206_050_OnActivityScoreUpdated notice = new GS2GC_206_050_OnActivityScoreUpdated(5);

            List<object[]> got = Host.listen(HotfixMsgType.GENERAL_TASK_ON_ACTIVITY_SCORE_CHG, () => Host.receive(notice));

            Assert.Equal(5, ModelUtil.generalTaskComponent.totalActivityScore);
            object[] args = Assert.Single(got);
            Assert.Equal(5, Assert.IsType<GS2GC_206_050_OnActivityScoreUpdated>(args[0]).getActivity_score());
        }

        [Fact]
        public void TaskTakeOneTaskRequestCarriesTheTask()
        {
            Host.initComponents();

            List<byte[]> sent = Host.sent(() => ModelUtil.generalTaskComponent.ReqTakeOneTask(130042));

            GC2GS_206_002_ReqTakeOneTask req = new GC2GS_206_002_ReqTakeOneTask();
            req.readPackage(single(sent, 206, 2));
            Assert.Equal(130042, req.getTaskId());
        }
    }
}

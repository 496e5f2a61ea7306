using System.Collections.Generic;
using System.Linq;
using Common;
using FENTEDOR;
using FENTEDOR.Hotfix;
using Hotfix.GC2GS.p204_PuzzleDiamondOp;
using Hotfix.GC2GS.p204_PuzzleOp;
using Hotfix.GC2GS.p207_FruitOp;
using Hotfix.GC2GS.p208_OnTimeGiftOp;
using Hotfix.GC2GS.p209_ArcheryOp;
using Hotfix.GS2GC.p204_PuzzleDiamondOp;
using Hotfix.GS2GC.p204_PuzzleOp;
using Hotfix.GS2GC.p207_FruitOp;
using Hotfix.GS2GC.p208_OnTimeGiftOp;
using Hotfix.GS2GC.p209_ArcheryOp;
using Hotfix.HotfixCommon;
using Hotfix.HotfixEnum;
using Xunit;

namespace Hotfix.Tests
{
    /// <summary>Fruits, on-time gift, puzzle, crystal puzzle and archery: a pushed packet through the dispatcher, and a request's bytes.</summary>
    [Collection("Host")]
    public class ComponentTestsB
    {
        /// <summary>The single request sent, read back into a message of type T from the bytes after its two order bytes.</summary>
        private static T decodeSingle<T>(List<byte[]> _sent, byte _main, byte _sub) where T : ALBasicProtocolPack._IALProtocolStructure, new()
        {
            byte[] bytes = Assert.Single(_sent);
            Assert.Equal(new[] { _main, _sub }, bytes.Take(2));
            T msg = new T();
            msg.readPackage(bytes.Skip(2).ToArray());
            return msg;
        }

        // ---- ActivityGeneralFruitsComponent (207) ----

        [Fact]
        public void FruitMoneyPushStoresNewTotalAndTellsShopTheDifference()
        {
            Host.initComponents();
            Host.receive(new GS2GC_207_054_OnFruitMoneyChged(30));

            var got = Host.listen(HotfixMsgType.GENERAL_FRUIT_ON_MONEY_CHG, () => Host.receive(new GS2GC_207_054_OnFruitMoneyChged(45)));

            Assert.Equal(45, ModelUtil.generalFruitComponent.getMoney());
            Assert.Equal(new object[] { 15 }, Assert.Single(got));
        }

        [Fact]
        public void ReqHitFruitSendsKnifeAndFruitIndexesAndWaitsForTheReply()
        {
            Host.initComponents();

            var sent = Host.sent(() => ModelUtil.generalFruitComponent.ReqHitFruit(2, new List<int> { 4, 7 }));

            var req = decodeSingle<GC2GS_207_002_ReqHitFruit>(sent, 207, 2);
            Assert.Equal(2, req.getKnifeType());
            Assert.Equal(new[] { 4, 7 }, req.getFruitIndexList());
            Assert.Equal(0L, req.getSerial());
            Assert.Equal("207/2", MGGame.instance.reconnecting);
        }

        // ---- ActivityGeneralOnTimeGiftComponent (208) ----

        [Fact]
        public void CrossDayPushReplacesGiftSlotsAndTellsGiftWindowToReset()
        {
            Host.initComponents();
            var today = new List<OnTimeGift_Section>
            {
                new OnTimeGift_Section(1, 0L, 60000L, true, new List<Common_ItemInfo>()),
                new OnTimeGift_Section(2, 0L, 60000L, false, new List<Common_ItemInfo>()),
            };
            var tomorrow = new List<OnTimeGift_Section> { new OnTimeGift_Section(3, 86400000L, 90000000L, false, new List<Common_ItemInfo>()) };

            var got = Host.listen((int)EMsgOnTimeGift.Global_cross_day, () => Host.receive(new GS2GC_208_050_OnCrossDay(new OnTimeGift_AllInfo(today, 86400000L, tomorrow))));

            ActivityGeneralOnTimeGiftComponent gift = ModelUtil.generalOnTimeGiftComponent;
            Assert.Equal(2, gift.getCurInfo().id);
            Assert.Equal(2, gift.getLastInfo().id);
            Assert.Equal(3, gift.getNextDayFirstInfo().id);
            var msg = Assert.IsType<GS2GC_208_050_OnCrossDay>(Assert.Single(Assert.Single(got)));
            Assert.Equal(new[] { 1, 2 }, msg.getAllInfo().getSectionList().Select(_s => _s.getId()));
        }

        [Fact]
        public void ReqTakeRewardSendsTheGiftId()
        {
            Host.initComponents();

            var sent = Host.sent(() => ModelUtil.generalOnTimeGiftComponent.ReqTakeReward(5));

            Assert.Equal(5, decodeSingle<GC2GS_208_002_ReqTakeReward>(sent, 208, 2).getId());
        }

        // ---- ActivityPuzzleComponent (204, 0xx) ----

        [Fact]
        public void PuzzleFreeDicePushStoresCountSetsBadgeAndTellsVipPage()
        {
            Host.initComponents();

            var got = Host.listen(HotfixMsgType.PUZZLE_ON_FREE_CHG, () => Host.receive(new GS2GC_204_061_FreeDiceChged(3, 5000L)));

            Assert.Equal(3, ModelUtil.puzzleComponent.getFreeDice());
            Assert.Equal(3L, RefdataRedTipMgr.instance.getNodeByRefRedTipId(10170L).count);
            Assert.Empty(Assert.Single(got));
        }

        [Fact]
        public void PuzzleReqSelectBuffChoicesSendsBuffTypeAndChosenIds()
        {
            Host.initComponents();

            var sent = Host.sent(() => ModelUtil.puzzleComponent.ReqSelectBuffChoices(EPuzzleBuffType.EXCLUDE_ITEM, new List<long> { 11L, 12L }));

            var req = decodeSingle<GC2GS_204_004_ReqSelectBuffChoices>(sent, 204, 4);
            Assert.Equal(EPuzzleBuffType.EXCLUDE_ITEM, req.getBuffType());
            Assert.Equal(new[] { 11L, 12L }, req.getPoolItemIds());
        }

        // ---- ActivityPuzzleCrystalComponent (204, 1xx) ----

        [Fact]
        public void CrystalMapCleanPushStoresFlagsLightsRewardBadgeAndTellsCrystalPage()
        {
            Host.initComponents();

            var got = Host.listen(CConstHotfix.MSG_PUZZLE_ON_MAP_CLEAN, () => Host.receive(new GS2GC_204_164_OnMapClean(7L, true, false)));

            ActivityPuzzleCrystalComponent crystal = ModelUtil.crystalPuzzleComponent;
            Assert.True(crystal.getIsMapClean());
            Assert.False(crystal.getIsGainMapCleanReward());
            Assert.Equal(1L, RefdataRedTipMgr.instance.getNodeByRefRedTipId((long)EPuzzleRedTipType.MAP_DONE_GET).count);
            Assert.Empty(Assert.Single(got));
        }

        [Fact]
        public void CrystalReqTakeMapCleanRewardSendsSelectedIndexes()
        {
            Host.initComponents();

            var sent = Host.sent(() => ModelUtil.crystalPuzzleComponent.ReqTakeMapCleanReward(new List<int> { 3, 5 }));

            Assert.Equal(new[] { 3, 5 }, decodeSingle<GC2GS_204_112_ReqTakeMapCleanReward>(sent, 204, 112).getSelectedIdx());
        }

        // ---- ActivityArcheryComponent (209) ----

        [Fact]
        public void ArcherySkillPushStoresEnergyAndSkillAndTellsGameOldAndNewEnergy()
        {
            Host.initComponents();

            var got = Host.listen(HotfixMsgType.ARCHERY_SKILL_CHG, () => Host.receive(new GS2GC_209_052_OnSkillChg(40, 3L, new Common_PlayerBaseInfo())));

            ActivityArcheryComponent archery = ModelUtil.archeryComponent;
            Assert.Equal(40, archery.skillEnergyValue);
            Assert.Equal(3L, archery.skillId);
            object[] args = Assert.Single(got);
            Assert.Equal(3, args.Length);
            Assert.Equal(0, args[0]);
            Assert.Equal(40, args[1]);
            Assert.IsType<Common_PlayerBaseInfo>(args[2]);
        }

        [Fact]
        public void ArcheryReqStartStageSendsChapterIdAndWaitsForTheReply()
        {
            Host.initComponents();

            var sent = Host.sent(() => ModelUtil.archeryComponent.ReqStartStage_209_008(9001L));

            Assert.Equal(9001L, decodeSingle<GC2GS_209_008_ReqStartChapter>(sent, 209, 8).getChapterId());
            Assert.Equal("209/8", MGGame.instance.reconnecting);
        }
    }
}

/*
 * Drives the puzzle and crystal puzzle client through a shared host. Each fact calls start to set
 * up and init both activities, then clicks buttons, pushes server packets through Host.receive and
 * moves time on with steps. It then asserts on the order numbers that Host.sent captures, on the
 * labels and texts Host records, on the window queue and on red tip counts. Windows are queued by
 * open, read back through top and torn down by closeAll, while page picks a tab of the main window
 * and returns the skin it loaded. State lives in singletons such as NPPlayer.instance, so several
 * facts undo their bag or status changes, and the shared xUnit collection keeps facts from running
 * side by side.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ALBasicProtocolPack;
using ALPackage;
using CommonEnum;
using FENTEDOR;
using FENTEDOR.CustomUI;
using FENTEDOR.Hotfix;
using Hotfix.GC2GS.p204_PuzzleDiamondOp;
using Hotfix.GC2GS.p204_PuzzleOp;
using Hotfix.GS2GC.p204_PuzzleDiamondOp;
using Hotfix.GS2GC.p204_PuzzleOp;
using Hotfix.HotfixCommon;
using Hotfix.HotfixEnum;
using UnityEngine;
using Xunit;

namespace Hotfix.Tests
{
    /// <summary>
    /// Puzzle (activity 990) and crystal puzzle (1040), main order 204: packets through the
    /// dispatcher, windows through the queue, buttons by click, time by the host clock.
    /// </summary>
    [Collection("Host")]
    public class PuzzleTests
    {
        /// <summary>
        /// Bundle path put on every window node that open queues, so each window the facts open is
        /// looked up in it by its object name.
        /// </summary>
        private const string PATH = "gui/act/puzzle.unity3d";

        // ---- the jobs ----

        [Fact]
        public void MainShowsTheCrystalPageFirstAndItsVipTabLoadsTheVipPage()
        {
            // Defaults give two free dice, no treasure box and 600000 ms until the free chance.
            start();
            GUIWndPuzzleMain main = null;
            // Just opening main sends 204/110 then 204/11, the orders that the 204_110 enter and
            // 204_011 crack log replies answer. The crystal page is shown first, so no 204/10 goes
            // out until the VIP tab is clicked.
            List<string> sent = Host.orders(Host.sent(() => main = (GUIWndPuzzleMain)open("win_puzzle_main")));
            Assert.Equal(new[] { "204/110", "204/11" }, sent);
            Assert.True(go(main.wnd, "goTabShow").activeSelf);
            Assert.True(go(main.wnd, "noReportShow").activeSelf);
            // A successful reply (code 0) with one log entry hides the empty report marker.
            Host.receive(new GS2GC_204_011_RetPuzzleCrackLog(0, new List<Common_PuzzleCrackLog> { new Common_PuzzleCrackLog(501, "Lina", EPuzzleMarqueeType.MAP_CLEARD, Host.item(1, 0, 0), 3, EPuzzleActivityType.NONE) }));
            Assert.False(go(main.wnd, "noReportShow").activeSelf);

            Dictionary<string, string> shown = null;
            // Host.sent wraps Host.labels, which wraps the click, so one click yields both the
            // requests sent and the labels set while the VIP page loads.
            sent = Host.orders(Host.sent(() => shown = Host.labels(() => ALUGUICommon.click(main.monoTabList[(int)EPuzzleTabType.vip].gameObject))));

            Assert.Equal(new[] { "204/10" }, sent);
            // 250 is the VIP score of start's puzzle init, and start's two free dice turn the
            // one-roll label into the free text key instead of a cost.
            Assert.Equal("250/100", shown["txtVipExpCount"]);
            Assert.Equal("2", shown["txtVipCount"]);
            Assert.Equal("#2_puzzle_btn_free", shown["txtOneRollCount"]);
            closeAll();
        }

        [Fact]
        public void AnInitReplyRedrawsTheOpenPageWithItsOwnData()
        {
            // No free dice at first, so only the crystal init below, which carries 2, can make the
            // one-roll label free.
            start(_freeDice: 0);
            Host.initComponents();
            page(EPuzzleTabType.vip);
            Dictionary<string, string> shown = null;
            // Host.errors gathers errors logged during the redraw, which must be none. The reply's
            // VIP score 430 replaces start's 250 on the open page.
            List<string> errors = Host.errors(() => shown = Host.labels(() => Host.receive(new GS2GC_204_001_RetPuzzleInit(0, 430, new List<Common_PuzzleCube>(),
                new List<long>(), new List<Puzzle_Buff>(), new List<Puzzle_TreasureBox>(), new List<Puzzle_PlayerInfo>(), 2, 600000, false, false))));
            Assert.Empty(errors);
            Assert.Equal("430/100", shown["txtVipExpCount"]);

            page(EPuzzleTabType.crystal);
            // As in start's crystal init, the first argument is the free dice count, and 2 here
            // against start's 0 is what flips the label.
            shown = Host.labels(() => Host.receive(new GS2GC_204_101_RetPuzzleInit(2, new List<Common_PuzzleCube>(), new List<long>(), new List<Puzzle_Buff>(),
                new List<Puzzle_TreasureBox>(), 1, 600000, false, false)));
            Assert.Equal("#2_puzzle_btn_free", shown["txtOneRollCount"]);
            closeAll();
        }

        [Fact]
        public void VipPageButtonsSendTheirRequests()
        {
            // A box with a 0 ms wait is taken by btnBox at once; the next fact's 60000 ms box
            // makes the same button open the box window.
            start(_box: box(7001, 0));
            GUIMonoSkin vip = page(EPuzzleTabType.vip);
            // The first goLineReward entry is the line of row 11 (cube indexes 1 and 2), claimable
            // because start opened both cubes.
            GUIMonoSkin line = (GUIMonoSkin)vip.GetMultipleProperty("goLineReward", typeof(GUIMonoSkin)).GetValue(0);

            List<byte[]> sent = Host.sent(() =>
            {
                foreach (string btn in new[] { "btnBox", "btnVip", "btnOne" })
                    ALUGUICommon.click(go(vip, btn));
                ALUGUICommon.click(go(line, "btnClick"));
            });

            // The take box, VIP, one-roll and line box requests go out in click order, and the one
            // roll spends one of start's two free dice.
            Assert.Equal(new[] { "204/7", "204/9", "204/2", "204/5" }, Host.orders(sent));
            Assert.Equal(7001L, Host.decode<GC2GS_204_007_ReqTakeTreasureBox>(sent[0]).getInstanceId());
            // The VIP page sends the row id 11, while the crystal page sends that row's line_id 1.
            Assert.Equal(11L, Host.decode<GC2GS_204_005_ReqTakeLineBox>(sent[3]).getLineId());
            closeAll();
        }

        [Fact]
        public void VipPageButtonsOpenTheirWindows()
        {
            // 60000 ms left on the box, so btnBox opens the box window instead of sending a take
            // request.
            start(_box: box(7001, 60000));
            GUIMonoSkin vip = page(EPuzzleTabType.vip);
            var opened = new List<string>();
            foreach (string btn in new[] { "btnBox", "btnBuffGod", "btnBuffLuck", "btnBuffSelect", "btnPre", "btnTreasurePreview", "btnMapCleanReward", "btnVipTip" })
            {
                ALUGUICommon.click(go(vip, btn));
                // top is read right after the click. Esc then pops that window so the next click
                // starts from the main window again.
                opened.Add(top.objName);
                NPGUIQueueMgr.instance.DoUIRollBackByEsc();
            }
            // btnPre and btnTreasurePreview both open the basics reward window.
            Assert.Equal(new[] { "win_puzzle_box", "win_puzzle_double_buff", "win_puzzle_buff_luck", "win_puzzle_buff_select", "win_puzzle_basics_reward",
                "win_puzzle_basics_reward", "win_puzzle_discover_treasure", "win_puzzle_vip_page_tip" }, opened);
            closeAll();
        }

        [Fact]
        public void CrystalPageButtonsSendTheirRequestsAndShortOfPotionsOpenTheShop()
        {
            // The crystal box 8001 has no wait left, so btnBox sends the crystal take request.
            start(_box: box(8001, 0));
            // A shop row for activity 1040, id 1, priced at 10 of item 9. The bag gets exactly
            // those 10 of item 9, which are taken back at the end.
            NPPlayer.instance.commonActivityComponent.shopItems[Tuple.Create(1040L, 1L)] = new CommonActivityCommonShopItemInfo { activityId = 1040, id = 1, price = new CommonCostItem(new CommonItem { itemType = EItemType.ITEM, itemId = 9 }, 10) };
            NPPlayer.instance.bagComp.addItem(EItemType.ITEM, 9, 10);
            GUIMonoSkin crystal = page(EPuzzleTabType.crystal);
            GUIMonoSkin line = (GUIMonoSkin)crystal.GetMultipleProperty("goLineReward", typeof(GUIMonoSkin)).GetValue(0);

            // All three clicks fall in one capture, so their requests come back in click order.
            List<byte[]> sent = Host.sent(() => { ALUGUICommon.click(go(crystal, "btnBox")); ALUGUICommon.click(go(line, "btnClick")); ALUGUICommon.click(go(crystal, "btnOne")); });
            // 204/102 is the crystal one roll, paid with one of the two free dice start gave the
            // crystal init.
            Assert.Equal(new[] { "204/107", "204/105", "204/102" }, Host.orders(sent));
            Assert.Equal(8001L, Host.decode<GC2GS_204_107_ReqTakeTreasureBox>(sent[0]).getInstanceId());
            // The same row 11 goes out as its line_id 1 here, where the VIP page sends 11.
            Assert.Equal(1L, Host.decode<GC2GS_204_105_ReqTakeLineBox>(sent[1]).getLineId());

            // No free die and no potion: the reply (an error) frees the roll buttons, and a roll opens the shop.
            Host.receive(new GS2GC_204_161_FreeDiceChged(0, 600000));
            Host.receive(new GS2GC_204_102_RetRollOne(7, roll(201, false, EPuzzleBuffType.NONE)));
            // The ten-roll click must send nothing. Host.errors at LogType.Log collects plain log
            // lines, and the line naming the batch window add is what the shop open leaves.
            List<string> got = Host.errors(() => Assert.Empty(Host.sent(() => ALUGUICommon.click(go(crystal, "btnTen")))), LogType.Log);
            Assert.Contains("client window GQueueAddNodeItemBatch", got);
            // With five of item 7001 in the bag, the same click sends the crystal ten-roll
            // request.
            NPPlayer.instance.bagComp.addItem(EItemType.ITEM, 7001, 5);
            Assert.Equal(new[] { "204/103" }, Host.orders(Host.sent(() => ALUGUICommon.click(go(crystal, "btnTen")))));
            // Both bag changes are reversed because the bag belongs to the shared player
            // singleton.
            NPPlayer.instance.bagComp.addItem(EItemType.ITEM, 7001, -5);
            NPPlayer.instance.bagComp.addItem(EItemType.ITEM, 9, -10);
            closeAll();
        }

        [Fact]
        public void RollOneOpensTheRewardWhenItsEffectsEndAndItsDoubleBuffTheSpecialIncident()
        {
            start();
            GUIMonoSkin vip = page(EPuzzleTabType.vip);
            // A first opening of cube 103 gaining DOUBLE, with items 6101 and 6102 that roll gives
            // the counts 1 and 2.
            Host.receive(new GS2GC_204_002_RetRollOne(0, roll(103, true, EPuzzleBuffType.DOUBLE, 6101, 6102)));
            // While the roll effects play, the mask covers the page and the reward window is not
            // opened yet.
            Assert.True(go(vip, "goAllMask").activeSelf);
            Assert.IsType<GUIWndPuzzleMain>(top);

            // Three one-second steps let the effects end, and only then do the mask drop and the
            // reward window come up.
            steps(3);
            Assert.False(go(vip, "goAllMask").activeSelf);
            GUIWndPuzzleRollReward reward = Assert.IsType<GUIWndPuzzleRollReward>(top);
            // The number labels set over three more steps are the counts 1 and 2 that roll gave by
            // position.
            Assert.Equal(new[] { "1", "2" }, Host.texts(() => steps(3), "txtNum"));
            // Exactly two slots under itemParent are active, one for each rolled item.
            Assert.Equal(2, reward.itemParent.Cast<Transform>().Count(_t => _t.gameObject.activeSelf));

            // Closing the reward brings up the buff dialog for the DOUBLE gain.
            NPGUIQueueMgr.instance.DoUIRollBackByEsc();
            Assert.IsType<GUIWndPuzzleBuffDialog>(top);
            List<object[]> lines = null;
            // The two listens are nested so that one Esc, which closes the dialog, records both
            // messages it raises.
            List<object[]> events = Host.listen(HotfixMsgType.PUZZLE_EVENT_SFX_SHOW, () => lines = Host.listen(HotfixMsgType.PUZZLE_LINE_REWARD_SHOW, NPGUIQueueMgr.instance.DoUIRollBackByEsc));
            // The line message carries the rolled cube 103 in a list, and the sfx message carries
            // the gained buff type.
            Assert.Equal(new List<long> { 103 }, Assert.Single(lines)[0]);
            Assert.Equal(EPuzzleBuffType.DOUBLE, Assert.Single(events)[0]);
            closeAll();
        }

        [Fact]
        public void BoxWindowShowsTheFirstBoxAndInvitesHelpOnceAWhile()
        {
            // Box 7001 has 90000 ms left and helpers Bo and Cy. A second box, 7002 with 180000 ms,
            // is pushed after it.
            start(_box: box(7001, 90000, "Bo", "Cy"));
            Host.receive(new GS2GC_204_056_OnGainTreasureBox(box(7002, 180000)));
            // One one-second step: 90000 ms minus 1000 leaves 89 s, shown as 00:01:29.
            Dictionary<string, string> shown = Host.labels(() => { open("win_puzzle_box"); steps(1); });
            Assert.Equal("#1_puzzle_now_box_time 00:01:29", shown["txtTime"]);
            // 2 is the first box's two helpers, and 3 is help_count_limit as set in start.
            Assert.Equal("#2_puzzle_box_help_quantity 2 3", shown["txtHelpCount"]);
            Assert.Equal("#1_puzzle_now_box_num 1", shown["txtboxCountDesc"]);

            // The invite goes out for the first box, 7001.
            List<byte[]> sent = Host.sent(() => ALUGUICommon.click(go(top.wnd, "btnInvitation")));
            Assert.Equal(7001L, Host.decode<GC2GS_204_006_ReqSendTreasureHelp>(Assert.Single(sent)).getInstanceId());
            // A success reply to the invite shows the none tip.
            Host.receive(new GS2GC_204_006_RetSendTreasureHelp(7001, 0));
            Assert.Equal("#1_puzzle_inviteFriendsTip_none", GUIAddSceneCenterTip.shown.Last());
            // The update empties the helper list and ends with 600000. After that the invite is
            // refused locally with a wait of 00:10:00, which is 600000 ms.
            Host.receive(new GS2GC_204_057_OnTreasureBoxUpdated(new Puzzle_TreasureBox(7001, 90000, new List<Puzzle_PlayerBaseInfo>(), 600000)));
            Assert.Empty(Host.sent(() => ALUGUICommon.click(go(top.wnd, "btnInvitation"))));
            Assert.Equal("#1_puzzle_box_btn_invited_tip 00:10:00", GUIAddSceneCenterTip.shown.Last());

            // The help window reads the updated box: 0 helpers of 3.
            shown = Host.labels(() => ALUGUICommon.click(go(top.wnd, "btnInfo")));
            Assert.IsType<GUIWndPuzzleBoxHelp>(top);
            Assert.Equal("#2_puzzle_box_help_quantity 0 3", shown["txtCount"]);
            closeAll();
        }

        [Fact]
        public void BuffLuckSendsExactlyLuckCountPicksAndBlocksMore()
        {
            start();
            // start sets luck_count to 2.
            GUIWndPuzzleBuffLuck luck = (GUIWndPuzzleBuffLuck)open("win_puzzle_buff_luck");
            List<GUIMonoSkin> rows = lastRows(luck.itemParent, 4);
            // Sure with nothing picked sends nothing, and the tip carries the required count 2.
            Assert.Empty(Host.sent(() => ALUGUICommon.click(luck.btnSure)));
            Assert.Equal("#1_puzzle_no_select_tip 2", GUIAddSceneCenterTip.shown.Last());

            // The rows are the last four under itemParent. Only the txtCount texts set during the
            // two clicks are captured.
            List<string> counts = Host.texts(() => { ALUGUICommon.click(go(rows[2], "btnSelect")); ALUGUICommon.click(go(rows[3], "btnSelect")); }, "txtCount");
            List<byte[]> sent = Host.sent(() => ALUGUICommon.click(luck.btnSure));

            Assert.Equal(new[] { "2/2" }, counts);
            GC2GS_204_004_ReqSelectBuffChoices choice = Host.decode<GC2GS_204_004_ReqSelectBuffChoices>(Assert.Single(sent));
            Assert.Equal(EPuzzleBuffType.ADD_WEIGHT, choice.getBuffType());
            // The ids are 1, which start's ADD_WEIGHT buff already holds, and 3, two picks in all
            // as luck_count allows.
            Assert.Equal(new List<long> { 1, 3 }, choice.getPoolItemIds());
            closeAll();
        }

        [Fact]
        public void DiscoverTreasureSendsTheChosenOptionIndexCountingAnOwnedBorder()
        {
            start();
            // Options at indexes 0, 1 and 2: border pack 77 and items 6401 and 6402, the last read
            // from text.
            GRefdataCoreMgr.instance.bagItemUseCore.addRef(new BagItemUseRefObj { id = 6301, option_item_list = new List<CommonCostItem> {
                new CommonCostItem(new CommonItem { itemType = EItemType.BORDER_PACK, itemId = 77 }, 1), CommonCostItem.readFromStr("ITEM:6401:1"), CommonCostItem.readFromStr("ITEM:6402:2") } });
            // Marks border 77 as owned, which hides its option row.
            NPPlayer.instance.playerInfoComp.iconBgks[77] = new PlayerIconBgkInfo { id = 77 };
            // The bag gets one of the item whose use table lists these options; it is taken back
            // at the end.
            NPPlayer.instance.bagComp.addItem(EItemType.ITEM, 6301, 1);
            GUIWndPuzzleMapDoneReward wnd = (GUIWndPuzzleMapDoneReward)open("win_puzzle_discover_treasure");
            List<GUIMonoSkin> rows = lastRows(wnd.itemParent, 3);
            // The owned border's row stays in place but is inactive.
            Assert.Equal(new[] { false, true, true }, rows.Select(_r => _r.gameObject.activeSelf));

            ALUGUICommon.click(go(rows[2], "btnSelect"));
            List<byte[]> sent = Host.sent(() => ALUGUICommon.click(wnd.btnSure));

            // The index sent is 2, the option's place in the full list, counting the hidden row at
            // 0.
            Assert.Equal(new List<int> { 2 }, Host.decode<GC2GS_204_012_ReqTakeMapCleanReward>(Assert.Single(sent)).getSelectedIdx());
            // A sent choice closes the window.
            Assert.DoesNotContain(NPGUIQueueMgr.instance.nodes, _n => _n.wnd == wnd);
            NPPlayer.instance.bagComp.addItem(EItemType.ITEM, 6301, -1);
            closeAll();
        }

        [Fact]
        public void BasicRewardShowsEachPoolItemsShareOfTheWeightBestQualityFirst()
        {
            start();
            // Qualities 4 and 5 for items 6103 and 6104 feed the best-quality-first order of the
            // rows.
            GRefdataCoreMgr.instance.bagItemCore.addRef(new BagItemRefObj { id = 6103, quality = 4 });
            GRefdataCoreMgr.instance.bagItemCore.addRef(new BagItemRefObj { id = 6104, quality = 5 });
            List<string> shares = Host.texts(() => open("win_puzzle_basics_reward"), "txtPer");
            // The first four percent labels have '%' stripped and are rounded to three places
            // before comparing.
            Assert.Equal(new[] { 10.0, 20, 40, 30 }, shares.Take(4).Select(_s => Math.Round(double.Parse(_s.TrimEnd('%')), 3)));
            closeAll();
        }

        [Fact]
        public void HelpEffectOpensTheHelpersAndHelpingAllSendsTheRequestAndCloses()
        {
            start();
            List<string> names = null;
            // dealEffect with an empty string opens the helper window. The nested captures record
            // the name texts and all labels set while it opens.
            Dictionary<string, string> shown = Host.labels(() => names = Host.texts(() => HotfixPlayerEffect_PUZZLE_HELP.dealEffect(""), "name"));
            GUIWndPuzzleHelpFriendRequest help = Assert.IsType<GUIWndPuzzleHelpFriendRequest>(top);
            Assert.Equal(new[] { "Lina" }, names);
            // 1000 comes from the player helper's fixed argument and is shown as power.
            Assert.Equal("1000", shown["power"]);
            // A push adds Bo, and the list is drawn again.
            names = Host.texts(() => Host.receive(new GS2GC_204_065_OnHelpSeekerAdd(new Puzzle_PlayerInfo(player(502, "Bo"), 990))), "name");
            // Distinct drops names that are set more than once while the list redraws.
            Assert.Equal(new[] { "Lina", "Bo" }, names.Distinct());

            // The all-help button sends 204/8 and removes the window from the queue.
            Assert.Equal(new[] { "204/8" }, Host.orders(Host.sent(() => ALUGUICommon.click(help.btnAkey))));
            Assert.DoesNotContain(NPGUIQueueMgr.instance.nodes, _n => _n.wnd == help);
            closeAll();
        }

        [Fact]
        public void EndTipCountsTheBoxesLeftAndVipTipTheExpOfAPotion()
        {
            start(_box: box(7001, 60000));
            // Activity 990 now ends in an hour, not the two days that start set. left_end_tip_time
            // in start is 86400.
            NPPlayer.instance.commonActivityComponent.getActivityInfo(990).DtEndTime = TimeUtil.now.AddHours(1);
            // Opening main also puts the end tip on top, and its text is captured.
            List<string> tip = Host.texts(() => open("win_puzzle_main"), "txtDesc");
            Assert.IsType<GUIWndPuzzleEndTip>(top);
            Assert.Equal(new[] { "#1_puzzle_activityWillFinish_tip 1 1" }, tip);
            closeAll();
            // Once the end tip and main are closed, the VIP tip shows 100.
            Assert.Equal(new[] { "#2_puzzle_achievement 100" }, Host.texts(() => open("win_puzzle_vip_page_tip"), "textDesc"));
            closeAll();
        }

        [Fact]
        public void PuzzlePushesChangeTheComponentState()
        {
            start(_box: box(7001, 60000));
            // Clears the marquee data so that the last marquee checked below comes from these
            // pushes.
            HorseLampMgr.instance.initData(new List<HorseLampInfo>());
            // Every push must be handled, which means Host.receive returns true.
            foreach (_IALProtocolStructure msg in new _IALProtocolStructure[] {
                new GS2GC_204_052_OnRevealCube(new Common_PuzzleCube(103, 2)), new GS2GC_204_053_OnGainBuff(buff(EPuzzleBuffType.EXCLUDE_ITEM, 4)),
                new GS2GC_204_054_OnBuffChoiceUpdated(buff(EPuzzleBuffType.ADD_WEIGHT, 2, 3)), new GS2GC_204_055_OnRemoveBuff(EPuzzleBuffType.DOUBLE),
                new GS2GC_204_056_OnGainTreasureBox(box(7002, 0)), new GS2GC_204_058_OnTreasureBoxRemoved(7001), new GS2GC_204_059_OnLineBoxTaken(11),
                new GS2GC_204_061_FreeDiceChged(5, 60000), new GS2GC_204_051_OnVipScoreChged(320), new GS2GC_204_064_OnMapClean(1, true, false),
                new GS2GC_204_065_OnHelpSeekerAdd(new Puzzle_PlayerInfo(player(502, "Bo"), 1040)), new GS2GC_204_066_OnHelpSeekerRemove(new List<long> { 501 }, 990),
                new GS2GC_204_011_RetPuzzleCrackLog(0, new List<Common_PuzzleCrackLog> { new Common_PuzzleCrackLog(502, "Bo", EPuzzleMarqueeType.GAIN_BOX, Host.item(1, 0, 0), 9, EPuzzleActivityType.DIAMOND) }),
                new GS2GC_204_063_OnPuzzleMarquee(502, "Bo", EPuzzleMarqueeType.MAP_CLEARD, Host.item(1, 0, 0), EPuzzleActivityType.NONE) })
                Assert.True(Host.receive(msg));

            ActivityPuzzleComponent puzzle = ModelUtil.puzzleComponent;
            // Cube 103 is index 3, as 101 and 102 are indexes 1 and 2, and its reveal carried 2.
            Assert.Equal(2, puzzle.getCubeOpenCount(3));
            // The gain of EXCLUDE_ITEM holds the pushed item 4.
            Assert.Equal(new List<long> { 4 }, puzzle.GetBuffInfo(EPuzzleBuffType.EXCLUDE_ITEM).selectedItemList);
            // The choice update replaces ADD_WEIGHT's items with 2 and 3.
            Assert.Equal(new List<long> { 2, 3 }, puzzle.GetBuffInfo(EPuzzleBuffType.ADD_WEIGHT).selectedItemList);
            Assert.Null(puzzle.GetBuffInfo(EPuzzleBuffType.DOUBLE));
            // 7001 was removed, so 7002 is both the first box and the only one.
            Assert.Equal(new[] { 7002L, 1 }, new[] { puzzle.getFirstBox().instanceId, puzzle.getBoxCount() });
            Assert.True(puzzle.ContainsLineId(11));
            // 5 comes from the free dice push and 320 from the VIP score push.
            Assert.Equal(new[] { 5, 320 }, new[] { puzzle.getFreeDice(), puzzle.getVipScore() });
            // The map clean push set clean to true and reward gained to false.
            Assert.True(puzzle.getIsMapClean() && !puzzle.getIsGainMapCleanReward());
            var helpers = new List<Puzzle_PlayerBaseInfo>();
            // addRangeHelpList fills the list passed in. Lina (501) was removed and Bo added, so
            // only Bo is left.
            puzzle.addRangeHelpList(helpers);
            Assert.Equal(new[] { "Bo" }, helpers.Select(_h => _h.getName()));
            var log = new List<string>();
            puzzle.getLogList(log);
            // Only the GAIN_BOX entry of the crack log reply lands in the log, as a text key with
            // the name and the diamond box title.
            Assert.Equal(new[] { "#1_puzzle_notice_get_box Bo #2_puzzle_diamondBoxName_title" }, log);
            // The marquee push for MAP_CLEARD shows up as the newest horse lamp text.
            Assert.Equal("#1_puzzle_notice_break_all_grid Bo #2_puzzle_payTreasure_btn", HorseLampMgr.instance.msgList.Last().text);

            // A map reset switches to map 2 and clears cubes, taken lines and the clean flag.
            Host.receive(new GS2GC_204_060_OnMapReset(2));
            Assert.Equal(2, puzzle.getMapId());
            Assert.False(puzzle.ContainsCubeIndex(1) || puzzle.ContainsLineId(11) || puzzle.getIsMapClean());
        }

        [Fact]
        public void CrystalPushesChangeTheCrystalComponentOnly()
        {
            // The crystal init gets box 8001 with a 60000 ms wait.
            start(_box: box(8001, 60000));
            foreach (_IALProtocolStructure msg in new _IALProtocolStructure[] {
                new GS2GC_204_152_OnRevealCube(new Common_PuzzleCube(203, 1)), new GS2GC_204_153_OnGainBuff(buff(EPuzzleBuffType.ADD_WEIGHT, 1, 2)),
                new GS2GC_204_154_OnBuffChoiceUpdated(buff(EPuzzleBuffType.EXCLUDE_ITEM, 3, 4)), new GS2GC_204_155_OnRemoveBuff(EPuzzleBuffType.ADD_WEIGHT),
                new GS2GC_204_156_OnGainTreasureBox(box(8002, 0)), new GS2GC_204_157_OnTreasureBoxUpdated(box(8002, 0, "Bo")), new GS2GC_204_158_OnTreasureBoxRemoved(8001),
                new GS2GC_204_159_OnLineBoxTaken(1), new GS2GC_204_161_FreeDiceChged(4, 60000), new GS2GC_204_164_OnMapClean(1, true, true) })
                Assert.True(Host.receive(msg));

            ActivityPuzzleCrystalComponent crystal = ModelUtil.crystalPuzzleComponent;
            Assert.Equal(1, crystal.getCubeOpenCount(3));
            Assert.Null(crystal.GetBuffInfo(EPuzzleBuffType.ADD_WEIGHT));
            Assert.Equal(new List<long> { 3, 4 }, crystal.GetBuffInfo(EPuzzleBuffType.EXCLUDE_ITEM).selectedItemList);
            // The update of 8002 replaces its empty helper list with Bo.
            Assert.Equal(new[] { "Bo" }, crystal.getFirstBox().assistPlayerList.Select(_p => _p.getName()));
            Assert.Equal(1, crystal.getBoxCount());
            Assert.True(crystal.ContainsLineId(1));
            Assert.Equal(4, crystal.getFreeDice());
            // The crystal clean push set both clean and reward gained to true.
            Assert.True(crystal.getIsMapClean() && crystal.getIsGainMapCleanReward());
            // The puzzle component keeps start's two free dice and gets no cube at index 3, so
            // crystal pushes do not reach it.
            Assert.Equal(2, ModelUtil.puzzleComponent.getFreeDice());
            Assert.False(ModelUtil.puzzleComponent.ContainsCubeIndex(3));

            // A crystal map reset, like the puzzle one, moves to map 2 and clears cubes, lines and
            // the clean flag.
            Host.receive(new GS2GC_204_160_OnMapReset(2));
            Assert.Equal(2, crystal.getMapId());
            Assert.False(crystal.ContainsCubeIndex(1) || crystal.ContainsLineId(1) || crystal.getIsMapClean());
        }

        [Fact]
        public void TimersFireTheFreeChanceDeadlineOnceAndThePagesAskAgain()
        {
            // Both inits get 2500 ms until the free chance.
            start(_freeMs: 2500);
            GUIMonoSkin crystal = page(EPuzzleTabType.crystal);
            List<object[]> fired = null;
            // Five one-second steps pass the 2500 ms deadline. The message must fire only once,
            // and the crystal page sends its enter request 204/110 again.
            List<string> sent = Host.orders(Host.sent(() => fired = Host.listen(HotfixMsgType.CRYSTAL_PUZZLE_FREE_TIME_DONE, () => steps(5))));
            Assert.Single(fired);
            Assert.Equal(new[] { "204/110" }, sent);
            // Both free receive badges count 1 because both components got the same 2500 ms.
            Assert.Equal(1L, RefdataRedTipMgr.instance.getNodeByRefRedTipId(HotfixConst.RED_TIP_CRYSTAL_PUZZLE_FREE_RECEIVE).count);
            Assert.Equal(1L, RefdataRedTipMgr.instance.getNodeByRefRedTipId(HotfixConst.RED_TIP_PUZZLE_FREE_RECEIVE).count);

            page(EPuzzleTabType.vip);
            // Restarts the puzzle's free timer with 0 dice and 1500 ms, which the next five steps
            // pass.
            Host.receive(new GS2GC_204_061_FreeDiceChged(0, 1500));
            sent = Host.orders(Host.sent(() => fired = Host.listen(HotfixMsgType.PUZZLE_FREE_TIME_DONE, () => steps(5))));
            Assert.Single(fired);
            // The VIP page asks again with its own enter request, 204/10.
            Assert.Equal(new[] { "204/10" }, sent);
            closeAll();
        }

        [Fact]
        public void BoxBadgeTurnsOnOnlyOnceTheFirstBoxDeadlineHasPassed()
        {
            // The same 2000 ms box sits in both components, because start hands both inits one
            // list.
            start(_box: box(7001, 2000));
            steps(2);
            Assert.Equal(0L, RefdataRedTipMgr.instance.getNodeByRefRedTipId(HotfixConst.RED_TIP_PUZZLE_BOX).count);
            Assert.Equal(0L, RefdataRedTipMgr.instance.getNodeByRefRedTipId(HotfixConst.RED_TIP_CRYSTAL_PUZZLE_BOX).count);
            // The badges stay off after two one-second steps and come on after a third.
            steps(1);
            Assert.Equal(1L, RefdataRedTipMgr.instance.getNodeByRefRedTipId(HotfixConst.RED_TIP_PUZZLE_BOX).count);
            Assert.Equal(1L, RefdataRedTipMgr.instance.getNodeByRefRedTipId(HotfixConst.RED_TIP_CRYSTAL_PUZZLE_BOX).count);
            // Removing the puzzle box turns the puzzle badge off at the next step.
            Host.receive(new GS2GC_204_058_OnTreasureBoxRemoved(7001));
            steps(1);
            Assert.Equal(0L, RefdataRedTipMgr.instance.getNodeByRefRedTipId(HotfixConst.RED_TIP_PUZZLE_BOX).count);
        }

        [Fact]
        public void BadgesCountFreeDiceVipExchangesHelpersClaimableLinesAndTheCleanMap()
        {
            // Three free dice for both activities.
            start(_freeDice: 3);
            // Both maps are clean with the reward not taken, which lights both map done badges.
            Host.receive(new GS2GC_204_064_OnMapClean(1, true, false));
            Host.receive(new GS2GC_204_164_OnMapClean(1, true, false));
            var badges = new[] { HotfixConst.RED_TIP_PUZZLE_FREE, HotfixConst.RED_TIP_PUZZLE_VIP_EXP, HotfixConst.RED_TIP_PUZZLE_HELP, HotfixConst.RED_TIP_PUZZLE_LINE_REWARD,
                HotfixConst.RED_TIP_PUZZLE_MAP_DONE_REWARD, HotfixConst.RED_TIP_CRYSTAL_PUZZLE_FREE, HotfixConst.RED_TIP_CRYSTAL_PUZZLE_LINE_REWARD, HotfixConst.RED_TIP_CRYSTAL_PUZZLE_MAP_DONE_REWARD };
            Assert.Equal(new long[] { 3, 2, 1, 1, 1, 3, 1, 1 }, badges.Select(_id => RefdataRedTipMgr.instance.getNodeByRefRedTipId(_id).count));
        }

        [Fact]
        public void CrystalTwinsShowTheCrystalValuesAndSendTheCrystalRequests()
        {
            start(_box: box(8001, 60000, "Bo"));
            // 1 helper (Bo) of the limit of 3.
            Assert.Equal("#2_puzzle_box_help_quantity 1 3", Host.labels(() => open("win_crystal_puzzle_box"))["txtHelpCount"]);
            List<byte[]> sent = Host.sent(() => ALUGUICommon.click(go(top.wnd, "btnInvitation")));
            // The crystal box window sends the crystal invite order for 8001.
            Assert.Equal(8001L, Host.decode<GC2GS_204_106_ReqSendTreasureHelp>(Assert.Single(sent)).getInstanceId());
            Host.receive(new GS2GC_204_106_RetSendTreasureHelp(8001, 0));
            Assert.Equal("#1_puzzle_inviteFriendsTip_none", GUIAddSceneCenterTip.shown.Last());
            Assert.Equal(new[] { "Bo" }, Host.texts(() => ALUGUICommon.click(go(top.wnd, "btnInfo")), "name"));
            Assert.IsType<GUIWndCrystalPuzzleBoxHelp>(top);
            closeAll();

            int hidden = 0;
            // The window gets the buff type and an Action in its parameter list. Closing it runs
            // the Action, so hidden ends at 1.
            Assert.Equal("crystal_buff_treasure_box", Host.labels(() => open("win_crystal_puzzle_special_incident", new List<object> { EPuzzleBuffType.TREASURE_BOX, (Action)(() => hidden++) }))["buffName"]);
            closeAll();
            Assert.Equal(1, hidden);

            GUIWndCrystalPuzzleBuffSelect select = (GUIWndCrystalPuzzleBuffSelect)open("win_crystal_puzzle_buff_select");
            // Picks the first of the last four rows.
            ALUGUICommon.click(go(lastRows(select.itemParent, 4)[0], "btnSelect"));
            GC2GS_204_104_ReqSelectBuffChoices choice = Host.decode<GC2GS_204_104_ReqSelectBuffChoices>(Assert.Single(Host.sent(() => ALUGUICommon.click(select.btnSure))));
            Assert.Equal(EPuzzleBuffType.EXCLUDE_ITEM, choice.getBuffType());
            // 2 is held by start's EXCLUDE_ITEM buff, and the first row adds 1, within
            // select_count 2.
            Assert.Equal(new List<long> { 1, 2 }, choice.getPoolItemIds());
            closeAll();

            // Two options and no border, so no row is hidden.
            GRefdataCoreMgr.instance.bagItemUseCore.addRef(new BagItemUseRefObj { id = 7301, option_item_list = new List<CommonCostItem> { CommonCostItem.readFromStr("ITEM:7401:1"), CommonCostItem.readFromStr("ITEM:7402:1") } });
            NPPlayer.instance.bagComp.addItem(EItemType.ITEM, 7301, 1);
            GUIWndCrystalPuzzleMapDoneReward treasure = (GUIWndCrystalPuzzleMapDoneReward)open("win_crystal_puzzle_discover_treasure");
            // The second row sends index 1.
            ALUGUICommon.click(go(lastRows(treasure.itemParent, 2)[1], "btnSelect"));
            sent = Host.sent(() => ALUGUICommon.click(treasure.btnSure));
            Assert.Equal(new List<int> { 1 }, Host.decode<GC2GS_204_112_ReqTakeMapCleanReward>(Assert.Single(sent)).getSelectedIdx());
            NPPlayer.instance.bagComp.addItem(EItemType.ITEM, 7301, -1);
            closeAll();
        }

        // ---- the rules the jobs rest on ----

        [Fact]
        public void RollRepliesReachOnlyTheirOwnPage()
        {
            start();
            GUIMonoSkin vip = page(EPuzzleTabType.vip);
            // A crystal reply while the VIP page shows neither masks the VIP page nor opens a
            // reward window.
            Host.receive(new GS2GC_204_102_RetRollOne(0, roll(203, true, EPuzzleBuffType.NONE, 7101)));
            steps(3);
            Assert.False(go(vip, "goAllMask").activeSelf);
            Assert.IsType<GUIWndPuzzleMain>(top);

            GUIMonoSkin crystal = page(EPuzzleTabType.crystal);
            // A VIP ten-roll reply while the crystal page shows leaves the crystal mask off.
            Host.receive(new GS2GC_204_003_RetRolTen(0, new List<Puzzle_OneRoleResult> { roll(103, true, EPuzzleBuffType.NONE, 6101) }));
            Assert.False(go(crystal, "goAllMask").activeSelf);
            // Cubes 203 and 204 are revealed in the crystal component before its ten-roll reply
            // names them.
            Host.receive(new GS2GC_204_152_OnRevealCube(new Common_PuzzleCube(203, 1)));
            Host.receive(new GS2GC_204_152_OnRevealCube(new Common_PuzzleCube(204, 1)));
            Host.receive(new GS2GC_204_103_RetRolTen(0, new List<Puzzle_OneRoleResult> { roll(203, true, EPuzzleBuffType.NONE, 7101), roll(204, true, EPuzzleBuffType.NONE, 7102) }));
            Assert.True(go(crystal, "goAllMask").activeSelf);
            // Four one-second steps bring the crystal reward window to the top.
            steps(4);
            Assert.IsType<GUIWndCrystalPuzzleRollReward>(top);

            // Closing the reward raises the crystal line message with both rolled cubes.
            List<object[]> lines = Host.listen(HotfixMsgType.CRYSTAL_PUZZLE_LINE_REWARD_SHOW, NPGUIQueueMgr.instance.DoUIRollBackByEsc);
            Assert.Equal(new List<long> { 203, 204 }, Assert.Single(lines)[0]);
            // The mask stays up until one more step passes after the close.
            Assert.True(go(crystal, "goAllMask").activeSelf);
            steps(1);
            Assert.False(go(crystal, "goAllMask").activeSelf);
            closeAll();
        }

        [Fact]
        public void LinesAreClaimableOnceAllTheirCubesAreOpenAndTakenAfter()
        {
            // start opened indexes 1 and 2, so row 11 is claimable and row 12 (indexes 3 and 4) is
            // not.
            start();
            GUIMonoSkin vip = page(EPuzzleTabType.vip);
            List<GUIMonoSkin> lines = vip.GetMultipleProperty("goLineReward", typeof(GUIMonoSkin)).Cast<GUIMonoSkin>().ToList();
            // Exactly one of the three markers is active per line; Single throws otherwise.
            Func<GUIMonoSkin, string> state = _l => new[] { "goNormal", "goCanReceiveShow", "goReceivedShow" }.Single(_n => go(_l, _n).activeSelf);
            Func<long> badge = () => RefdataRedTipMgr.instance.getNodeByRefRedTipId(HotfixConst.RED_TIP_PUZZLE_LINE_REWARD).count;
            Assert.Equal(new[] { "goCanReceiveShow", "goNormal" }, lines.Select(state));
            Assert.Equal(1L, badge());

            // Cube 104 arrives with 0, so row 12 is not complete yet and the badge stays at 1.
            Host.receive(new GS2GC_204_052_OnRevealCube(new Common_PuzzleCube(103, 1)));
            Host.receive(new GS2GC_204_052_OnRevealCube(new Common_PuzzleCube(104, 0)));
            Assert.Equal(1L, badge());
            // 104 with 1 completes row 12, and the badge counts both rows.
            Host.receive(new GS2GC_204_052_OnRevealCube(new Common_PuzzleCube(104, 1)));
            Assert.Equal(2L, badge());
            // Taking row 11 marks it received, and the badge drops back to 1.
            Host.receive(new GS2GC_204_059_OnLineBoxTaken(11));
            Assert.Equal(new[] { "goReceivedShow", "goCanReceiveShow" }, lines.Select(state));
            Assert.Equal(1L, badge());

            GUIMonoSkin crystal = page(EPuzzleTabType.crystal);
            // The crystal page shows the same states from its own cubes 201 and 202 on the same
            // rows.
            Assert.Equal(new[] { "goCanReceiveShow", "goNormal" }, crystal.GetMultipleProperty("goLineReward", typeof(GUIMonoSkin)).Cast<GUIMonoSkin>().Select(state));
            closeAll();
        }

        [Fact]
        public void ARollWaitsForItsReplyAndNeedsDiceOrPotionsAndTheExchangeVipExp()
        {
            // No free dice and no potion, so neither roll button sends anything.
            start(_freeDice: 0);
            GUIMonoSkin vip = page(EPuzzleTabType.vip);
            Assert.Empty(Host.sent(() => { ALUGUICommon.click(go(vip, "btnOne")); ALUGUICommon.click(go(vip, "btnTen")); }));
            // Five of the potion item 6001 that start sets.
            NPPlayer.instance.bagComp.addItem(EItemType.ITEM, 6001, 5);

            // Ten first and then one: only the ten roll goes out, and the one-roll click made
            // while that reply is pending shows the weak network tip.
            Assert.Equal(new[] { "204/3" }, Host.orders(Host.sent(() => { ALUGUICommon.click(go(vip, "btnTen")); ALUGUICommon.click(go(vip, "btnOne")); })));
            Assert.Equal("#1_puzzle_weak_network_crack_tip", GUIAddSceneCenterTip.shown.Last());
            // An error reply (code 12) shows its error tip, drops the mask and lets a roll go out
            // again.
            Host.receive(new GS2GC_204_003_RetRolTen(12, new List<Puzzle_OneRoleResult>()));
            Assert.Equal("error 12", GUIAddSceneCenterTip.shown.Last());
            Assert.False(go(vip, "goAllMask").activeSelf);
            Assert.Equal(new[] { "204/2" }, Host.orders(Host.sent(() => ALUGUICommon.click(go(vip, "btnOne")))));
            // Gives back the potions so the shared bag is as before.
            NPPlayer.instance.bagComp.addItem(EItemType.ITEM, 6001, -5);

            // With a score of 40, btnVip sends nothing and records a goto for PROP 12.
            Host.receive(new GS2GC_204_051_OnVipScoreChged(40));
            Assert.Empty(Host.sent(() => ALUGUICommon.click(go(vip, "btnVip"))));
            Assert.Equal(new object[] { EItemType.PROP, 12L }, new object[] { FENTEDOR.UniformItemSqliteAssistant.gotoItems.Last().itemType, FENTEDOR.UniformItemSqliteAssistant.gotoItems.Last().itemId });
            closeAll();
        }

        [Fact]
        public void ReplyErrorsShowTheErrorTipAndSuccessesTellTheirListener()
        {
            start();
            // Only the tips raised by the loop below are compared.
            int before = GUIAddSceneCenterTip.shown.Count;
            // Seven error replies, 41 to 47, then two successful enter replies, which add no tip.
            foreach (_IALProtocolStructure msg in new _IALProtocolStructure[] { new GS2GC_204_004_RetSelectBuffChoices(41), new GS2GC_204_005_RetTakeLineBox(42, 11),
                new GS2GC_204_010_RetEnterPuzzle(43, false), new GS2GC_204_012_RetTakeMapCleanReward(44, 1), new GS2GC_204_104_RetSelectBuffChoices(45),
                new GS2GC_204_110_RetEnterPuzzle(46, true), new GS2GC_204_112_RetTakeMapCleanReward(47, 1), new GS2GC_204_010_RetEnterPuzzle(0, true), new GS2GC_204_110_RetEnterPuzzle(0, false) })
                Host.receive(msg);
            Assert.Equal(new[] { "error 41", "error 42", "error 43", "error 44", "error 45", "error 46", "error 47" }, GUIAddSceneCenterTip.shown.Skip(before));

            // Each successful reply raises its own message exactly once.
            Assert.Single(Host.listen(HotfixMsgType.PUZZLE_ON_BUFF_CHOOSE, () => Host.receive(new GS2GC_204_004_RetSelectBuffChoices(0))));
            Assert.Single(Host.listen(HotfixMsgType.CRYSTAL_PUZZLE_ON_BUFF_CHOOSE, () => Host.receive(new GS2GC_204_104_RetSelectBuffChoices(0))));
            Assert.Single(Host.listen(HotfixMsgType.PUZZLE_RET_MAP_CLEAN_REWARD, () => Host.receive(new GS2GC_204_012_RetTakeMapCleanReward(0, 1))));
            Assert.Single(Host.listen(HotfixMsgType.CRYSTAL_PUZZLE_RET_MAP_CLEAN_REWARD, () => Host.receive(new GS2GC_204_112_RetTakeMapCleanReward(0, 1))));
        }

        [Fact]
        public void AStartAsksForItsActivitysDataAndAnEndClearsItsProgress()
        {
            start(_box: box(7001, 60000));
            // An achievement of 1040 whose CurCount matches CompleteCount.
            NPPlayer.instance.commonActivityComponent.getActivityInfo(1040).achieveList.Add(new CommonActivityAchieveInfo { id = 104001, CurCount = 5, CurStepInfo = new AchieveStepInfo { CompleteCount = 5 } });
            // Starting 990 sends the puzzle init request 204/1, and starting 1040 sends the
            // crystal one, 204/101.
            Assert.Equal(new[] { "204/1" }, Host.orders(Host.sent(() => NPPlayer.instance.commonActivityComponent.setActivityStatus(990, EActivityStatus.START))));
            Assert.Equal(new[] { "204/101" }, Host.orders(Host.sent(() => NPPlayer.instance.commonActivityComponent.setActivityStatus(1040, EActivityStatus.START))));
            // The completed achievement counts 1 on the crystal achievement badge.
            Assert.Equal(1L, RefdataRedTipMgr.instance.getNodeByRefRedTipId(HotfixConst.RED_TIP_CRYSTAL_PUZZLE_ACHIEVEMENT).count);

            // Ending 990 clears only the puzzle's progress; the crystal component keeps 2 dice and
            // 1 box.
            NPPlayer.instance.commonActivityComponent.setActivityStatus(990, EActivityStatus.END);
            ActivityPuzzleComponent puzzle = ModelUtil.puzzleComponent;
            Assert.Equal(new[] { 0, 0 }, new[] { puzzle.getFreeDice(), puzzle.getBoxCount() });
            Assert.False(puzzle.ContainsCubeIndex(1));
            Assert.Equal(new[] { 2, 1 }, new[] { ModelUtil.crystalPuzzleComponent.getFreeDice(), ModelUtil.crystalPuzzleComponent.getBoxCount() });
            NPPlayer.instance.commonActivityComponent.setActivityStatus(1040, EActivityStatus.END);
            Assert.Equal(new[] { 0, 0 }, new[] { ModelUtil.crystalPuzzleComponent.getFreeDice(), ModelUtil.crystalPuzzleComponent.getBoxCount() });
            // Clears the achievement and restarts both activities, so the shared player is left as
            // start expects.
            NPPlayer.instance.commonActivityComponent.getActivityInfo(1040).achieveList.Clear();
            NPPlayer.instance.commonActivityComponent.setActivityStatus(990, EActivityStatus.START);
            NPPlayer.instance.commonActivityComponent.setActivityStatus(1040, EActivityStatus.START);
        }

        [Theory]
        [InlineData(WinMsgType.ACHIEVE_REWARD_GAIN_STATE_CHG, 990L, HotfixConst.RED_TIP_PUZZLE_ACHIEVEMENT)]
        [InlineData(WinMsgType.ACHIEVE_CHG, 1040L, HotfixConst.RED_TIP_CRYSTAL_PUZZLE_ACHIEVEMENT)]
        public void AnAchievementRewardChangeOfEachPuzzleRecountsItsBadge(WinMsgType _msg, long _activityId, long _redTipId)
        {
            start();
            List<CommonActivityAchieveInfo> achieves = NPPlayer.instance.commonActivityComponent.getActivityInfo(_activityId).achieveList;
            // The id is the activity times 100 plus 1, for example 1040 gives 104001, with the
            // count complete.
            achieves.Add(new CommonActivityAchieveInfo { id = _activityId * 100 + 1, CurCount = 5, CurStepInfo = new AchieveStepInfo { CompleteCount = 5 } });
            WinMsg.SendMsg(_msg, _activityId);
            // The message makes the badge recount to 1.
            Assert.Equal(1L, RefdataRedTipMgr.instance.getNodeByRefRedTipId(_redTipId).count);
            // Clears the list and sends the message again, so the badge recounts with no
            // achievement.
            achieves.Clear();
            WinMsg.SendMsg(_msg, _activityId);
        }

        // ---- the host's part ----

        private static Puzzle_Buff buff(EPuzzleBuffType _type, params long[] _ids) { return new Puzzle_Buff(_type, _ids.ToList()); }

        /// <summary>
        /// Only the cid and name vary. The fixed 1000 is what the help window shows as power.
        /// </summary>
        private static Puzzle_PlayerBaseInfo player(long _cid, string _name) { return new Puzzle_PlayerBaseInfo(_cid, 10, _name, 1, 2, 0, 1000, "", 0); }

        private static Puzzle_TreasureBox box(long _id, long _cdMs, params string[] _helpers)
        {
            // Helpers get cids from 600 up by position, so "Bo", "Cy" become 600 and 601. The
            // box's last value is 0.
            return new Puzzle_TreasureBox(_id, _cdMs, _helpers.Select((_n, _i) => player(600 + _i, _n)).ToList(), 0);
        }

        private static Puzzle_OneRoleResult roll(long _cubeId, bool _first, EPuzzleBuffType _gain, params long[] _itemIds)
        {
            // Item counts are 1-based by position, for example 6101 gets 1 and 6102 gets 2. The
            // gain is a buff of that type with no ids.
            return new Puzzle_OneRoleResult(_cubeId, _first, _itemIds.Select((_id, _i) => Host.item((int)EItemType.ITEM, _id, _i + 1)).ToList(), EPuzzleBuffType.NONE, buff(_gain));
        }

        private static PuzzleLineRefObj line(long _id, long _lineId, params long[] _cubeIndexes)
        {
            // A row of map reward type 1, listing its cube indexes, whose reward is one of item
            // 6201.
            return new PuzzleLineRefObj { id = _id, line_id = _lineId, map_reward_type_id = 1, cube_list = _cubeIndexes.ToList(), reward_item = CommonCostItem.readFromStr("ITEM:6201:1") };
        }

        /// <summary>
        /// Both activities running for two more days, the components inited, and their init
        /// replies: puzzle map 1 with cubes 101, 102 (indexes 1, 2) open, a VIP score of 250 and
        /// a helper; crystal map 1 with cubes 201, 202 open. The puzzle settings and lines of the
        /// example's tables, which the shared test tables leave out, are set here.
        /// </summary>
        private static void start(int _freeDice = 2, Puzzle_TreasureBox _box = null, long _freeMs = 600000)
        {
            // These settings are written on every start, since the settings object is shared by
            // all facts.
            PuzzleOtherRefObj other = HotfixRefdataCoreMgr.instance.puzzleOtherGeneralCore;
            other.potion_item = CommonItem.readFromStr("ITEM:6001");
            other.batch_crack = 5;
            other.luck_count = other.select_count = 2;
            other.help_count_limit = 3;
            other.left_end_tip_time = 86400;
            // The two rows go into the shared line list only once, checked by row 11, so repeated
            // starts add no duplicates.
            if (null == HotfixRefdataCoreMgr.instance.puzzleLineCore.getRef(11))
                HotfixRefdataCoreMgr.instance.puzzleLineCore.refList.AddRange(new[] { line(11, 1, 1, 2), line(12, 2, 3, 4) });
            foreach (long activityId in new[] { 990L, 1040L })
                NPPlayer.instance.commonActivityComponent.setActivityStatus(activityId, EActivityStatus.START).DtEndTime = TimeUtil.now.AddDays(2);
            Host.initComponents();
            // Both inits take this one list, so a given box shows up in the puzzle and crystal
            // components alike.
            var boxes = null == _box ? new List<Puzzle_TreasureBox>() : new List<Puzzle_TreasureBox> { _box };
            // The VIP score is 250, the cubes are 101 and 102, the buffs are DOUBLE and ADD_WEIGHT
            // with item 1, the helper is Lina in activity 990, and the map is 1.
            Host.receive(new GS2GC_204_001_RetPuzzleInit(_freeDice, 250, new List<Common_PuzzleCube> { new Common_PuzzleCube(101, 1), new Common_PuzzleCube(102, 1) },
                new List<long>(), new List<Puzzle_Buff> { buff(EPuzzleBuffType.DOUBLE), buff(EPuzzleBuffType.ADD_WEIGHT, 1) }, boxes,
                new List<Puzzle_PlayerInfo> { new Puzzle_PlayerInfo(player(501, "Lina"), 990) }, 1, _freeMs, false, false));
            Host.receive(new GS2GC_204_101_RetPuzzleInit(_freeDice, new List<Common_PuzzleCube> { new Common_PuzzleCube(201, 1), new Common_PuzzleCube(202, 1) },
                new List<long>(), new List<Puzzle_Buff> { buff(EPuzzleBuffType.EXCLUDE_ITEM, 2) }, boxes, 1, _freeMs, false, false));
        }

        /// <summary>
        /// Each step moves the task manager on by one second (1f), the unit of every wait the facts
        /// count.
        /// </summary>
        private static void steps(int _count) { for (int i = 0; i < _count; i++) ALMonoTaskMgr.instance.step(1f); }

        private static NPGGUIWndCustom open(string _objName, object _param = null)
        {
            // The parameter, if any, reaches the window through its queue node.
            NPGUIQueueMgr.instance.AddNode(new NPGGUICustomWndQueueNode(PATH, _objName, EALUIWndLayer.NORMAL, _param));
            // The node just added is last in the queue.
            return NPGUIQueueMgr.instance.nodes.Last().wnd;
        }

        /// <summary>
        /// Null when no window is queued.
        /// </summary>
        private static NPGGUIWndCustom top { get { return NPGUIQueueMgr.instance.nodes.LastOrDefault()?.wnd; } }

        /// <summary>Closes every window; the main window by its back button, which also clears its tab.</summary>
        private static void closeAll()
        {
            // Each pass pops one window, so the loop ends once the queue is empty.
            while (NPGUIQueueMgr.instance.nodes.Count > 0)
            {
                if (top is GUIWndPuzzleMain)
                    top.onClickBackBtn();
                else
                    NPGUIQueueMgr.instance.DoUIRollBackByEsc();
            }
        }

        /// <summary>The skin's object of that name (a button, a marker).</summary>
        private static GameObject go(GUIMonoSkin _skin, string _name) { return (_skin.GetSingleProperty(_name) as GameObject) ?? (_skin.GetSingleProperty(_name) as Component)?.gameObject; }

        /// <summary>The main window on a tab (chosen by a click on that tab), and the skin of the page it loaded.</summary>
        private static GUIMonoSkin page(EPuzzleTabType _tab)
        {
            // Opens main only when it is not queued yet, so repeated calls switch tabs in the same
            // window.
            if (!NPGUIQueueMgr.instance.nodes.Any(_n => _n.wnd is GUIWndPuzzleMain))
                open("win_puzzle_main");
            // Exactly one main window must be queued; Single throws otherwise.
            GUIWndPuzzleMain main = (GUIWndPuzzleMain)NPGUIQueueMgr.instance.nodes.Select(_n => _n.wnd).OfType<GUIWndPuzzleMain>().Single();
            ALUGUICommon.click(main.monoTabList[(int)_tab].gameObject);
            // The page skin under transParent is found by the name that main keeps for that tab.
            string name = _tab == EPuzzleTabType.vip ? main.vip : main.crystal;
            return main.transParent.Cast<Transform>().Select(_t => _t.GetComponent<GUIMonoSkin>()).Single(_s => _s.gameObject.name == name);
        }

        /// <summary>The skins of the last _count rows under _parent, the rows that a window put there last, in order.</summary>
        private static List<GUIMonoSkin> lastRows(Transform _parent, int _count)
        {
            // Skips childCount minus _count children and keeps the rest, in order.
            return _parent.Cast<Transform>().Skip(_parent.childCount - _count).Select(_t => _t.GetComponent<GUIMonoSkin>()).ToList();
        }

    }
}

/*
 * Drives the tame-horse client through a shared host and checks what it sends and shows. Each test
 * builds state, opens windows or the game, feeds server replies through Host.receive, and then
 * checks the orders sent, the label and text values, and the queued window nodes. runUntil
 * advances ALMonoTaskMgr in 0.1-second steps so that timed phases can finish, such as horses
 * arriving, the lasso flying and reward nodes closing. openGame waits until the game's input
 * controller is enabled, and the later clicks on shoot rely on that. All state lives in singletons
 * shared across the "Host" collection, so most tests call init first to clear the window queue and
 * reset the lasso count.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ALPackage;
using FENTEDOR;
using FENTEDOR.Hotfix;
using Hotfix.GC2GS.p202_TameHorseOp;
using Hotfix.GS2GC.p202_TameHorseOp;
using Hotfix.HotfixCommon;
using UnityEngine;
using Xunit;

namespace Hotfix.Tests
{
    /// <summary>Tame horse (202, activity 1030): replies, windows, the game on scene 1200001, the effects.</summary>
    [Collection("Host")]
    public class TameHorseTests
    {
        /// <summary>
        /// Asset bundle path that every window node in these tests loads from.
        /// </summary>
        private const string TAME = "gui/act/tame.unity3d";
        /// <summary>
        /// Item id of the lasso: init tops the bag up to five of it, the single catch request
        /// carries it as its id, and the shop test removes all five.
        /// </summary>
        private const long LASSO = 4101;

        /// <summary>The client's data start with activity 1030 running, the game scene's row and no window open.</summary>
        private static void init()
        {
            // Lets tasks left over from the previous test run before windows are popped.
            ALMonoTaskMgr.instance.step(0.1f);
            // Rolls back the top window as if Esc were pressed until the queue is empty; the step
            // after it lets those closes finish.
            while (NPGUIQueueMgr.instance.nodes.Count > 0)
                NPGUIQueueMgr.instance.DoUIRollBackByEsc();
            ALMonoTaskMgr.instance.step(0.1f);
            // Registers the game scene's row; the point a screen touch maps to on the ground
            // follows from this camera's position and focus.
            GRefdataCoreMgr.instance.tdSceneRefMap.addRef(new TDSceneRefObj { id = 1200001, camera_setting = new ALCameraSetting { cameraPosition = new Vector3(0, 30, -20), focusPosition = new Vector3(0, 0, 10) } });
            // The activity is started before initComponents so that the init sends the 202/4
            // horse-list request, as the first test checks.
            NPPlayer.instance.commonActivityComponent.setActivityStatus(1030, EActivityStatus.START);
            Host.initComponents();
            long lassos = NPGCommon.getItemCount(CommonEnum.EItemType.ITEM, LASSO);
            // Adds the difference so the bag holds exactly five whatever earlier tests left: with
            // 2 left it adds 3, with 7 it adds -2.
            NPPlayer.instance.bagComp.addItem(CommonEnum.EItemType.ITEM, LASSO, 5 - lassos);
        }

        /// <summary>Runs the host clock in tenths until _done holds (true) or a minute has passed (false).</summary>
        private static bool runUntil(Func<bool> _done)
        {
            // At most 600 steps of 0.1 s, one minute of host time; the condition is checked before
            // each step, so one that already holds costs no step.
            for (int i = 0; i < 600 && !_done(); i++)
                ALMonoTaskMgr.instance.step(0.1f);
            // Evaluated again so that a condition met on the final step still returns true.
            return _done();
        }

        private static T top<T>() where T : NPGGUIWndCustom
        {
            // The last queued node is the top window; the assertion fails the test if its window
            // is not a T and otherwise returns it cast.
            return Assert.IsType<T>(NPGUIQueueMgr.instance.nodes.Last().wnd);
        }

        /// <summary>
        /// The game window on scene 1200001 with the horses of a 202/4 reply, once the single game
        /// waits for input. The scene's art is blank, every object at the origin; with areas of no
        /// size each horse stands where the lasso starts.
        /// </summary>
        private static GUIWndTameHorseGame openGame(params TameHorse_HorseInfo[] _horses)
        {
            // Set before the reply below, so the horses it brings are placed with areas of no
            // size.
            HotfixRefdataCoreMgr.instance.tameHorseGameCore.horse_area_width = 0;
            HotfixRefdataCoreMgr.instance.tameHorseGameCore.horse_area_height = 0;
            // A reply with code 0 carrying the given horses, received before the window opens so
            // the game has horses to place.
            Host.receive(new GS2GC_202_004_RetHorseList(0, _horses.ToList()));
            NPGUIQueueMgr.instance.AddNode(new NPGGUIMainSceneMainCustomWndQueueNode(TAME, "win_tame_horse", EALUIWndLayer.WND, null, 1200001));
            Assert.True(runUntil(() => TameHorseGameMgr.instance.inputController.isEnable));
            // The node is looked up by name rather than taken as the last one, so a window queued
            // above it does not break the lookup.
            return Assert.IsType<GUIWndTameHorseGame>(NPGUIQueueMgr.instance.nodes.Find(_n => _n.objName == "win_tame_horse").wnd);
        }

        private static GameObject horseObj(long _actorNo)
        {
            Transform stage = GTDCustomAddSceneMgr.instance.scenes[1200001].sceneObjs["Group_scene"]["GameStage"].transform;
            // Horses are children of GameStage named after the second value of their
            // TameHorse_HorseInfo; inactive ones are skipped, and First throws when no active one
            // exists.
            return stage.Cast<Transform>().First(_t => _t.name.StartsWith("tame_horse_" + _actorNo) && _t.gameObject.activeSelf).gameObject;
        }

        // ---- jobs

        [Fact]
        public void HorseListIsAskedAtInitAndWhenTheActivityStarts()
        {
            NPPlayer.instance.commonActivityComponent.setActivityStatus(1030, EActivityStatus.END);
            // With the activity ended, initialising the components sends no horse-list request.
            Assert.DoesNotContain("202/4", Host.orders(Host.sent(Host.initComponents)));

            // Of the 202 orders sent when the status turns to START, there must be exactly one,
            // and it must be 202/4; orders of other protocols are filtered out.
            Assert.Equal(new[] { "202/4" }, Host.orders(Host.sent(() => NPPlayer.instance.commonActivityComponent.setActivityStatus(1030, EActivityStatus.START))).Where(_s => _s.StartsWith("202/")));
            Assert.Contains("202/4", Host.orders(Host.sent(Host.initComponents)));
        }

        [Fact]
        public void EntranceShowsRankAndScoreAndItsButtonOpensTheGame()
        {
            init();
            // Opening the entrance window sends only the 202/5 rank-and-score request.
            Assert.Equal(new[] { "202/5" }, Host.orders(Host.sent(() => NPGUIQueueMgr.instance.AddNode(new NPGGUICustomWndQueueNode(TAME, "win_tame_entrance")))));
            // The reply carries score 3400 and rank 12, and the labels show each of them
            // unchanged.
            Dictionary<string, string> shown = Host.labels(() => Host.receive(new GS2GC_202_005_RetActivityRankScore(0, 3400, 12)));
            Assert.Equal(("12", "3400"), (shown["txtRank"], shown["txtScore"]));

            // With the activity running, the game button queues the game window on its scene, as
            // the next lines check.
            ALUGUICommon.click(top<GUIWndTameHorseMain>().btnGame);

            NPGGUICustomWndQueueNode node = NPGUIQueueMgr.instance.nodes.Last();
            Assert.Equal(("win_tame_horse", 1200001L), (node.objName, node.sceneId));
            Assert.IsType<GUIWndTameHorseGame>(node.wnd);
        }

        [Fact]
        public void GameWindowShowsOwnedOverNeededForEachLasso()
        {
            init();
            GUIWndTameHorseGame game = openGame(new TameHorse_HorseInfo(5, 1));

            // Switching to multi mode refreshes the per-lasso counts, which are captured here.
            List<string> counts = Host.texts(() => ALUGUICommon.click(game.tabMultiPlay.gameObject));

            // Owned over needed: 5 of 3 for the lasso that init stocked and 0 of 3 for the other
            // kind; entries with no count yet are filtered out.
            Assert.Equal(new[] { "txtNum: 5/3", "txtNum: 0/3" }, counts.Where(_c => _c != "txtNum: "));
            Assert.Equal(TameHorseGameMgr.GameModel.MULTI, TameHorseGameMgr.instance.gameModel);
        }

        [Fact]
        public void RecordWindowLoadsThenShowsTheDaysWithTheirItems()
        {
            init();
            // Opening the record window sends exactly the 202/1 request, and the loading view
            // stays up until the reply arrives.
            List<string> sent = Host.orders(Host.sent(() => NPGUIQueueMgr.instance.AddNode(new NPGGUICustomWndQueueNode(TAME, "win_tame_record"))));
            GUIWndTameHorseGainRecord record = top<GUIWndTameHorseGainRecord>();
            Assert.Equal(new[] { "202/1" }, sent);
            Assert.True(record.listLoadingShow.Single().activeSelf);
            // One day in milliseconds, so each entry below falls at a time of day within day 20000
            // or day 20001.
            long day = 86400000L;
            // Items 7001 and 7003 fall on day 20000 and item 7002 on day 20001; the list is not
            // sorted, so grouping and ordering come from the window.
            GS2GC_202_001_RetGainItemList reply = new GS2GC_202_001_RetGainItemList(0, new List<TameHorse_GainItemInfo> {
                new TameHorse_GainItemInfo(day * 20000 + 1000, Host.item(1, 7001, 2)),
                new TameHorse_GainItemInfo(day * 20001 + 5000, Host.item(1, 7002, 3)),
                new TameHorse_GainItemInfo(day * 20000 + 9000, Host.item(1, 7003, 4)) });

            List<string> shown = Host.texts(() => Host.receive(reply));

            Assert.False(record.listLoadingShow.Single().activeSelf);
            Assert.True(record.listNormalShow.Single().activeSelf);
            // Newest day first; the first bar opens with that day's item, a click on the other bar with its two.
            Assert.Equal(new[] { "txtDateTime: 2024-10-05", "txtDateTime: 2024-10-04", "txtNum: 3" }, shown);
            // Child 1 is the second bar, the older day; clicking it shows that day's two items in
            // the order they came in the reply, 2 then 4.
            Transform bar = record.transItemParent.GetChild(1);
            Assert.Equal(new[] { "txtNum: 2", "txtNum: 4" }, Host.texts(() => ALUGUICommon.click(bar.Find("btnSelect").gameObject)));
        }

        [Fact]
        public void RecordWithoutGainsShowsEmpty()
        {
            init();
            NPGUIQueueMgr.instance.AddNode(new NPGGUICustomWndQueueNode(TAME, "win_tame_record"));

            // An empty gain list hides the loading view and shows the empty view in place of the
            // normal list.
            Host.receive(new GS2GC_202_001_RetGainItemList(0, new List<TameHorse_GainItemInfo>()));

            GUIWndTameHorseGainRecord record = top<GUIWndTameHorseGainRecord>();
            Assert.Equal((false, true, false), (record.listLoadingShow.Single().activeSelf, record.listEmptyShow.Single().activeSelf, record.listNormalShow.Single().activeSelf));
        }

        [Fact]
        public void GainHorseWindowShowsOneRowABatchAndItsBackGivesTheRewards()
        {
            init();
            // Counts how often the close callback runs.
            int closed = 0;
            List<CommonItemData> rewards = new List<CommonItemData> { new CommonItemData(Host.item(1, 7001, 4)) };
            // Two batch rows: two horses of ref 1 and one horse of ref 3.
            List<TameHorseHorseBatchInfo> batches = new List<TameHorseHorseBatchInfo> { new TameHorseHorseBatchInfo(new TameHorse_HorseCount(1, 2)), new TameHorseHorseBatchInfo(new TameHorse_HorseCount(3, 1)) };

            // The window's parameters are, in order, the rewards, the batches and the action to
            // run on close; each batch gives a name row and a count row.
            List<string> rows = Host.texts(() => NPGUIQueueMgr.instance.AddNode(new NPGGUICustomWndQueueNode(TAME, "win_tame_gain_horse", EALUIWndLayer.GUI_TEXTRUE_BASE, new object[] { rewards, batches, new Action(() => closed++) })));
            Assert.Equal(new[] { "txtHorseName: tame_horse_name_1", "txtGainCount: 2", "txtHorseName: tame_horse_name_3", "txtGainCount: 1" }, rows);

            top<GUIWndTameHorseBatchHorseGet>().onClickBackBtn();
            // The back button queues a reward node holding the same list instance that was passed
            // in, not a copy.
            Assert.Same(rewards, GQueueAddNodeGetItemNode.made.Last().items);
            // The close callback runs only after a step, and exactly once.
            ALMonoTaskMgr.instance.step(0.1f);
            Assert.Equal(1, closed);
        }

        [Fact]
        public void ClickOnAHorseShowsItsTipAtTheTouch()
        {
            init();
            // A horse whose second value is 2; horseObj(2) finds its object, and the tip names it
            // tame_horse_name_2.
            openGame(new TameHorse_HorseInfo(3, 2));

            Dictionary<string, string> shown = Host.labels(() =>
                GTDCustomAddSceneMgr.instance.scenes[1200001].currentInputDealer.OnClick(horseObj(2), new TouchInfo { curPos = new Vector2(300, 200) }));

            GUIWndTameHorseTip tip = top<GUIWndTameHorseTip>();
            Assert.Equal("tame_horse_name_2", shown["txtHorseName"]);
            Assert.Equal("tame_horse_icon_2", tip.imgHorseIcon.sprite.name);
            // The tip is placed at the touch point on screen, with z 0.
            Assert.Equal(new Vector3(300, 200, 0), tip.tipRoot.position);
        }

        [Fact]
        public void PlayerMovesToTheTouchedPoint()
        {
            init();
            GUIWndTameHorseGame game = openGame(new TameHorse_HorseInfo(3, 2));
            Transform player = GTDCustomAddSceneMgr.instance.scenes[1200001].sceneObjs["Group_scene"]["GameStage"]["Player"].transform;

            // An eighth of the way from the centre to the right edge meets the ground 5.44 right of the track.
            ALUGUICommon.press(game.areaDragControl, new Vector2(Screen.width * 0.5625f, Screen.height * 0.5f));

            // Movement takes time, so the host runs until the player's x is within 0.05 of 5.44.
            Assert.True(runUntil(() => Math.Abs(player.localPosition.x - 5.44f) < 0.05f));
        }

        [Fact]
        public void ThrownLassoThatHitsSendsTheCatchWithTheAreaAndASuccessGoesBackToInit()
        {
            init();
            GUIWndTameHorseGame game = openGame(new TameHorse_HorseInfo(5, 1));
            // Only the packets sent while shooting are collected; the catch request goes out only
            // once the lasso has reached the horse, hence the wait.
            List<byte[]> sent = Host.sent(() =>
            {
                ALUGUICommon.click(game.btnShoot);
                Assert.True(runUntil(() => NPGSClientListener.sentPackets.Last().Item1 is GC2GS_202_002_ReqCatchHorse));
            });
            // Exactly one packet was sent during the throw.
            GC2GS_202_002_ReqCatchHorse req = Host.decode<GC2GS_202_002_ReqCatchHorse>(sent.Single());
            // The request carries the lasso item id and the position id 5, the first value of the
            // target horse.
            Assert.Equal((LASSO, 5L), (req.getId(), req.getPositionId()));

            // A successful catch rewarding one 7001 and bringing a new horse list that holds horse
            // 3.
            Host.receive(new GS2GC_202_002_RetCatchHorse(0, true, new List<Common.Common_ItemInfo> { Host.item(1, 7001, 1) }, new List<TameHorse_HorseInfo> { new TameHorse_HorseInfo(4, 3) }));

            // Count taken before waiting, so that only a reward node made after the reply
            // satisfies the wait.
            int made = GQueueAddNodeGetItemNode.made.Count;
            Assert.True(runUntil(() => GQueueAddNodeGetItemNode.made.Count > made));
            GQueueAddNodeGetItemNode gain = GQueueAddNodeGetItemNode.made.Last();
            // The title key is followed by the caught horse's name, and the single reward has
            // count 1.
            Assert.Equal(("#1_activity_tame_get tame_horse_name_1", 1L), (gain.title, gain.items.Single().count));
            // Its close brings the horses of the reply's list in, and input opens once they have arrived.
            Assert.True(runUntil(() => TameHorseGameMgr.instance.inputController.isEnable));
            // horseObj throws unless an active horse 3 from the reply's list is on the stage.
            Assert.NotNull(horseObj(3));
        }

        [Fact]
        public void AThrowWhileTheTipPointsLeftPlaysTheLeftThrow()
        {
            init();
            GUIWndTameHorseGame game = openGame(new TameHorse_HorseInfo(5, 1));
            RecursiveGameObject player = GTDCustomAddSceneMgr.instance.scenes[1200001].sceneObjs["Group_scene"]["GameStage"]["Player"];
            // The animator's recorded triggers; the count taken below means only triggers fired by
            // the throw are examined.
            List<string> triggers = player.gameObject.GetComponent<Animator>().triggers;
            // The tip swings over 60 degrees, a third of it a throw animation: the left third starts 10 degrees left of ahead.
            Assert.True(runUntil(() => player["LassoTip"]["Point"].transform.forward.x < -0.3f));
            int before = triggers.Count;

            ALUGUICommon.click(game.btnShoot);

            Assert.Equal("throw_l", triggers.Skip(before).First());
        }

        [Fact]
        public void MultiModeSendsTheBatchCatchAndShowsTheCaughtHorses()
        {
            init();
            GUIWndTameHorseGame game = openGame(new TameHorse_HorseInfo(5, 1));
            // Changing mode starts a new round, so the test waits for input again before shooting.
            ALUGUICommon.click(game.tabMultiPlay.gameObject);
            Assert.True(runUntil(() => TameHorseGameMgr.instance.inputController.isEnable));

            // In multi mode the click itself sends exactly the 202/3 batch request, with no wait
            // for a lasso flight.
            Assert.Equal(new[] { "202/3" }, Host.orders(Host.sent(() => ALUGUICommon.click(game.btnShoot))));
            Host.receive(new GS2GC_202_003_RetBatchCatchHorse(0, new List<TameHorse_HorseCount> { new TameHorse_HorseCount(1, 1) }, new List<Common.Common_ItemInfo>()));

            // The host runs until the batch window is on top, and the texts it shows meanwhile are
            // captured.
            List<string> shown = Host.texts(() => Assert.True(runUntil(() => NPGUIQueueMgr.instance.nodes.Last().wnd is GUIWndTameHorseBatchHorseGet)));
            Assert.Equal(new[] { "txtHorseName: tame_horse_name_1", "txtGainCount: 1" }, shown);
            // With no rewards the back still passes through the reward node, whose close brings the next round.
            top<GUIWndTameHorseBatchHorseGet>().onClickBackBtn();
            Assert.True(runUntil(() => TameHorseGameMgr.instance.inputController.isEnable));
        }

        [Fact]
        public void EffectsOpenTheGameOnItsSceneAndTheShop()
        {
            init();
            // Both effects are triggered with an empty string argument.
            HotfixPlayerEffect_OPEN_TAME_HORSE_GAME.dealEffect("");
            NPGGUICustomWndQueueNode game = NPGUIQueueMgr.instance.nodes.Last();
            Assert.Equal(("win_tame_horse", 1200001L), (game.objName, game.sceneId));

            HotfixPlayerEffect_OPEN_TAME_HORSE_SHOP.dealEffect("");
            // top fails the test unless the shop window is now on top.
            top<GUIWndTameHorseBuy>();
        }

        // ---- rules

        [Theory]
        [InlineData(0, "999+")]
        [InlineData(999, "999")]
        [InlineData(1000, "999+")]
        public void RankAbove999OrNoneShowsAs999Plus(int _rank, string _shown)
        {
            init();
            NPGUIQueueMgr.instance.AddNode(new NPGGUICustomWndQueueNode(TAME, "win_tame_entrance"));

            // Score 1 with the rank under test; only the rank label is checked.
            Dictionary<string, string> shown = Host.labels(() => Host.receive(new GS2GC_202_005_RetActivityRankScore(0, 1, _rank)));

            Assert.Equal(_shown, shown["txtRank"]);
        }

        [Fact]
        public void GameButtonOfAClosedActivityShowsATipInstead()
        {
            init();
            NPGUIQueueMgr.instance.AddNode(new NPGGUICustomWndQueueNode(TAME, "win_tame_entrance"));
            // The status changes after the entrance is open, so the button reads the status at
            // click time.
            NPPlayer.instance.commonActivityComponent.setActivityStatus(1030, EActivityStatus.WaitToReward);

            ALUGUICommon.click(top<GUIWndTameHorseMain>().btnGame);

            // The entrance stays on top, because no game window is queued.
            top<GUIWndTameHorseMain>();
            Assert.Equal("#1_activity_is_over", GUIAddSceneCenterTip.shown.Last());
        }

        [Fact]
        public void EscapedHorseShowsTheTipAndTheGameGoesBackToInit()
        {
            init();
            GUIWndTameHorseGame game = openGame(new TameHorse_HorseInfo(5, 1));
            ALUGUICommon.click(game.btnShoot);
            Assert.True(runUntil(() => NPGSClientListener.sentPackets.Last().Item1 is GC2GS_202_002_ReqCatchHorse));

            int made = GQueueAddNodeGetItemNode.made.Count;

            // A failed catch with no items, bringing back a list with the same horse.
            Host.receive(new GS2GC_202_002_RetCatchHorse(0, false, new List<Common.Common_ItemInfo>(), new List<TameHorse_HorseInfo> { new TameHorse_HorseInfo(5, 1) }));

            Assert.True(runUntil(() => GUIAddSceneCenterTip.shown.LastOrDefault() == "#1_tame_horse_escape tame_horse_name_1"));
            Assert.True(runUntil(() => TameHorseGameMgr.instance.inputController.isEnable));
            // An escape queues no reward node; the count stays at its value from before the reply.
            Assert.Equal(made, GQueueAddNodeGetItemNode.made.Count);
        }

        [Fact]
        public void EachMinisterThrowsAtADifferentHorseOfTheReply()
        {
            init();
            GUIWndTameHorseGame game = openGame(new TameHorse_HorseInfo(5, 1));
            ALUGUICommon.click(game.tabMultiPlay.gameObject);
            Assert.True(runUntil(() => TameHorseGameMgr.instance.inputController.isEnable));
            ALUGUICommon.click(game.btnShoot);

            // Two horses of ref 1 for two ministers, with one such horse on the field: one throw.
            Host.receive(new GS2GC_202_003_RetBatchCatchHorse(0, new List<TameHorse_HorseCount> { new TameHorse_HorseCount(1, 2) }, new List<Common.Common_ItemInfo>()));

            Assert.True(runUntil(() => NPGUIQueueMgr.instance.nodes.Last().wnd is GUIWndTameHorseBatchHorseGet));
            Transform stage = GTDCustomAddSceneMgr.instance.scenes[1200001].sceneObjs["Group_scene"]["GameStage"].transform;
            // Exactly one active lasso object on the stage, though the reply counts two horses.
            Assert.Single(stage.Cast<Transform>(), _t => _t.name.StartsWith("tame_horse_lasso") && _t.gameObject.activeSelf);
        }

        [Fact]
        public void ABatchAfterOneOfMoreRowsThanThePoolHoldsShowsOnlyItsOwnRows()
        {
            init();
            GUIWndTameHorseGame game = openGame(new TameHorse_HorseInfo(5, 1));
            ALUGUICommon.click(game.tabMultiPlay.gameObject);
            // The first round shows 101 rows and the second only 1, so any rows left over from the
            // larger batch must be hidden again.
            foreach (int caught in new[] { 101, 1 })
            {
                Assert.True(runUntil(() => TameHorseGameMgr.instance.inputController.isEnable));
                ALUGUICommon.click(game.btnShoot);
                Host.receive(new GS2GC_202_003_RetBatchCatchHorse(0, Enumerable.Repeat(new TameHorse_HorseCount(1, 1), caught).ToList(), new List<Common.Common_ItemInfo>()));
                Assert.True(runUntil(() => NPGUIQueueMgr.instance.nodes.Last().wnd is GUIWndTameHorseBatchHorseGet));
                // Only active children are counted, so rows kept but hidden do not count.
                Assert.Equal(caught, top<GUIWndTameHorseBatchHorseGet>().transItemParent.Cast<Transform>().Count(_t => _t.gameObject.activeSelf));
                top<GUIWndTameHorseBatchHorseGet>().onClickBackBtn();
            }
        }

        [Fact]
        public void ShootShortOfLassosOpensTheShop()
        {
            init();
            GUIWndTameHorseGame game = openGame(new TameHorse_HorseInfo(5, 1));
            // Takes away the five lassos that init stocked, leaving none.
            NPPlayer.instance.bagComp.addItem(CommonEnum.EItemType.ITEM, LASSO, -5);

            // Shooting without lassos sends nothing and queues the buy window instead.
            Assert.Empty(Host.sent(() => ALUGUICommon.click(game.btnShoot)));

            Assert.Equal("win_tame_buy", NPGUIQueueMgr.instance.nodes.Last().objName);
        }
    }
}

/*
 * Exercises the client's handling of two activities end to end: each test seeds player state and
 * reference rows, inits the components so the first info request goes out, answers it through
 * Host.receive, then opens windows and checks labels, sprites, sent requests and popups. The
 * helpers carry the shared pattern: open pushes a window and unwinds the queue afterwards, sent
 * captures the requests of one type made during an action, and step advances the task manager in
 * frames of 0.1 s. Tests in the "Host" collection do not run in parallel, and several of them put
 * back activity, list or account state they changed.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ALPackage;
using CommonEnum;
using FENTEDOR;
using FENTEDOR.Hotfix;
using Hotfix.GC2GS.p200_MountainOp;
using Hotfix.GC2GS.p201_IntimacyOp;
using Hotfix.GS2GC.p200_MountainOp;
using Hotfix.GS2GC.p201_IntimacyOp;
using Hotfix.HotfixCommon;
using Hotfix.HotfixEnum;
using UnityEngine;
using Xunit;

namespace Hotfix.Tests
{
    /// <summary>Mountain (200, activity 1010) and intimacy (201, activity 1020): packets, windows, buttons and the two games.</summary>
    [Collection("Host")]
    public class MountainIntimacyTests
    {
        /// <summary>
        /// Bundle paths of the window skins; each window name passed to open is looked up inside
        /// one of them.
        /// </summary>
        private const string MOUNTAIN = "gui/act/mountain.unity3d";
        private const string INTIMACY = "gui/act/intimacy.unity3d";

        /// <summary>Opens a window through the queue; the action runs with it open, then the queue rolls back to where it was.</summary>
        private static void open<T>(string _path, string _obj, object _param, Action<T> _action) where T : NPGGUIWndCustom
        {
            // The queue depth is recorded before the push so the finally block unwinds exactly
            // what this call and its action stacked. For example, at depth 2 the window makes it
            // 3, and a popup opened by the action makes it 4; two rollbacks bring it back to 2.
            int before = NPGUIQueueMgr.instance.nodes.Count;
            NPGUIQueueMgr.instance.AddNode(new NPGGUICustomWndQueueNode(_path, _obj, EALUIWndLayer.NORMAL, _param));
            // Assert.IsType fails the test when the newest node holds another window type, and
            // returns the window already cast to T for the action.
            T wnd = Assert.IsType<T>(NPGUIQueueMgr.instance.nodes.Last().wnd);
            try { _action(wnd); }
            finally
            {
                // A loop and not a single rollback, because the action may leave popups stacked
                // above the window it opened.
                while (NPGUIQueueMgr.instance.nodes.Count > before)
                    NPGUIQueueMgr.instance.DoUIRollBackByEsc();
            }
        }

        /// <summary>A child object of a window's skin, by path.</summary>
        private static GameObject child(Component _root, string _path) { return _root.transform.Find(_path).gameObject; }

        /// <summary>The requests of one main and sub order sent while _action runs, read back.</summary>
        private static List<T> sent<T>(Action _action) where T : ALBasicProtocolPack._IALProtocolStructure, new()
        {
            // A list is returned so callers can assert the exact count with Assert.Single or
            // Assert.Empty, not just that a request appeared.
            return Host.requests<T>(Host.sent(_action));
        }

        /// <summary>
        /// Each frame is 0.1 s of game time, so step(3) is the 0.3 s the bead test turns into 300
        /// ms and step(10) is the second drop waits for.
        /// </summary>
        private static void step(int _frames = 1)
        {
            for (int i = 0; i < _frames; i++)
                ALMonoTaskMgr.instance.step(0.1f);
        }

        /// <summary>The player holds _count of the item, which has a row in the client's item table.</summary>
        private static void setItem(long _id, long _count)
        {
            // The table row lets windows resolve the item's name and icons; the sprite is named
            // "icon_" plus the id, which is why holding item 3202 later shows "icon_3202".
            GRefdataCoreMgr.instance.bagItemCore.addRef(new BagItemRefObj { id = _id, transName = "item_" + _id, spt_icon = new GSpriteIndex("icon_" + _id), tex_icon = new GTextureIndex("tex_" + _id, "item") });
            BagItem item = NPPlayer.instance.bagComp.GetItem(_id);
            // Only the difference is added, so the held count ends at exactly _count. Holding 2 of
            // item 2201, setItem(2201, 4) adds 2 and setItem(2201, 2) then adds -2. An item not
            // yet in the bag counts as 0, and the whole count is added.
            NPPlayer.instance.bagComp.addItem(EItemType.ITEM, _id, _count - (item?.count ?? 0));
        }

        // ---- Mountain

        /// <summary>Activity 1010 running, hero 7 owned, the components inited and the info reply: 350 faith, 2 gifts, poles 11 (score 150) and 12 (50), one section, hero 7.</summary>
        private static void initMountain()
        {
            // The activity is marked running before initComponents, whose single info request the
            // next lines assert.
            NPPlayer.instance.commonActivityComponent.setActivityStatus(1010, EActivityStatus.START);
            // Hero 7 is the one the info reply names as dispatched. Its head icon is what the
            // sacrifice window shows, and its tribe is marked as got, which the hero select list
            // needs.
            NPPlayer.instance.heroComp.heroes[7] = new HeroInfo { heroId = 7, heroName = "Ann", heroRef = new HeroRefObj { id = 7, head_icon = new GSpriteIndex("head_7") }, tribeInfo = new TribeInfo { id = 1, tribeName = "north", hasGot = true } };
            // Exactly one info request must go out during component init; a second or a missing
            // one fails every mountain test here.
            Assert.Single(sent<GC2GS_200_001_ReqMountainInfo>(Host.initComponents));
            Host.receive(new GS2GC_200_001_RetMountainInfo(1010, new List<Mount_PoleSection> { new Mount_PoleSection(2101, 10, 30) },
                new List<Mount_Pole> { new Mount_Pole(11, 150), new Mount_Pole(12, 50) }, 2, 350, 7));
        }

        [Fact]
        public void MountainInfoAndPushesShowOnTheSacrificeWindow()
        {
            // Faith shows against 100 and gifts against 3. Two gifts light the first two of three
            // reward slots.
            initMountain();
            open<GUIWndMountainSacrifice>(MOUNTAIN, "win_mountain_sacrifice", null, _wnd =>
            {
                Assert.Equal("350/100", _wnd.txt_cur_faith.text);
                Assert.Equal("2/3", _wnd.txt_manigan_num.text);
                Assert.Equal("ITEM_2301", _wnd.img_manigan.sprite.name);
                Assert.Equal("head_7", _wnd.img_hero.sprite.name);
                Assert.Equal(new[] { true, true, false }, _wnd.rewardGoList.Select(_g => _g.activeSelf));

                // Host.labels hands back the text set on labels during the action, keyed by the
                // label object's name, as the lookups below read them.
                Dictionary<string, string> shown = Host.labels(() =>
                {
                    // Together the three pushes move the counter from 2/3 to 3/3 and faith from
                    // 350 to 420, and they light the third reward slot.
                    Host.receive(new GS2GC_200_053_OnGainPoleItem(new Mount_Pole(13, 20)));
                    Host.receive(new GS2GC_200_054_OnFaithChged(420));
                    Host.receive(new GS2GC_200_055_OnGiftCountChged(3));
                });
                Assert.Equal("3/3", shown["txt_manigan_num"]);
                Assert.Equal("420/100", shown["txt_cur_faith"]);
                Assert.True(_wnd.rewardGoList[2].activeSelf);

                // A dispatched hero id of 0 hides the hero image.
                Host.receive(new GS2GC_200_058_OnCurHeroIdChged(0));
                Assert.False(_wnd.img_hero.gameObject.activeSelf);
            });
        }

        [Fact]
        public void ARefreshedAchievementListOfTheActivityCountsItsRewardsOnTheBadge()
        {
            initMountain();
            // The achievement's current count equals its step's complete count (5 of 5), so it has
            // a reward to take. The refresh message is sent with the activity id as a long.
            NPPlayer.instance.commonActivityComponent.getActivityInfo(1010).achieveList.Add(new CommonActivityAchieveInfo { id = 101001, CurCount = 5, CurStepInfo = new AchieveStepInfo { CompleteCount = 5 } });
            WinMsg.SendMsg(WinMsgType.ACHIEVE_REFRESH_ACHIEVE_LIST, 1010L);
            // The badge node counts that one claimable achievement.
            Assert.Equal(1L, RefdataRedTipMgr.instance.getNodeByRefRedTipId(10127).count);
            // Cleared because other tests read the same activity info.
            NPPlayer.instance.commonActivityComponent.getActivityInfo(1010).achieveList.Clear();
        }

        [Fact]
        public void SacrificeButtonsSendTheirRequestsAndOpenTheirWindows()
        {
            initMountain();
            // Pole 13 is pushed before the window opens, so it is the pole the pole button sends
            // below.
            Host.receive(new GS2GC_200_053_OnGainPoleItem(new Mount_Pole(13, 20)));
            setItem(2202, 1);
            setItem(2201, 2);
            open<GUIWndMountainSacrifice>(MOUNTAIN, "win_mountain_sacrifice", null, _wnd =>
            {
                // The totem label sums held 2201 and 2202: 2 + 1 = 3. After setItem(2201, 4) it
                // reads 4 + 1 = 5 without reopening the window.
                Assert.Equal("3/3", _wnd.txt_totem_num.text);
                setItem(2201, 4);
                Assert.Equal("5/3", _wnd.txt_totem_num.text);
                setItem(2201, 2);
                // getPloeId is the request's own accessor name.
                Assert.Equal(13, Assert.Single(sent<GC2GS_200_004_ReqSacrifyPole>(() => ALUGUICommon.click(_wnd.btn_manigan))).getPloeId());
                Assert.Equal(2201, Assert.Single(sent<GC2GS_200_006_ReqSacrifyTotem>(() => ALUGUICommon.click(_wnd.btn_totem))).getTotemId());
                Assert.Single(sent<GC2GS_200_005_ReqTakeGifts>(() => ALUGUICommon.click(_wnd.btn_reward)));
                // The replies: the offerings refresh the totems, the gifts reach the component.
                Assert.Equal("3/3", Host.labels(() => Host.receive(new GS2GC_200_004_RetSacrifyPole(0, 13, 120, 30)))["txt_totem_num"]);
                Assert.Equal("3/3", Host.labels(() => Host.receive(new GS2GC_200_006_RetSacrifyTotem(0, 2201, 10, 5)))["txt_totem_num"]);
                // Host.listen collects the messages of the given type raised during the action;
                // exactly one reward message must follow the gift reply.
                Assert.Single(Host.listen(HotfixMsgType.Mountain_Ret_Reward_Suc, () => Host.receive(new GS2GC_200_005_RetTakeGifts(0))));
                // Six frames (0.6 s) pass after the replies before the navigation buttons are
                // used.
                step(6);

                ALUGUICommon.click(_wnd.btn_dispatch);
                // The dispatch button stacks the hero select window, and the rollback returns to
                // the sacrifice window before the make button is tried.
                Assert.IsType<GUIWndMountainHeroSelect>(NPGUIQueueMgr.instance.nodes.Last().wnd);
                NPGUIQueueMgr.instance.DoUIRollBackByEsc();
                ALUGUICommon.click(_wnd.btn_make);
                // The game window is left open; open's finally unwinds it together with the
                // sacrifice window.
                Assert.IsType<GUIWndMountainGame>(NPGUIQueueMgr.instance.nodes.Last().wnd);
            });
        }

        [Fact]
        public void HeroSelectListsOwnedTribesHeroesAndDispatchesTheChosenOne()
        {
            // Only heroes 8, 9 and (from initMountain) 7 exist. Hero 9's tribe is not got, so the
            // list holds two rows: 8 and 7.
            NPPlayer.instance.heroComp.heroes.Clear();
            NPPlayer.instance.heroComp.heroes[9] = new HeroInfo { heroId = 9, heroName = "Lost", tribeInfo = new TribeInfo { id = 3, tribeName = "east", hasGot = false } };
            NPPlayer.instance.heroComp.heroes[8] = new HeroInfo { heroId = 8, heroName = "Bo", tribeInfo = new TribeInfo { id = 2, tribeName = "south", hasGot = true } };
            initMountain();
            // The current dispatched hero (7) is passed as the window's parameter, and the window
            // opens on the other hero, Bo.
            open<GUIWndMountainHeroSelect>(MOUNTAIN, "win_mountain_select_hero", ModelUtil.mountainComponent.getCurDispatchHero(), _wnd =>
            {
                Assert.Equal(2, _wnd.prefab_parent.childCount);
                Assert.Equal("Bo", _wnd.txt_hero_name.text);
                Assert.Equal("south", _wnd.txt_tribe_name.text);
                // The dispatch button shows for a hero other than the current one.
                Assert.True(_wnd.btn_dispatch.activeSelf);

                Assert.Equal(8, Assert.Single(sent<GC2GS_200_008_ReqSetHero>(() => ALUGUICommon.click(_wnd.btn_dispatch))).getHeroId());

                // Selecting the second row, the current hero Ann, hides dispatch and shows the
                // current marker.
                ALUGUICommon.click(child(_wnd.prefab_parent.GetChild(1), "btn_select"));
                Assert.Equal("Ann", _wnd.txt_hero_name.text);
                Assert.False(_wnd.btn_dispatch.activeSelf);
                Assert.True(_wnd.go_cur.activeSelf);

                // The set-hero reply for hero 8 with result 0 closes the window.
                Host.receive(new GS2GC_200_008_RetSetHero(8, 0));
                Assert.False(_wnd.isShow);
            });
        }

        /// <summary>The stacking page of the open game window, its round started on the server at 5000000 ms.</summary>
        private static Transform stackingPage(GUIWndMountainGame _wnd)
        {
            // Decodes the most recent round-start request the window sent and echoes its start
            // time in the reply, with the server clock at 5000000 ms. A round-start request must
            // already have been sent, or Last throws.
            Host.receive(new GS2GC_200_007_RetRoundStart(0, Host.decode<GC2GS_200_007_ReqRoundStart>(NPGSClientListener.sentPackets.Last(_p => _p.Item1 is GC2GS_200_007_ReqRoundStart).Item2).getStartTimeMs(), 5000000));
            // The stacking page is the child named win_mountain_hand under the window's page
            // parent.
            return _wnd.transParent.Find("win_mountain_hand");
        }

        [Fact]
        public void StackingGameDropsAPoleAndItsFinishPopupStartsANewRound()
        {
            initMountain();
            // Three of item 2101, the item the info reply's section uses, give the build button
            // something to place.
            setItem(2101, 3);
            open<GUIWndMountainGame>(MOUNTAIN, "win_mountain_select", null, _wnd =>
            {
                Transform page = stackingPage(_wnd);
                GC2GS_200_002_ReqPlacePole place = Assert.Single(sent<GC2GS_200_002_ReqPlacePole>(() => ALUGUICommon.click(child(page, "btnBuild"))));
                Assert.Equal(2101, place.getItemId());
                // The place timestamp is the server's round start plus client time elapsed since,
                // so it falls within a minute of 5000000.
                Assert.InRange(place.getTimeStamp(), 5000000, 5000000 + 60000);
                // One frame passes between the request and its reply, as in drop below.
                step();
                // A GOOD landing that does not finish the round shows the GOOD tip, and the score
                // label reads the reply's last value as +5.
                Host.receive(new GS2GC_200_002_RetPlacePole(0, EMountAlignGrade.GOOD, 20, false, new Mount_FinishData(), 2, 5));
                Assert.True(child(page, "GOODTip").activeSelf);
                Assert.Equal("+5", child(page, "curScoreText").GetComponent<TextEx>().text);

                ALUGUICommon.click(child(page, "btnBuild"));
                step();
                // A finished reply opens the grade reward popup from the finish data: score 300
                // with the A mark shown.
                Host.receive(new GS2GC_200_002_RetPlacePole(0, EMountAlignGrade.PERFECT, 20, true, new Mount_FinishData(300, 40, 2), 3, 9));
                GUIWndCommonGradeReward popup = Assert.IsType<GUIWndCommonGradeReward>(NPGUIQueueMgr.instance.nodes.Last().wnd);
                Assert.Equal(("#1_score 300", true), (popup.texScore.text, popup.AGo.activeSelf));

                // Closing the popup sends exactly one new round-start request.
                Assert.Single(sent<GC2GS_200_007_ReqRoundStart>(() => NPGUIQueueMgr.instance.DoUIRollBackByEsc()));
                // Until the server answers that start, a build has no clock to drop on.
                Assert.Empty(sent<GC2GS_200_002_ReqPlacePole>(() => ALUGUICommon.click(child(page, "btnBuild"))));
            });
        }

        /// <summary>Drops the pole that the stacking page holds; the server places it at _offset. Returns that pole a second later.</summary>
        private static GameObject drop(Transform _page, float _offset, bool _isFinished)
        {
            // The floor's last child is the pole waiting to drop. It is taken before the click,
            // while it is still last, so the pole returned is the one this drop placed.
            Transform floor = _page.Find("floor");
            GameObject pole = floor.GetChild(floor.childCount - 1).gameObject;
            ALUGUICommon.click(child(_page, "btnBuild"));
            step();
            // Every drop lands GOOD with the same finish data; only the placement offset and the
            // finish flag vary.
            Host.receive(new GS2GC_200_002_RetPlacePole(0, EMountAlignGrade.GOOD, _offset, _isFinished, new Mount_FinishData(100, 0, 1), 1, 1));
            // Ten frames, one second, pass so the pole's fall or tip has ended when its rotation
            // and position are read.
            step(10);
            return pole;
        }

        [Fact]
        public void APoleLandsInsideTheTopBlockTipsOverJustOutsideAndFallsFurtherOut()
        {
            initMountain();
            setItem(2101, 3);
            open<GUIWndMountainGame>(MOUNTAIN, "win_mountain_select", null, _wnd =>
            {
                // The stored block sits at 10, 100 wide: its top runs from -40 to 60.
                Transform page = stackingPage(_wnd);
                GameObject landed = drop(page, 55, false);
                // Offset 55 lies within -40..60, so the pole lands flat: rotation 0 to three
                // decimals.
                Assert.Equal(0, landed.transform.localEulerAngles.z, 3);
                Assert.True(child(page, "GOODTip").activeSelf);

                // The landed pole's top runs from 5 to 105; 130 is less than half a width beyond it:
                // the pole turns over that edge, a quarter in from its left, and drops to the ground.
                GameObject tipped = drop(page, 130, true);
                // localEulerAngles reports angles in 0..360, so a quarter turn clockwise reads as
                // 270. The landing point 130 is 25 past the top's right edge at 105, under half of
                // the 100 width.
                Assert.Equal(270, tipped.transform.localEulerAngles.z, 3);
                Assert.Equal(-25, tipped.transform.localPosition.y, 3);

                // The popup's close starts a new round from the base width, -100 to 100.
                NPGUIQueueMgr.instance.DoUIRollBackByEsc();
                // The page is fetched again after the new round's start reply.
                page = stackingPage(_wnd);
                // Offset -300 is far outside the base's -100..100, so the pole falls flat to the
                // ground at x -300 without turning.
                GameObject fell = drop(page, -300, true);
                Assert.Equal(0, fell.transform.localEulerAngles.z, 3);
                Assert.Equal(new Vector3(-300, 0, 0), fell.transform.localPosition);
            });
        }

        [Fact]
        public void APoleThatMissesOrTipsOffMidRoundLeavesANewPoleToDrop()
        {
            initMountain();
            setItem(2101, 3);
            open<GUIWndMountainGame>(MOUNTAIN, "win_mountain_select", null, _wnd =>
            {
                Transform page = stackingPage(_wnd);
                // The round goes on after each: the next build drops a new pole.
                drop(page, -300, false);
                Assert.Single(sent<GC2GS_200_002_ReqPlacePole>(() => drop(page, 55, false)));
                // After a tip-off at 130, the next build also sends one request.
                drop(page, 130, false);
                Assert.Single(sent<GC2GS_200_002_ReqPlacePole>(() => drop(page, 55, true)));
            });
        }

        [Fact]
        public void SectionPushesRefreshTheStackingPageAndTheEndButtonFinishesThePole()
        {
            initMountain();
            open<GUIWndMountainGame>(MOUNTAIN, "win_mountain_select", null, _wnd =>
            {
                Transform page = stackingPage(_wnd);
                // Section scores add up: 30 from the info reply plus 120 gives the 150 tokens,
                // which reaches A (from 100). The length counter reads 2 with two sections.
                Dictionary<string, string> shown = Host.labels(() => Host.receive(new GS2GC_200_052_OnAddPoleSection(new Mount_PoleSection(2101, 0, 120))));
                Assert.Equal("2/10", shown["txtLen"]);
                Assert.Equal("#1_mountain_tokens 150", shown["txtSocre"]);
                Assert.True(child(page, "AGo").activeSelf);
                Host.receive(new GS2GC_200_057_OnClearPoleSections());
                // Clearing the sections hides the end button.
                Assert.False(child(page, "btnEnd").activeSelf);

                // The end click asks for confirmation first; button 1 of the message box is what
                // sends the finish request.
                ALUGUICommon.click(child(page, "btnEnd"));
                Assert.Single(sent<GC2GS_200_009_ReqFinishPole>(() => MesMgr.instance.click(1)));
                // The finish reply opens the grade popup with score 200. Its extra line carries
                // the reply's 3 and the finish data's 20.
                Host.receive(new GS2GC_200_009_RetFinishPole(0, 3, EMountAlignGrade.GOOD, new Mount_FinishData(200, 20, 1)));
                GUIWndCommonGradeReward popup = Assert.IsType<GUIWndCommonGradeReward>(NPGUIQueueMgr.instance.nodes.Last().wnd);
                Assert.Equal("#1_score 200", popup.texScore.text);
                Assert.Equal("#1_activity_mountain_reward_desc 3 20", popup.texExtScore.text);
            });
        }

        [Fact]
        public void TotemCraftMakesOneOrABatchAndShowsTheScoreOfTheCraftedTotems()
        {
            initMountain();
            // With a batch limit of 2, making two or more totems goes through the batch window.
            GRefdataCoreMgr.instance.general.common_batch_buy_limit = 2;
            setItem(2101, 3);
            // EMountainMakeTabType.akey as the parameter opens the game window on its totem page.
            open<GUIWndMountainGame>(MOUNTAIN, "win_mountain_select", EMountainMakeTabType.akey, _wnd =>
            {
                Transform page = _wnd.transParent.Find("win_mountain_akey");
                // The first totem kind is worth 10 a totem.
                Assert.Equal("#1_arena_rank_score_{0} 10", child(page, "txtTotemValue").GetComponent<TextEx>().text);
                GC2GS_200_003_ReqCombineTotem one = Assert.Single(sent<GC2GS_200_003_ReqCombineTotem>(() => ALUGUICommon.click(child(page, "btnBuild"))));
                // Three wood make one totem, below the batch limit, so the click sends a request
                // for 1 straight away.
                Assert.Equal((2101, 1), (one.getCostItemId(), one.getCount()));

                // Nine wood make three totems, at least the batch limit: the batch window makes them all.
                setItem(2101, 9);
                // The step lets the batch window send its request in the frame after the click.
                GC2GS_200_003_ReqCombineTotem batch = Assert.Single(sent<GC2GS_200_003_ReqCombineTotem>(() => { ALUGUICommon.click(child(page, "btnBuild")); step(); }));
                Assert.Equal((2101, 3), (batch.getCostItemId(), batch.getCount()));

                ALUGUICommon.click(child(page, "togList_1"));
                // The second toggle selects the totem kind worth 20.
                Assert.Equal("#1_arena_rank_score_{0} 20", child(page, "txtTotemValue").GetComponent<TextEx>().text);

                // The award shows the crafted totems' score: three of 2201 at 10 each give 30.
                Host.receive(new GS2GC_200_003_RetCombineTotem(0, Host.item(1, 2201, 3)));
                step();
                GUIWndCommonAward award = Assert.IsType<GUIWndCommonAward>(NPGUIQueueMgr.instance.nodes.Last().wnd);
                Assert.Equal("#1_score 30", award.texScore.text);
            });
        }

        [Fact]
        public void MountainEffectsOpenTheirWindowsAndTheEntranceSceneIsRegistered()
        {
            initMountain();
            // The game effect ignores its argument here and opens the game window directly.
            HotfixPlayerEffect_MountainGame.dealEffect("");
            Assert.IsType<GUIWndMountainGame>(NPGUIQueueMgr.instance.nodes.Last().wnd);
            NPGUIQueueMgr.instance.DoUIRollBackByEsc();
            // The shop window is the client's own, not here: the queue is asked for it.
            Assert.Equal(new List<string> { "no window registered for gui/act/mountain.unity3d win_mountain_buy" }, Host.errors(() => HotfixPlayerEffect_MountainShop.dealEffect("")));

            // Entrance scene 1500001 must be registered. Entering it installs a click input
            // dealer, and quitting leaves the scene manager as it was.
            GTDAddSceneCustom scene = GTDCustomAddSceneMgr.instance.scenes[1500001];
            scene.enterScene();
            Assert.IsType<ClickInputDealer>(scene.currentInputDealer);
            scene.quitScene();
        }

        [Fact]
        public void APoleAndTheTowerTakeTheGradeOfTheHighestScoreReached()
        {
            // Grades from the table: B from 0, A from 100, S from 300.
            initMountain();
            open<GUIWndMountainSacrifice>(MOUNTAIN, "win_mountain_sacrifice", null, _wnd =>
            {
                // Pole 14 scores 99, in B. With poles 11 (150) and 14 left after 12 goes, the
                // sprite stays ITEM_2301.
                Host.receive(new GS2GC_200_053_OnGainPoleItem(new Mount_Pole(14, 99)));
                Host.receive(new GS2GC_200_056_OnRemovedPole(12));
                Assert.Equal("ITEM_2301", _wnd.img_manigan.sprite.name);
                // With pole 11 (150) alone the sprite becomes ITEM_2302; with pole 15 (300) alone,
                // ITEM_2303.
                Host.receive(new GS2GC_200_056_OnRemovedPole(14));
                Assert.Equal("ITEM_2302", _wnd.img_manigan.sprite.name);
                Host.receive(new GS2GC_200_053_OnGainPoleItem(new Mount_Pole(15, 300)));
                Host.receive(new GS2GC_200_056_OnRemovedPole(11));
                Assert.Equal("ITEM_2303", _wnd.img_manigan.sprite.name);
            });
            open<GUIWndMountainGame>(MOUNTAIN, "win_mountain_select", null, _wnd =>
            {
                Transform page = stackingPage(_wnd);
                // The tower's sections total 30 + 69 = 99, still B. One more section makes 100,
                // which switches the mark from B to A.
                Host.receive(new GS2GC_200_052_OnAddPoleSection(new Mount_PoleSection(2101, 0, 69)));
                Assert.True(child(page, "BGo").activeSelf);
                Host.receive(new GS2GC_200_052_OnAddPoleSection(new Mount_PoleSection(2101, 0, 1)));
                Assert.Equal((false, true), (child(page, "BGo").activeSelf, child(page, "AGo").activeSelf));
            });
        }

        [Fact]
        public void TheSwingGetsHarderWhenTheTowerReachesTheNextLength()
        {
            // Swing rows from the table: 30 degrees in 2 s from length 0, 25 in 1.8 s from 4, 20 in 1.5 s
            // from 8. The tower stands 3 long, then 4: only the landing on 4 asks for a new round.
            initMountain();
            setItem(2101, 9);
            // The info section plus these two make a tower 3 long before the window opens.
            Host.receive(new GS2GC_200_052_OnAddPoleSection(new Mount_PoleSection(2101, 10, 1)));
            Host.receive(new GS2GC_200_052_OnAddPoleSection(new Mount_PoleSection(2101, 10, 1)));
            open<GUIWndMountainGame>(MOUNTAIN, "win_mountain_select", null, _wnd =>
            {
                Transform page = stackingPage(_wnd);
                // A landing at length 3 stays in the first swing row and asks for no new round.
                Assert.Empty(sent<GC2GS_200_007_ReqRoundStart>(() => drop(page, 10, false)));

                Host.receive(new GS2GC_200_052_OnAddPoleSection(new Mount_PoleSection(2101, 10, 1)));
                // The fourth section puts the tower in the row from length 4. That landing sends
                // one round-start request and shows the ascension tip.
                Assert.Single(sent<GC2GS_200_007_ReqRoundStart>(() => drop(page, 10, false)));
                Assert.Equal("#1_mountain_difficult_ascension", GUIAddSceneCenterTip.shown.Last());
                // The new round's page must be fetched after its start reply before dropping
                // again.
                page = stackingPage(_wnd);
                // Another landing in the same row sends no further round start.
                Assert.Empty(sent<GC2GS_200_007_ReqRoundStart>(() => drop(page, 10, false)));
            });
        }

        // ---- Intimacy

        private static void consort(long _id, long _pos, long _intimacy, long _charm)
        {
            // The ref row gives the icon name "consort_" plus the id and the display name "c" plus
            // the id, as the select and main windows show.
            GRefdataCoreMgr.instance.consortRefCore.addRef(new ConsortRefObj { id = _id, icon = new GSpriteIndex("consort_" + _id), transName = "c" + _id });
            // The position id and intimacy drive the select list's order. The main window's
            // texIntimacy label shows charm: 88 for consort 501.
            NPPlayer.instance.consortComp.consorts[_id] = new ConsortInfo { id = _id, Intimacy = _intimacy, charm = _charm, CurConsortPosInfo = new ConsortPosRefObj { id = _pos } };
        }

        /// <summary>
        /// Activity 1020 running, romance shown against 50, bracelets of 5 jewels, consorts 501 and 502
        /// owned, necklaces 3201 x2 and 3202 x1 held, the components inited and the info reply:
        /// romance 230, bracelets 77 (grade 1) and 78 (grade 3), 2 rewards, no bracelet in making.
        /// </summary>
        private static void initIntimacy()
        {
            NPPlayer.instance.commonActivityComponent.setActivityStatus(1020, EActivityStatus.START);
            IntimacyOtherRefObj other = HotfixRefdataCoreMgr.instance.intimacyGeneralCore;
            (other.romantic_standard_add_item_type, other.bracelet_jewel_count, other.give_gift_need_romantic) = ("CHARM", 5, 50);
            NPPlayer.instance.consortComp.consorts.Clear();
            consort(501, 3, 10, 88);
            consort(502, 2, 20, 66);
            setItem(3201, 2);
            setItem(3202, 1);
            // Exactly one intimacy info request must go out during component init.
            Assert.Single(sent<GC2GS_201_001_ReqIntimacy>(Host.initComponents));
            Host.receive(new GS2GC_201_001_RetIntimacy(0, 230, new List<Intimacy_BraceletInfo> { new Intimacy_BraceletInfo(77, 1000, 1), new Intimacy_BraceletInfo(78, 2000, 3) },
                2, new Intimacy_makeBraceletInfo(0, 0, new List<long>()), 2));
        }

        [Fact]
        public void IntimacyInfoAndPushesShowOnTheMainWindow()
        {
            initIntimacy();
            open<GUIWndIntimacyMain>(INTIMACY, "win_intimacy", null, _wnd =>
            {
                // Romance 230 against steps of 50 shows as 30/50, the remainder after 4 full
                // steps.
                Assert.Equal("30/50", _wnd.texLoveProgress.text);
                // Two bracelets are held. The icon is ITEM_3303 with grades 1 and 3 held, and
                // later ITEM_3302 with grades 1 and 2.
                Assert.Equal("2/1", _wnd.texBraceletCount.text);
                Assert.Equal("ITEM_3303", _wnd.imgBraceletIcon.sprite.name);
                // The necklace counter adds the held necklaces, 2 of 3201 and 1 of 3202, and
                // follows setItem live: 4 + 1 = 5.
                Assert.Equal("3/1", _wnd.texNecklaceCount.text);
                Assert.Equal("icon_3202", _wnd.imgNecklaceIcon.sprite.name);
                setItem(3201, 4);
                Assert.Equal("5/1", _wnd.texNecklaceCount.text);

                // Rank requests are counted from here so only those caused by the romance push are
                // compared.
                int ranksBefore = NPPlayer.instance.commonRankComp.requestedRankIds.Count;
                Host.receive(new GS2GC_201_060_OnUpdateRomantic(260));
                // Romance 260 is 10 past the fifth step, so the bar reads 10/50. The gain tip
                // shows 260 - 230 = 30, and rank 303 is requested once.
                Assert.Equal("10/50", _wnd.texLoveProgress.text);
                Assert.Equal("#1_add_romantic_value 30", GUIAddSceneGainTips.shown.Last());
                Assert.Equal(new long[] { 303 }, NPPlayer.instance.commonRankComp.requestedRankIds.Skip(ranksBefore));
                Host.receive(new GS2GC_201_053_OnAddBracelete(new Intimacy_BraceletInfo(79, 3000, 2)));
                Host.receive(new GS2GC_201_054_OnRemoveBracelete(78));
                Assert.Equal("2/1", _wnd.texBraceletCount.text);
                Assert.Equal("ITEM_3302", _wnd.imgBraceletIcon.sprite.name);
                Host.receive(new GS2GC_201_058_OnUpdateRewardCount(0));
                // With the reward count at 0, the reward button sends nothing.
                Assert.Empty(sent<GC2GS_201_003_ReqDrawReward>(() => ALUGUICommon.click(_wnd.btnGetIntimacyReward)));
            });
        }

        [Fact]
        public void AChosenConsortStaysForTheRunAndTheMainButtonsSendTheirRequests()
        {
            initIntimacy();
            // Clearing the saved choice to 0 makes the main window show the choose-consort button.
            HotfixAccountSettingMgr.instance.hotfixAccountSetting.setIntimacyActivitySelectConsortId(0);
            open<GUIWndIntimacyMain>(INTIMACY, "win_intimacy", null, _wnd =>
            {
                Assert.True(_wnd.btnNoChooseConsort.activeSelf);
                ALUGUICommon.click(_wnd.btnNoChooseConsort);
                GUIWndIntimacyConsortSelect select = Assert.IsType<GUIWndIntimacyConsortSelect>(NPGUIQueueMgr.instance.nodes.Last().wnd);
                // Consort 501 is listed first; its position id 3 is above 502's 2.
                Assert.Equal("c501", select.texConsortName.text);
                ALUGUICommon.click(select.btnChoose);
                // Choosing closes the select window and returns to the main window, which shows
                // the chosen consort.
                Assert.Same(_wnd, NPGUIQueueMgr.instance.nodes.Last().wnd);
                Assert.Equal(("c501", "88"), (_wnd.texConsortName.text, _wnd.texIntimacy.text));
            });

            // A new login in the same run keeps the choice.
            Host.initComponents();
            // The second reply holds only bracelet 78, so the bracelet button gives 78 to consort
            // 501.
            Host.receive(new GS2GC_201_001_RetIntimacy(0, 230, new List<Intimacy_BraceletInfo> { new Intimacy_BraceletInfo(78, 2000, 3) }, 2, new Intimacy_makeBraceletInfo(), 2));
            open<GUIWndIntimacyMain>(INTIMACY, "win_intimacy", null, _wnd =>
            {
                Assert.Equal("c501", _wnd.texConsortName.text);
                GC2GS_201_004_ReqGiveBracelete bracelet = Assert.Single(sent<GC2GS_201_004_ReqGiveBracelete>(() => ALUGUICommon.click(_wnd.btnUseBracelet)));
                Assert.Equal((78, 501), (bracelet.getId(), bracelet.getConsortId()));
                Host.receive(new GS2GC_201_004_RetGiveBracelete(0, 5));
                // The bracelet reply's 5 shows as a charm gain tip.
                Assert.Equal("#1_normal_get_item #2_charm 5", GUIAddSceneCenterTip.shown.Last());
                step(6);
                GC2GS_201_005_ReqGiveNecklace necklace = Assert.Single(sent<GC2GS_201_005_ReqGiveNecklace>(() => ALUGUICommon.click(_wnd.btnUseNecklace)));
                // The necklace button gives 3202, the necklace whose icon the main window shows.
                Assert.Equal((3202, 501), (necklace.getNecklaceId(), necklace.getConsortId()));
                Host.receive(new GS2GC_201_005_RetGiveNecklace(0, 3));
                Assert.Equal("#1_normal_get_item #2_charm 3", GUIAddSceneCenterTip.shown.Last());
                step(6);
                Assert.Single(sent<GC2GS_201_003_ReqDrawReward>(() => ALUGUICommon.click(_wnd.btnGetIntimacyReward)));
                Host.receive(new GS2GC_201_003_RetDrawReward(12));
                // A draw reply of 12 shows as an error tip.
                Assert.Equal("error 12", GUIAddSceneCenterTip.shown.Last());
                ALUGUICommon.click(_wnd.btnJewelStore);
                Assert.IsType<GUIWndIntimacyJewelStore>(NPGUIQueueMgr.instance.nodes.Last().wnd);
            });

            // A new run of the activity drops it.
            NPPlayer.instance.commonActivityComponent.getActivityInfo(1020).DtStartTime = DateTime.UnixEpoch.AddDays(1);
            Host.initComponents();
            Host.receive(new GS2GC_201_001_RetIntimacy());
            Assert.Equal(0, HotfixAccountSettingMgr.instance.hotfixAccountSetting.intimacyActivitySelectConsortId);
        }

        [Fact]
        public void ConsortsListTheRecipientFirstThenByPositionIntimacyAndId()
        {
            initIntimacy();
            // Consorts 503 to 505 join 501 and 502, and 502 is saved as the recipient.
            consort(505, 1, 99, 1);
            consort(504, 3, 40, 1);
            consort(503, 3, 40, 1);
            HotfixAccountSettingMgr.instance.hotfixAccountSetting.setIntimacyActivitySelectConsortId(502);
            open<GUIWndIntimacyConsortSelect>(INTIMACY, "win_intimacy_consort_select", null, _wnd =>
            {
                // Inactive rows are skipped, so only shown entries count, and each row is
                // identified by its icon sprite name.
                List<string> order = Enumerable.Range(0, _wnd.prefabParent.childCount).Select(_i => _wnd.prefabParent.GetChild(_i))
                    .Where(_row => _row.gameObject.activeSelf).Select(_row => _row.Find("imgConsortIcon").GetComponent<UnityEngine.UI.Image>().sprite.name).ToList();
                // Trace: 502 as recipient first, then position 3 before 2 before 1. Within
                // position 3, intimacy 40 (503, 504) comes before 10 (501), and the lower id
                // breaks the tie. Consort 505 is last despite intimacy 99, because position
                // outranks intimacy.
                Assert.Equal(new List<string> { "consort_502", "consort_503", "consort_504", "consort_501", "consort_505" }, order);
            });
        }

        /// <summary>Beads as the server lists them: jewel id and unique id pairs.</summary>
        private static List<Intimacy_nextShowJewel> beads(params (long, long)[] _jewels)
        {
            // Each bead's third value is 0.
            return _jewels.Select(_j => new Intimacy_nextShowJewel(_j.Item1, _j.Item2, 0)).ToList();
        }

        /// <summary>
        /// Jewels 3101 and 3102 held, the game window open on the bead page with its ring laid out a
        /// slot every 100 along x, and the ring filled from the jewel list reply: 3101 (unique 1),
        /// 3102 (2), 3101 (3). Returns the page once bead 1 spins in slot 2 and the server has
        /// answered the start at 9000000 ms.
        /// </summary>
        private static Transform beadPage(GUIWndIntimacyMake _wnd)
        {
            Transform page = _wnd.transParent.Find("win_intimacy_bracelet");
            // Slots are laid out every 100 along x, so slots() can read a bead's slot as its x
            // divided by 100.
            for (int i = 0; i < 8; i++)
                page.Find("posList_" + i).localPosition = new Vector3(100 * i, 0, 0);
            Host.receive(new GS2GC_201_011_RetJewelList(0, true, beads((3101, 1), (3102, 2), (3101, 3)), false));
            // Frames are stepped until the first frame that sends a start request, at most 20
            // frames. The start reply is given either way.
            for (int i = 0; i < 20 && sent<GC2GS_201_012_ReqStartMakeBracelet>(() => step()).Count == 0; i++) { }
            // The server start time 9000000 ms anchors the make times of later taps.
            Host.receive(new GS2GC_201_012_RetStartMakeBracelet(0, 9000000));
            return page;
        }

        /// <summary>The slot of each bead on the ring, in the order they came.</summary>
        private static List<int> slots(Transform _page)
        {
            Transform spawn = _page.Find("posList_5");
            // Beads spawn under slot 5's object; rounding x / 100 turns each active bead's
            // position into its slot number.
            return Enumerable.Range(0, spawn.childCount).Select(_i => spawn.GetChild(_i)).Where(_b => _b.gameObject.activeSelf)
                .Select(_b => (int)Math.Round(_b.position.x / 100)).ToList();
        }

        [Fact]
        public void TheBeadGameMakesABeadFromATapAndEndsWithTheGradeAndTheTitle()
        {
            initIntimacy();
            setItem(3101, 5);
            setItem(3102, 5);
            open<GUIWndIntimacyMake>(INTIMACY, "win_intimacy_game", null, _wnd =>
            {
                GC2GS_201_011_ReqJewelList list = Host.decode<GC2GS_201_011_ReqJewelList>(NPGSClientListener.sentPackets.Last(_p => _p.Item1 is GC2GS_201_011_ReqJewelList).Item2);
                // Opening sends the first jewel list request with the first jewel, 3101, and the
                // first-show flag set.
                Assert.Equal((3101, true), (list.getJewelId(), list.getFirstShow()));
                Transform page = beadPage(_wnd);
                // The three beads sit in slots 2, 3 and 4.
                Assert.Equal(new List<int> { 2, 3, 4 }, slots(page));

                // A tap 0.3 s into the spin makes the bead in slot 2 at the server's start plus 300 ms.
                step(3);
                GC2GS_201_006_ReqMakeBracelet make = Assert.Single(sent<GC2GS_201_006_ReqMakeBracelet>(() => ALUGUICommon.press(child(page, "btnMake"))));
                Assert.Equal(1, make.getUniqueId());
                // Three frames are 0.3 s, so the make time is 9000300, allowing 1 ms either way.
                Assert.InRange(make.getMakeTimeMs(), 9000000 + 299, 9000000 + 301);

                // Finished before the bracelet is full: the end, its popups, then a new bracelet.
                Host.receive(new GS2GC_201_006_RetMakeBracelet(0, true, 3, 15, 1, 0, false, 0, true, beads()));
                // The finished reply sets the score label to 15, then opens the end popup; the
                // grade popup follows one frame later.
                Assert.Equal("#1_score 15", child(page, "texScore").GetComponent<TextEx>().text);
                GUIWndIntimacyMakeBraceletOver over = Assert.IsType<GUIWndIntimacyMakeBraceletOver>(NPGUIQueueMgr.instance.nodes.Last().wnd);
                Assert.Equal("#1_intimacy_activity_make_bracelet_finish", over.txtContent.text);
                step();
                GUIWndIntimacyBraceletGradeReward grade = Assert.IsType<GUIWndIntimacyBraceletGradeReward>(NPGUIQueueMgr.instance.nodes.Last().wnd);
                // Grade 3 shows the S mark, and its title is bracelet_title_s.
                Assert.Equal(("#1_score 15", true), (grade.texScore.text, grade.SGo.activeSelf));
                NPGUIQueueMgr.instance.DoUIRollBackByEsc();
                GUIWndIntimacyUnlockTitle title = Assert.IsType<GUIWndIntimacyUnlockTitle>(NPGUIQueueMgr.instance.nodes.Last().wnd);
                Assert.Equal("#1_intimacy_activity_make_bracelet_title bracelet_title_s", title.texTitle.text);
                NPGUIQueueMgr.instance.DoUIRollBackByEsc();
                // Once the title popup closes, the next frame sends a jewel list request with
                // first-show cleared, and the score resets to 0.
                GC2GS_201_011_ReqJewelList again = Assert.Single(sent<GC2GS_201_011_ReqJewelList>(() => step()));
                Assert.Equal((3101, false), (again.getJewelId(), again.getFirstShow()));
                Assert.Equal("#1_score 0", child(page, "texScore").GetComponent<TextEx>().text);
            });
        }

        /// <summary>A tap on the bead ring, once the server has answered the start of this spin; the make request it sends.</summary>
        private static GC2GS_201_006_ReqMakeBracelet tap(Transform _page)
        {
            // Each tap first receives a start reply, so the make request has a server clock for
            // this spin.
            Host.receive(new GS2GC_201_012_RetStartMakeBracelet(0, 9000000));
            return Assert.Single(sent<GC2GS_201_006_ReqMakeBracelet>(() => ALUGUICommon.press(child(_page, "btnMake"))));
        }

        [Fact]
        public void ABraceletEndedOnAGradeWithoutARowSkipsItsPopupsAndStartsANewOne()
        {
            initIntimacy();
            setItem(3101, 5);
            setItem(3102, 5);
            open<GUIWndIntimacyMake>(INTIMACY, "win_intimacy_game", null, _wnd =>
            {
                Transform page = beadPage(_wnd);
                tap(page);
                Host.receive(new GS2GC_201_006_RetMakeBracelet(0, true, 9, 15, 1, 0, false, 0, true, beads()));
                // Grade 9 has no row: no grade popup after the end one, the game asks for a new bracelet's jewels.
                Assert.IsType<GUIWndIntimacyMakeBraceletOver>(NPGUIQueueMgr.instance.nodes.Last().wnd);
                // Two frames after the end popup, the game asks for the next bracelet's jewels
                // once.
                Assert.Single(sent<GC2GS_201_011_ReqJewelList>(() => step(2)));
                // The game window is back on top.
                Assert.Same(_wnd, NPGUIQueueMgr.instance.nodes.Last().wnd);
            });
        }

        [Fact]
        public void EachMadeBeadTurnsTheRingOneSlotAndATapSendsTheBeadInSlotTwo()
        {
            initIntimacy();
            setItem(3101, 5);
            setItem(3102, 5);
            open<GUIWndIntimacyMake>(INTIMACY, "win_intimacy_game", null, _wnd =>
            {
                Transform page = beadPage(_wnd);
                Assert.Equal(1, tap(page).getUniqueId());
                // An unfinished reply adds bead 4. After three frames the ring holds four beads in
                // slots 1 to 4: each bead moved down a slot, and the new one came in at 4.
                Host.receive(new GS2GC_201_006_RetMakeBracelet(0, false, 1, 1, 1, 0, false, 0, true, beads((3102, 4))));
                step(3);
                Assert.Equal(new List<int> { 1, 2, 3, 4 }, slots(page));
                // Bead 2, now in slot 2, is the one the tap sends.
                Assert.Equal(2, tap(page).getUniqueId());

                // A free jewel comes in at slot 6 and takes slot 2 first; then the ring turns on as usual.
                Host.receive(new GS2GC_201_006_RetMakeBracelet(0, false, 1, 3, 3, 0, false, 3101, true, beads((3102, 5))));
                step(5);
                Assert.Equal(new List<int> { 2, 3, 4 }, slots(page));
                Assert.Equal(3, tap(page).getUniqueId());
            });
        }

        [Fact]
        public void NecklaceCraftMakesOneAndShowsTheScoreOfTheNecklace()
        {
            initIntimacy();
            GRefdataCoreMgr.instance.general.common_batch_buy_limit = 2;
            // Consort 501 is chosen so the award's reminder names c501. The choice is reset at the
            // end of the test because the account setting outlives it.
            HotfixAccountSettingMgr.instance.hotfixAccountSetting.setIntimacyActivitySelectConsortId(501);
            setItem(3101, 3);
            open<GUIWndIntimacyMake>(INTIMACY, "win_intimacy_game", EJewelMakeTabType.NECKLACE, _wnd =>
            {
                Transform page = _wnd.transParent.Find("win_intimacy_necklace");
                // The necklace page shows necklace 3201 worth 10.
                Assert.Equal(("item_3201", "#1_score 10"), (child(page, "texNecklaceName").GetComponent<TextEx>().text, child(page, "texScore").GetComponent<TextEx>().text));
                GC2GS_201_002_ReqMakeNecklace make = Assert.Single(sent<GC2GS_201_002_ReqMakeNecklace>(() => ALUGUICommon.click(child(page, "btnBuild"))));
                // Three jewels make one necklace, below the batch limit of 2, so one is requested
                // straight away.
                Assert.Equal((1, 3101), (make.getMakeCount(), make.getId()));

                Host.receive(new GS2GC_201_002_RetMakeNecklace(0, Host.item(1, 3202, 2)));
                GUIWndCommonAward award = Assert.IsType<GUIWndCommonAward>(NPGUIQueueMgr.instance.nodes.Last().wnd);
                // Two necklaces of 3202 show as score 40.
                Assert.Equal(("#1_score 40", "#item_ITEM_3202", "#1_intimacy_activity_get_necklace_remind c501"), (award.texScore.text, award.texName.text, award.texRemind.text));
            });
            HotfixAccountSettingMgr.instance.hotfixAccountSetting.setIntimacyActivitySelectConsortId(0);
        }

        [Fact]
        public void TheNecklaceBatchMakesAsManyAsTheJewelsPayForFromTheBatchLimitOn()
        {
            // Three jewels make a necklace; from two necklaces on, the batch window makes them all.
            initIntimacy();
            GRefdataCoreMgr.instance.general.common_batch_buy_limit = 2;
            // Eight jewels pay for two necklaces (6 jewels), which reaches the limit, so the batch
            // window requests 2 in the frame after the click.
            setItem(3101, 8);
            open<GUIWndIntimacyMake>(INTIMACY, "win_intimacy_game", EJewelMakeTabType.NECKLACE, _wnd =>
            {
                GameObject build = child(_wnd.transParent.Find("win_intimacy_necklace"), "btnBuild");
                Assert.Equal(2, Assert.Single(sent<GC2GS_201_002_ReqMakeNecklace>(() => { ALUGUICommon.click(build); step(); })).getMakeCount());
                // Five jewels pay for one, below the limit, so one is sent; two jewels pay for
                // none, and nothing is sent.
                setItem(3101, 5);
                Assert.Equal(1, Assert.Single(sent<GC2GS_201_002_ReqMakeNecklace>(() => { ALUGUICommon.click(build); step(); })).getMakeCount());
                setItem(3101, 2);
                Assert.Empty(sent<GC2GS_201_002_ReqMakeNecklace>(() => { ALUGUICommon.click(build); step(); }));
            });
        }

        [Fact]
        public void TheBraceletInMakingComesBackAndTheFinishButtonEndsItByHand()
        {
            initIntimacy();
            setItem(3101, 5);
            setItem(3102, 5);
            // A bracelet in making is pushed before the window opens: score 12, with one jewel,
            // 3102, already placed.
            Host.receive(new GS2GC_201_050_OnUpdateMakeBracelete(new Intimacy_makeBraceletInfo(2, 12, new List<long> { 3102 })));
            open<GUIWndIntimacyMake>(INTIMACY, "win_intimacy_game", null, _wnd =>
            {
                Transform page = beadPage(_wnd);
                // One jewel of the bracelet's 5 is placed, and its image fills the first progress
                // slot.
                Assert.Equal(("#1_score 12", "#1_{0}/{1} 1 5"), (child(page, "texScore").GetComponent<TextEx>().text, child(page, "texCount").GetComponent<TextEx>().text));
                Assert.Equal("ITEM_3102", child(page, "progressImgList_0").GetComponent<UnityEngine.UI.Image>().sprite.name);

                Assert.Single(sent<GC2GS_201_013_ReqEndMakeBracelet>(() => ALUGUICommon.click(child(page, "btnFinishMake"))));
                Host.receive(new GS2GC_201_013_RetEndMakeBracelet(0, 3, 16, 1, 4));
                Assert.IsType<GUIWndIntimacyMakeBraceletOver>(NPGUIQueueMgr.instance.nodes.Last().wnd);
                step();
                GUIWndIntimacyBraceletGradeReward grade = Assert.IsType<GUIWndIntimacyBraceletGradeReward>(NPGUIQueueMgr.instance.nodes.Last().wnd);
                // The end reply's 16 is the score. Its 1 and 4 fill the extra-score line.
                Assert.Equal(("#1_score 16", "#1_intimacy_activity_extra_score_grade 1 4"), (grade.texScore.text, grade.texExtScore.text));
                NPGUIQueueMgr.instance.DoUIRollBackByEsc();
                // The two rollbacks close the grade popup and the title popup that follows it.
                NPGUIQueueMgr.instance.DoUIRollBackByEsc();

                // The title of the grade just made.
                ALUGUICommon.click(child(page, "btnMasterDetail"));
                GUIWndIntimacyTitleDetail detail = Assert.IsType<GUIWndIntimacyTitleDetail>(NPGUIQueueMgr.instance.nodes.Last().wnd);
                // Grade 3 from the end reply maps to bracelet_title_s, the same title grade 3 gave
                // in the bead game test.
                Assert.Equal(("bracelet_title_s", "bracelet_title_s_desc"), (detail.texTitle.text, detail.texDesc.text));
            });
        }

        [Fact]
        public void HeldJewelsMarkTheIntimacyEntranceWhileActivity22035Runs()
        {
            _ARedTipNode entrance = RefdataRedTipMgr.instance.getNodeByRefRedTipId((long)EREFDATAREDTIPID.INTIMACY_ENTRANCE_HAVE_JEWEL);
            // The tag is zeroed so the assertion sees only what this init sets.
            entrance.tag = 0;
            setItem(3101, 2);
            NPPlayer.instance.commonActivityComponent.setActivityStatus(22035, EActivityStatus.START);
            initIntimacy();
            // With jewels held while activity 22035 runs, the entrance is tagged with the current
            // time in seconds. The assertion assumes the init and the check fall in the same
            // second.
            Assert.Equal(TimeUtil.getTimeStampSec(), entrance.tag);

            // Once it has ended the entrance is marked read, not tagged.
            (entrance.tag, entrance.isRead) = (0, false);
            NPPlayer.instance.commonActivityComponent.getActivityInfo(22035).ActivityStatus = EActivityStatus.END;
            Host.initComponents();
            Host.receive(new GS2GC_201_001_RetIntimacy());
            // Once the activity has ended, the tag stays 0 and the node is marked read.
            Assert.Equal((0, true), (entrance.tag, entrance.isRead));
            // The activity is set running again for other tests that use the same info.
            NPPlayer.instance.commonActivityComponent.getActivityInfo(22035).ActivityStatus = EActivityStatus.START;
        }

        [Fact]
        public void TheJewelStoreEffectOpensItsWindowUnlessTheActivityHasEnded()
        {
            Host.initHotfix();
            int before = NPGUIQueueMgr.instance.nodes.Count;
            NPPlayer.instance.commonActivityComponent.setActivityStatus(1020, EActivityStatus.END);
            HotfixPlayerEffect_OPEN_JEWEL_STORE.dealEffect("");
            // With activity 1020 ended, the effect shows the activity-over tip and opens no
            // window; the queue depth is unchanged.
            Assert.Equal(("#1_activity_is_over", before), (GUIAddSceneCenterTip.shown.Last(), NPGUIQueueMgr.instance.nodes.Count));

            NPPlayer.instance.commonActivityComponent.setActivityStatus(1020, EActivityStatus.START);
            HotfixPlayerEffect_OPEN_JEWEL_STORE.dealEffect("");
            Assert.IsType<GUIWndIntimacyJewelStore>(NPGUIQueueMgr.instance.nodes.Last().wnd);
            // The store window opened while the activity runs is closed again so later tests start
            // from the same depth.
            NPGUIQueueMgr.instance.DoUIRollBackByEsc();
        }
    }
}

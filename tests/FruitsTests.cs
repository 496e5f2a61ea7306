/*
 * Drives the cut-fruit activity end to end. The constructor resets the components, starts activity
 * 14, sets energy and answers the init and platter-list requests, so every test starts from the
 * same plate, bag, money and platters. Helpers open windows through the UI queue, read private
 * fields by reflection, build packets and step the task clock; Dispose rolls the queue back until
 * it is empty so no window carries into the next test. Tests feed server packets with
 * Host.receive, capture outgoing packets with Host.sent, decode them with Host.requests and read
 * shown text with Host.labels.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using ALBasicProtocolPack;
using ALPackage;
using CommonEnum;
using FENTEDOR;
using FENTEDOR.Hotfix;
using Hotfix.GC2GS.p207_FruitOp;
using Hotfix.GS2GC.p207_FruitOp;
using Hotfix.HotfixCommon;
using UnityEngine;
using Xunit;

namespace Hotfix.Tests
{
    /// <summary>
    /// Cut fruit (207, activity 14): packets through the dispatcher, the festival windows through the
    /// queue, buttons by click, the game's flight by the knife's per-frame report (the stand-in plays
    /// no clip, so the test moves the knife where the clip would), time by the host clock.
    /// </summary>
    [Collection("Host")]
    public class FruitsTests : IDisposable
    {
        /// <summary>
        /// Every window opened through open() is taken from this bundle; GAME is the object name of
        /// the game window in it.
        /// </summary>
        private const string FESTIVAL = "gui/act/festival.unity3d";
        private const string GAME = "win_activity_festival_gather_cut_fruit_game";

        /// <summary>
        /// Read through ModelUtil on each use rather than held in a field, so it is always the
        /// component current after the latest Host.initComponents.
        /// </summary>
        private static ActivityGeneralFruitsComponent comp { get { return ModelUtil.generalFruitComponent; } }

        /// <summary>Init answered: plate 1 holds fruits 1,2,3; the bag 5,3,0,2 of fruits 1-4; 120 fruit money; two platters; 5/10 energy.</summary>
        public FruitsTests()
        {
            // xUnit builds a new instance per test, so this reset and setup run before every test.
            Host.initComponents();
            NPPlayer.instance.commonActivityComponent.setActivityStatus(14, EActivityStatus.START);
            NPPlayer.instance.lazyCdComp.setCount(2001, 0, 5, 10);
            // The ref is added only when absent, so repeated construction across tests registers
            // id 2001 once.
            if (null == GRefdataCoreMgr.instance.lazyCdRefCore.getRef(2001, true))
                GRefdataCoreMgr.instance.lazyCdRefCore.addRef(new PlayerLazyCDRefObj { id = 2001, transName = "energy" });
            // The leading 0 is the result field. Fruit 3 is in the bag with a count of 0, which is
            // why the sell window lists rows only for fruits 1, 2 and 4.
            Host.receive(new GS2GC_207_001_RetFruitInit(0, 1, new List<int> { 1, 2, 3 }, nums(1, 5, 2, 3, 3, 0, 4, 2), 120));
            // Platter 1 needs two of fruit 1 and one of fruit 2; with the bag's 5 and 3 it can be
            // made min(5/2, 3/1) = 2 times, the limit the make bar stops at. The last field is the
            // made count, 0 and 1.
            Host.receive(new GS2GC_207_007_RetExchangePlateList(90000, new List<Fruit_ExchangePlate> { new Fruit_ExchangePlate(1, nums(1, 2, 2, 1), 0), new Fruit_ExchangePlate(2, nums(3, 1, 4, 1), 1) }));
        }

        public void Dispose()
        {
            // Each Esc rollback closes the top window, so looping until empty also closes windows
            // stacked on top, such as the level-up, buy or energy shop windows.
            while (NPGUIQueueMgr.instance.nodes.Count > 0)
                NPGUIQueueMgr.instance.DoUIRollBackByEsc();
        }

        /// <summary>
        /// The arguments are read as id and count pairs: nums(1, 5, 2, 3) gives fruit 1 with 5 and
        /// fruit 2 with 3. The argument count must be even or the last pair reads past the end.
        /// </summary>
        private static List<Fruit_Num> nums(params int[] _idNum)
        {
            List<Fruit_Num> list = new List<Fruit_Num>();
            for (int i = 0; i < _idNum.Length; i += 2)
                list.Add(new Fruit_Num(_idNum[i], _idNum[i + 1]));
            return list;
        }

        /// <summary>
        /// Relies on AddNode appending the node and building its window at once; the cast throws
        /// when the object is a different window type.
        /// </summary>
        private static T open<T>(string _objName, object _param = null) where T : NPGGUIWndCustom
        {
            NPGUIQueueMgr.instance.AddNode(new NPGGUICustomWndQueueNode(FESTIVAL, _objName, EALUIWndLayer.NORMAL, _param));
            return (T)NPGUIQueueMgr.instance.nodes.Last().wnd;
        }

        private static T field<T>(object _obj, string _name)
        {
            // NonPublic instance lookup finds fields declared on the runtime type but not private
            // fields of its base classes; a wrong name gives null and a NullReferenceException.
            return (T)_obj.GetType().GetField(_name, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(_obj);
        }

        /// <summary>A player as the server writes one.</summary>
        private static Common.Common_PlayerBaseInfo friend(string _name)
        {
            // The values are written in the order ReadUnzipBuf reads them, an id of 77 and the
            // name first, in a 64-byte buffer sized for the short names used here.
            ALProtocolBuf buf = ALProtocolBuf.allocate(64);
            buf.putLong(77); buf.putString(_name); buf.putLong(3); buf.putLong(0); buf.putInt(2);
            // Rewinding is needed because the writes leave the position at the end, where reading
            // would start.
            buf.setPosition(0);
            Common.Common_PlayerBaseInfo info = new Common.Common_PlayerBaseInfo();
            info.ReadUnzipBuf(buf, -1);
            return info;
        }

        private static void setItem(EItemType _type, long _id, long _count)
        {
            // Adds the difference to the wanted count, so the bag ends at exactly _count; a lower
            // target passes a negative amount, which is how tests reset an item to 0 at their end.
            NPPlayer.instance.bagComp.addItem(_type, _id, _count - NPGCommon.getItemCount(_type, _id));
        }

        private static void step(int _times, float _seconds)
        {
            // Runs _times separate frames of _seconds each, so step(10, 1f) is ten one-second
            // frames, not one ten-second frame; per-frame timers and the slow-frame check see each
            // frame on its own.
            for (int i = 0; i < _times; i++)
                ALMonoTaskMgr.instance.step(_seconds);
        }

        private static GGUIWndknife knife(GGUIWndCutFruitGame _game)
        {
            // The knife in flight is the list entry at the current knife id, so it follows any
            // carousel turn made before launch.
            return field<GGUIWndknife[]>(_game, "_m_lKnifeWndList")[(int)field<long>(_game, "_m_iNowKnifeId")];
        }

        /// <summary>Places the plate's fruits (the prefab's layout) at x = 0, 100, 200 and y = 200.</summary>
        private static GGUIWndFruit[] layFruits(GGUIWndCutFruitGame _game)
        {
            // Set on every launch, after the frame step, so the hit checks measure against these
            // fixed points whatever the window laid out.
            GGUIWndFruit[] fruits = field<GGUIWndFruit[]>(field<GGUIWndFruitPlate>(_game, "_m_wFruitPlate"), "_m_lFruitWndList");
            for (int i = 0; i < fruits.Length; i++)
                fruits[i].go.transform.position = new Vector3(100 * i, 200, 0);
            return fruits;
        }

        /// <summary>One frame of the flight as the knife's clip makes it: the knife at (x, y), then its per-frame report.</summary>
        private static void fly(GGUIWndknife _knife, float _x, float _y)
        {
            // The position must be moved before the report, since OnKnifeFly reads the transform
            // it is given; reversing the order would test the previous point.
            _knife.go.transform.position = new Vector3(_x, _y, 0);
            _knife.OnKnifeFly(_knife.go.transform);
        }

        /// <summary>Opens the game at a frame time of _frame, launches, flies the knife through _path and lets the flight end: the hit request.</summary>
        private static GC2GS_207_002_ReqHitFruit launch(GGUIWndCutFruitGame _game, float _frame, params Vector2[] _path)
        {
            // This frame length is what the game sees at launch; 0.1 s here is what makes the
            // slow-frame test sweep the path between points.
            ALMonoTaskMgr.instance.step(_frame);
            layFruits(_game);
            // Only packets from the click, the flight and the closing 0.02 s step are captured;
            // that step ends the flight so the hit request goes out. Last() fails the test when no
            // hit request was sent.
            List<byte[]> sent = Host.sent(() =>
            {
                ALUGUICommon.click(_game.btnKnifeLaunch);
                foreach (Vector2 point in _path)
                    fly(knife(_game), point.x, point.y);
                ALMonoTaskMgr.instance.step(0.02f);
            });
            return Host.requests<GC2GS_207_002_ReqHitFruit>(sent).Last();
        }

        // ---- the component ----

        [Fact]
        public void InitAsksPlateAndPlattersAndIsDoneWhenBothReplied()
        {
            // initComponents runs again inside Host.sent to capture its requests, which undoes the
            // constructor's replies until the replies below arrive.
            List<byte[]> sent = Host.sent(() => Host.initComponents());

            // Byte 0 of a sent packet is the group and byte 1 the message in it, so the init
            // requests are 207/1 then 207/7.
            Assert.Equal(new[] { 1, 7 }, sent.Where(_p => _p[0] == 207).Select(_p => (int)_p[1]));
            Host.receive(new GS2GC_207_001_RetFruitInit(0, 2, new List<int> { 1, 2, 3, 4 }, nums(1, 6), 40));
            // The plate reply alone is not enough; isInited turns true only once the platter list
            // has been received too.
            Assert.False(comp.isInited);
            Host.receive(new GS2GC_207_007_RetExchangePlateList(1000, new List<Fruit_ExchangePlate>()));

            Assert.True(comp.isInited);
            Assert.Equal(2, comp.getFruitPlateInfo().fruitsPlateRefObj.id);
            Assert.Equal(6, comp.getFruitNumNowById(1));
            Assert.Equal(40, comp.getMoney());
        }

        [Fact]
        public void EachReplyAndPushReachesItsListener()
        {
            Fruit_ExchangePlate made = new Fruit_ExchangePlate(1, nums(1, 2, 2, 1), 1);
            // Each case pairs a packet with the listener id it must reach and a check on the
            // listener's first argument or on the component. For 207_054 the argument is 30, the
            // rise from the constructor's 120 fruit money to 150.
            var cases = new (_IALProtocolStructure packet, int id, Func<object, bool> payload)[]
            {
                (new GS2GC_207_002_RetHitFruit(0, 1, 1, 5, 0), (int)EFruitOp2C.RetHitFruit, _p => _p is GS2GC_207_002_RetHitFruit),
                (new GS2GC_207_003_RetExchangePlate(0, 1), HotfixMsgType.GENERAL_FRUIT_RET_EXCHANGE_PLATE, _p => _p is GS2GC_207_003_RetExchangePlate),
                (new GS2GC_207_004_RetShopItemList(), (int)EGame2GUIMsg.FruitShopItems, _p => _p is GS2GC_207_004_RetShopItemList),
                (new GS2GC_207_005_RetBuyFruit(0, 9, 1), 7009, _p => _p is GS2GC_207_005_RetBuyFruit),
                (new GS2GC_207_006_RetSellFruit(0), (int)EGame2GUIMsg.SellFruit, _p => _p is GS2GC_207_006_RetSellFruit),
                (new GS2GC_207_007_RetExchangePlateList(1000, new List<Fruit_ExchangePlate>()), (int)EMsgFruitId.em_msg_fruit_platter_info_change, _p => _p is GS2GC_207_007_RetExchangePlateList),
                (new GS2GC_207_009_RetExchangeKeepsake(0), 7012, _p => _p == null),
                (new GS2GC_207_050_OnUpdateOneFruit(new Fruit_Num(2, 9)), 7003, _p => comp.getFruitNumNowById(2) == 9),
                (new GS2GC_207_051_OnNewFruitPlate(2, new List<int> { 1, 1, 2, 2 }), (int)EFruitOp2C.NewFruitPlate, _p => comp.getFruitPlateInfo().fruitsPlateRefObj.id == 2),
                (new GS2GC_207_053_OnUpdateReaminFruit(new List<int> { 0, 1, 0, 2 }), (int)EFruitOp2C.UpdateReminFruit, _p => comp.getFruitPlateInfo().fruitsList.SequenceEqual(new[] { 0, 1, 0, 2 })),
                (new GS2GC_207_054_OnFruitMoneyChged(150), 7007, _p => (int)_p == 30 && comp.getMoney() == 150),
                (new GS2GC_207_055_OnFriendScoreNotify(friend("Bo"), 10), (int)EFruitOp2C.OnFriendScoreNotify, _p => _p is GS2GC_207_055_OnFriendScoreNotify),
                (new GS2GC_207_056_OnExchangeChg(made), (int)EMsgFruitId.em_msg_fruit_platter_count_change, _p => ((FruitPlateExchangeInfo)_p).exchangeCount == 1 && comp.getPlateExchangeInfo(1).exchangeCount == 1),
            };
            foreach (var c in cases)
            {
                // Host.receive must report the packet as handled, and the listener must fire
                // exactly once; the packet's type name labels a failing case.
                List<object[]> got = Host.listen(c.id, () => Assert.True(Host.receive(c.packet), c.packet.GetType().Name));
                object[] args = Assert.Single(got);
                // A listener fired with no arguments passes null to the check, which is what the
                // keepsake case expects.
                Assert.True(c.payload(args?.Length > 0 ? args[0] : null), c.packet.GetType().Name);
            }
        }

        [Fact]
        public void TimersLightFullEnergyAndAskPlattersAgainOncePastTheDeadline()
        {
            // Energy is put at its maximum, 10 of 10, so within ten one-second frames the entrance
            // red tip count reaches 1.
            NPPlayer.instance.lazyCdComp.setCount(2001, 0, 10, 10);
            step(10, 1f);
            Assert.Equal(1, RefdataRedTipMgr.instance.getNodeByRefRedTipId((int)ERedTipId.FRUITS_ENTRENCE_ICON).count);

            // Across 90 more one-second frames exactly one platter-list request, 207/7, goes out,
            // not one per frame.
            List<byte[]> sent = Host.sent(() => step(90, 1f));

            Assert.Single(sent, _p => _p[0] == 207 && _p[1] == 7);
        }

        // ---- the game ----

        [Fact]
        public void GameShowsPlateKnifeEnergyScoreBagAndFriendAhead()
        {
            NPPlayer.instance.lazyCdComp.setCount(2001, 0, 3, 10);
            // Fruit money item 14 at 420 is what the score label shows.
            setItem(EItemType.FruitMoney, 14, 420);
            GGUIWndCutFruitGame game = null;
            List<byte[]> sent = null;
            // labels wraps sent, so the text and the packets come from the same opening and its
            // first second of frames.
            Dictionary<string, string> shown = Host.labels(() => sent = Host.sent(() =>
            {
                game = open<GGUIWndCutFruitGame>(GAME);
                ALMonoTaskMgr.instance.step(1f);
            }));
            // The friend has 500 against the player's 420, so the gap shown is 500 − 420 = 80.
            Dictionary<string, string> ahead = Host.labels(() => Host.receive(new GS2GC_207_055_OnFriendScoreNotify(friend("Mei"), 500)));

            // Three uncut fruits match plate 1's three fruits from the constructor.
            Assert.Equal(3, field<GGUIWndFruit[]>(field<GGUIWndFruitPlate>(game, "_m_wFruitPlate"), "_m_lFruitWndList").Count(_f => !_f.fruitBeCut));
            Assert.True(game.btnKnifeLaunch.activeSelf);
            Assert.Equal("1", shown["txtKnifeCostEnergy"]);
            Assert.Equal("3/10", shown["txtEnergy"]);
            Assert.Equal("#1_current_score 420", shown["txtTotelScore"]);
            Assert.Equal("fruits_stage_1", shown["txtPlateLevel"]);
            Assert.Single(sent, _p => _p[0] == 207 && _p[1] == 8);
            Assert.Equal("Mei", ahead["txtFriendName"]);
            Assert.Equal("#1_festival_fruit_score_exceed_friend_tip 80", ahead["txtBehindFriendScore"]);
        }

        [Fact]
        public void FlightSendsTheFruitItCutAndTheReplyReenablesLaunch()
        {
            GGUIWndCutFruitGame game = open<GGUIWndCutFruitGame>(GAME);

            // The knife rises along x = 100: (100, 190) is 10 from fruit 1 and within reach, while
            // (100, 0) and (100, 400) are 200 or more from every fruit, so only index 1 is sent.
            GC2GS_207_002_ReqHitFruit hit = launch(game, 0.02f, new Vector2(100, 0), new Vector2(100, 190), new Vector2(100, 400));

            Assert.Equal(1, hit.getKnifeType());
            Assert.Equal(new[] { 1 }, hit.getFruitIndexList());
            // While the hit is pending the game marks 207/2 for reconnection and hides the launch
            // button.
            Assert.Equal("207/2", MGGame.instance.reconnecting);
            Assert.False(game.btnKnifeLaunch.activeSelf);
            // The reply brings launch back and shows its fourth field, 15, as the gain.
            Host.receive(new GS2GC_207_002_RetHitFruit(0, 1, 1, 15, 0));
            Assert.True(game.btnKnifeLaunch.activeSelf);
            Assert.Contains("#1_add_source 15", GUIAddSceneGainTips.shown);
        }

        [Fact]
        public void KnivesTurnRightAndLeftAroundTheCarousel()
        {
            GGUIWndCutFruitGame game = open<GGUIWndCutFruitGame>(GAME);

            // The first knife costs 1; one right turn gives the knife costing 2, and two left
            // turns from there wrap past the first knife to the one costing 3, knife type 3. The
            // frame steps let each turn finish before the cost is read.
            ALUGUICommon.click(game.btnRightChgKnife);
            step(5, 0.1f);
            Assert.Equal("2", game.txtKnifeCostEnergy.text);
            ALUGUICommon.click(game.btnLeftChgKnife);
            ALUGUICommon.click(game.btnLeftChgKnife);
            step(12, 0.1f);

            Assert.Equal("3", game.txtKnifeCostEnergy.text);
            // A launch with no flight path still sends a hit request, carrying the selected knife
            // type.
            Assert.Equal(3, launch(game, 0.02f).getKnifeType());
        }

        [Fact]
        public void NewPlateOfAHigherStageOpensLevelUpAndRedrawsWhenItCloses()
        {
            GGUIWndCutFruitGame game = open<GGUIWndCutFruitGame>(GAME);

            // Plate 2 is a higher stage than plate 1, so its arrival opens the level-up window on
            // top of the game.
            Dictionary<string, string> levelUp = Host.labels(() => Host.receive(new GS2GC_207_051_OnNewFruitPlate(2, new List<int> { 1, 2, 3, 4 })));
            Assert.IsType<GGUIWndFruitPlateLevelUp>(NPGUIQueueMgr.instance.nodes.Last().wnd);
            // Closing the level-up window makes the game redraw with stage 2 and four uncut
            // fruits.
            Dictionary<string, string> redrawn = Host.labels(() => NPGUIQueueMgr.instance.DoUIRollBackByEsc());

            Assert.Equal("#1_festival_fruit_plate_levelup_congratulation_tips fruits_stage_2", levelUp["txt_showInfo"]);
            Assert.Equal("fruits_stage_2", redrawn["txtPlateLevel"]);
            Assert.Equal(4, field<GGUIWndFruit[]>(field<GGUIWndFruitPlate>(game, "_m_wFruitPlate"), "_m_lFruitWndList").Count(_f => !_f.fruitBeCut));
        }

        // ---- the hit test and the game's rules ----

        [Fact]
        public void AHitIsADistanceWithinKnifeAndFruitRange()
        {
            GGUIWndCutFruitGame game = open<GGUIWndCutFruitGame>(GAME);

            // knife 20 + fruit 30: fruit 0 at 50 is cut, fruit 1 at 50.5 is not
            GC2GS_207_002_ReqHitFruit hit = launch(game, 0.02f, new Vector2(30, 240), new Vector2(100, 149.5f));

            // Fruit 0 at (0, 200) is √(30² + 40²) = 50 from (30, 240); fruit 1 at (100, 200) is
            // 50.5 from (100, 149.5). A distance of exactly 50 still cuts, so the limit is
            // inclusive.
            Assert.Equal(new[] { 0 }, hit.getFruitIndexList());
        }

        [Fact]
        public void ASlowFrameSweepsTheKnifePathAndOneOverASecondAbortsTheRound()
        {
            GGUIWndCutFruitGame game = open<GGUIWndCutFruitGame>(GAME);

            // At 0.02 s only the two reported points count, 700 and 300 from fruit 2, so nothing
            // is cut. At 0.1 s the segment between them is swept through (200, 200) and index 2 is
            // cut; fruit 1 stays 100 off the line.
            Assert.Empty(launch(game, 0.02f, new Vector2(200, -500), new Vector2(200, 500)).getFruitIndexList());
            // A reply is needed between the launches to bring the launch button back.
            Host.receive(new GS2GC_207_002_RetHitFruit(0, 0, 0, 0, 0));
            Assert.Equal(new[] { 2 }, launch(game, 0.1f, new Vector2(200, -500), new Vector2(200, 500)).getFruitIndexList());

            Host.receive(new GS2GC_207_002_RetHitFruit(0, 1, 1, 5, 0));
            // A 1.5 s frame, over one second, aborts the next round: no 207/2 request, launch
            // stays available, and the low-frame tip is shown.
            ALMonoTaskMgr.instance.step(1.5f);
            List<byte[]> sent = Host.sent(() =>
            {
                ALUGUICommon.click(game.btnKnifeLaunch);
                fly(knife(game), 100, 200);
                step(3, 0.02f);
            });
            Assert.DoesNotContain(sent, _p => _p[0] == 207 && _p[1] == 2);
            Assert.True(game.btnKnifeLaunch.activeSelf);
            Assert.Equal("#1_cut_fruit_low_frame_tip", MesMgr.instance.shown.Last().text);
            // Button 0 of that tip closes the game window itself.
            MesMgr.instance.click(0);
            Assert.DoesNotContain(NPGUIQueueMgr.instance.nodes, _n => _n.wnd == game);
        }

        [Fact]
        public void OneCutShowsForTheWholePlateAndComboFromTheSecondHitInARow()
        {
            GGUIWndCutFruitGame game = open<GGUIWndCutFruitGame>(GAME);

            // As the labels show, a second field of 1 gives no combo and 2 gives combo 2; a third
            // field of 3, all of plate 1's fruits, shows the one-cut text and 2 does not.
            Dictionary<string, string> plain = Host.labels(() => Host.receive(new GS2GC_207_002_RetHitFruit(0, 1, 2, 10, 0)));
            Assert.False(game.txtOneCutShow.gameObject.activeSelf);
            Dictionary<string, string> both = Host.labels(() => Host.receive(new GS2GC_207_002_RetHitFruit(0, 2, 3, 30, 0)));

            Assert.False(plain.ContainsKey("txtContinueCut"));
            Assert.True(game.txtOneCutShow.gameObject.activeSelf);
            Assert.Equal("#1_festival_fruit_cut_combo 2", both["txtContinueCut"]);
        }

        [Fact]
        public void TooLittleEnergyOpensTheEnergyShopInsteadOfLaunching()
        {
            // With 0 energy the launch cost cannot be paid, so the click opens the energy shop and
            // sends no 207/2.
            NPPlayer.instance.lazyCdComp.setCount(2001, 0, 0, 10);
            GGUIWndCutFruitGame game = open<GGUIWndCutFruitGame>(GAME);

            List<byte[]> sent = Host.sent(() => { ALUGUICommon.click(game.btnKnifeLaunch); step(2, 0.02f); });

            Assert.IsType<GGUIWndEnergyBuy>(NPGUIQueueMgr.instance.nodes.Last().wnd);
            Assert.DoesNotContain(sent, _p => _p[0] == 207 && _p[1] == 2);
            Assert.True(game.btnKnifeLaunch.activeSelf);
        }

        [Fact]
        public void AHitErrorShowsTheErrorTipAndReachesNoGame()
        {
            GGUIWndCutFruitGame game = open<GGUIWndCutFruitGame>(GAME);
            launch(game, 0.02f);

            // A reply with error 5 reaches no hit listener; the tip shows the code, and launch
            // stays hidden because no successful reply restored it.
            Assert.Empty(Host.listen((int)MSG_HOTFIX_TYPE.FRUIT_HIT_FRUIT, () => Host.receive(new GS2GC_207_002_RetHitFruit(5, 0, 0, 0, 0))));

            Assert.Equal("error 5", GUIAddSceneCenterTip.shown.Last());
            Assert.False(game.btnKnifeLaunch.activeSelf);
        }

        // ---- the other windows ----

        [Fact]
        public void EnergyShopOpensOnTheBagTabAndUsesAnEnergyItem()
        {
            setItem(EItemType.FRUIT_ENERGY, 9001, 2);
            // The use ref is added on each run of this test; its option list carries the
            // FRUIT_ENERGY cost item for 2001.
            GRefdataCoreMgr.instance.bagItemUseCore.addRef(new BagItemUseRefObj { id = 9001, option_item_list = new List<CommonCostItem> { CommonCostItem.readFromStr("FRUIT_ENERGY:2001:1") } });
            GGUIWndEnergyBuy shop = open<GGUIWndEnergyBuy>("win_activity_festival_gather_cut_fruit_buy");

            // Exactly one bag row is listed for the one energy item; using it records item 9001
            // used once.
            GGUIWndEnergyBagItem row = Assert.Single(field<List<GGUIWndEnergyBagItem>>(shop, "_m_wEnergyBagItemWndList"));
            ALUGUICommon.click(row.btnUse);

            Assert.True(shop.bagTabShow.activeSelf);
            Assert.Equal(Tuple.Create(9001L, 1L), NPPlayer.instance.bagComp.usedItems.Last());
            // Reset to 0 so later tests find no energy item in the bag.
            setItem(EItemType.FRUIT_ENERGY, 9001, 0);
        }

        [Fact]
        public void PlatterListsRecipesAndTheMakeBarSendsTheAmount()
        {
            GUIWndFruitPlatter platter = null;
            Dictionary<string, string> shown = Host.labels(() => { platter = open<GUIWndFruitPlatter>("win_activity_festival_gather_cut_fruit_make"); ALMonoTaskMgr.instance.step(0.02f); });
            GUIWndFruitPlatterMakeBar bar = field<GUIWndFruitPlatterMakeBar>(platter, "_m_fruitPlatterMakeBar");

            // Plus twice: the bar stops at the 2 that the bag makes.
            List<byte[]> sent = Host.sent(() => { ALUGUICommon.click(bar.rightBtn); ALUGUICommon.click(bar.rightBtn); ALMonoTaskMgr.instance.step(0.02f); ALUGUICommon.click(bar.makeButton); });

            Assert.Equal("fruit_platter_make_desc 3 5", shown["makeDesc"]);
            Assert.Equal(new[] { "fruit_platter_name_1", "fruit_platter_name_2" }, field<List<GUIWndFruitPlatterItem>>(platter, "_m_fruitPlatterItemList").Select(_i => _i.fruitPlateExchangeInfo.freshFruitPlatter.name));
            // The make request carries platter 1, the first listed, and the amount the bar stopped
            // at.
            GC2GS_207_003_ReqExchangePlate make = Host.requests<GC2GS_207_003_ReqExchangePlate>(sent).Last();
            Assert.Equal(1, make.getPlateId());
            Assert.Equal(2, make.getNum());
        }

        [Fact]
        public void SellSendsTheSelectedFruitAndItsTotalFollowsTheRows()
        {
            GUIWndFruitsell sell = open<GUIWndFruitsell>("win_activity_festival_gather_cut_fruit_sell");
            List<GUIWndFruitSellItem> rows = field<List<GUIWndFruitSellItem>>(sell, "_m_wFruitItemWndList");
            // Rows are built only for fruits the bag holds, so fruit 3 with count 0 gets none.
            Assert.Equal(new long[] { 1, 2, 4 }, rows.Select(_r => _r.fruitId));

            // Two adds on fruit 1 and one on fruit 2 give a total of 3.
            ALUGUICommon.click(rows[0].btn_add); ALMonoTaskMgr.instance.step(0.15f);
            ALUGUICommon.click(rows[0].btn_add); ALUGUICommon.click(rows[1].btn_add);
            ALMonoTaskMgr.instance.step(0.15f);
            Assert.Equal("3", sell.txtSellMoney.text);
            // Updating fruit 1 while it is selected clears that row's selection: the total falls
            // from 3 to 1 and the sell request carries only 2:1.
            Host.receive(new GS2GC_207_050_OnUpdateOneFruit(new Fruit_Num(1, 4)));
            Assert.Equal("1", sell.txtSellMoney.text);
            List<byte[]> sent = Host.sent(() => ALUGUICommon.click(sell.btnSell));

            GC2GS_207_006_ReqSellFruit req207 = Host.requests<GC2GS_207_006_ReqSellFruit>(sent).Last();
            Assert.Equal(new[] { "2:1" }, req207.getFruits().Select(_f => _f.getFruitId() + ":" + _f.getNum()));
        }

        [Fact]
        public void AFruitThatComesInWhileSellIsOpenGetsARowAndSells()
        {
            GUIWndFruitsell sell = open<GUIWndFruitsell>("win_activity_festival_gather_cut_fruit_sell");

            // Fruit 3 rises from 0 to 2 while the window is open, so a row is added for it and can
            // be sold.
            Host.receive(new GS2GC_207_050_OnUpdateOneFruit(new Fruit_Num(3, 2)));
            GUIWndFruitSellItem row = Assert.Single(field<List<GUIWndFruitSellItem>>(sell, "_m_wFruitItemWndList"), _r => _r.fruitId == 3);
            ALUGUICommon.click(row.btn_add); ALMonoTaskMgr.instance.step(0.15f);
            List<byte[]> sent = Host.sent(() => ALUGUICommon.click(sell.btnSell));

            Assert.Equal(new[] { "3:1" }, Host.requests<GC2GS_207_006_ReqSellFruit>(sent).Last().getFruits().Select(_f => _f.getFruitId() + ":" + _f.getNum()));
        }

        [Fact]
        public void BusinessPagesOffersFiltersThemAndBuysOne()
        {
            GUIWndFruitBusiness business = null;
            List<byte[]> sent = Host.sent(() => business = open<GUIWndFruitBusiness>("win_activity_festival_gather_cut_fruit_business"));
            GC2GS_207_004_ReqShopItemList first = Host.requests<GC2GS_207_004_ReqShopItemList>(sent).Last();
            // Opening the market asks for the first page: fruit 0 for no filter, last key 0 and 50
            // entries.
            Assert.Equal(new long[] { 0, 0, 50 }, new long[] { first.getFruidId(), first.getLastKey(), first.getCount() });
            Host.receive(new GS2GC_207_004_RetShopItemList(new List<Fruit_shopItem> { new Fruit_shopItem(501, 1, 4, 88, "Ann"), new Fruit_shopItem(502, 2, 6, 89, "Bo") }));

            // Filter tab 2 sends a new page request for fruit 2.
            List<byte[]> filtered = Host.sent(() => ALUGUICommon.click(business.monoFilterTabList[2].gameObject));
            Assert.Equal(2, Host.requests<GC2GS_207_004_ReqShopItemList>(filtered).Last().getFruidId());
            Host.receive(new GS2GC_207_004_RetShopItemList(new List<Fruit_shopItem> { new Fruit_shopItem(502, 2, 6, 89, "Bo") }));
            // Clicking the only filtered offer opens the buy window for offer 502, and buying
            // sends a count of 1.
            ALUGUICommon.click(field<List<GUIWndFruitBusinessItem>>(business, "_m_lItemGroupList")[0].btnFruit);
            GUIWndFruitBuy buy = (GUIWndFruitBuy)NPGUIQueueMgr.instance.nodes.Last().wnd;
            List<byte[]> bought = Host.sent(() => ALUGUICommon.click(buy.btnBuy));
            GC2GS_207_005_ReqBuyFruit buyReq = Host.requests<GC2GS_207_005_ReqBuyFruit>(bought).Last();

            Assert.Equal(502, buyReq.getShopItemId());
            Assert.Equal(1, buyReq.getBuyCount());
            Host.receive(new GS2GC_207_005_RetBuyFruit(0, 502, 0));
            // A successful buy reply closes the buy window, leaving the market on top.
            Assert.Same(business, NPGUIQueueMgr.instance.nodes.Last().wnd);
        }

        [Fact]
        public void OffersPageOnAPullPastTheBottomOnceAndARepeatedPageAddsNothing()
        {
            GUIWndFruitBusiness business = open<GUIWndFruitBusiness>("win_activity_festival_gather_cut_fruit_business");
            // A page as long as the 50 entries requested, ids 1 to 50, with fruit 1 + id % 4.
            List<Fruit_shopItem> page = Enumerable.Range(1, 50).Select(_i => new Fruit_shopItem(_i, 1 + _i % 4, 1, 88, "v" + _i)).ToList();
            Host.receive(new GS2GC_207_004_RetShopItemList(page));

            List<byte[]> sent = Host.sent(() =>
            {
                // Two pulls past the bottom in successive frames send just one request, whose last
                // key is 50, the last id on the page.
                business.scrollRect.verticalNormalizedPosition = -0.1f; ALMonoTaskMgr.instance.step(0.02f);
                business.scrollRect.verticalNormalizedPosition = -0.2f; ALMonoTaskMgr.instance.step(0.02f);
            });
            GC2GS_207_004_ReqShopItemList next = Host.requests<GC2GS_207_004_ReqShopItemList>(sent).Last();
            // The reply repeats ids 41 to 50, which are already held, so the list stays at 50
            // entries.
            Host.receive(new GS2GC_207_004_RetShopItemList(page.Skip(40).ToList()));

            Assert.Single(sent, _p => _p[0] == 207 && _p[1] == 4);
            Assert.Equal(50, next.getLastKey());
            Assert.Equal(50, field<List<Fruit_shopItem>>(business, "_m_shopItemDataList").Count);
        }

        [Fact]
        public void SellWithNoFruitOffersToGoCutting()
        {
            // A second init reply lists only fruit 1 with a count of 0, so the sell click raises a
            // prompt whose button 1 opens the game.
            Host.receive(new GS2GC_207_001_RetFruitInit(0, 1, new List<int> { 1, 2, 3 }, nums(1, 0), 120));
            GUIWndFruitBusiness business = open<GUIWndFruitBusiness>("win_activity_festival_gather_cut_fruit_business");

            ALUGUICommon.click(business.btnSell);
            MesMgr.instance.click(1);

            Assert.IsType<GGUIWndCutFruitGame>(NPGUIQueueMgr.instance.nodes.Last().wnd);
        }

        [Fact]
        public void KeepsakeIsBoughtWithFruitMoneyAndThenSpentOnTheAppointment()
        {
            GUIWndGeneralActivityGetConsortFruits main = open<GUIWndGeneralActivityGetConsortFruits>("win_activity_festival_gather_cut_fruit_main_new");
            ALUGUICommon.click(main.btnNoKeepsakeExchange);
            GUIWndGeneralActivityGetConsortFruitsGetItem getItem = Assert.IsType<GUIWndGeneralActivityGetConsortFruitsGetItem>(NPGUIQueueMgr.instance.nodes.Last().wnd);

            // Confirming the exchange prompt sends exactly one keepsake request, 207/9.
            List<byte[]> sent = Host.sent(() => { ALUGUICommon.click(getItem.btnExchange); MesMgr.instance.click(1); });
            Assert.Single(sent, _p => _p[0] == 207 && _p[1] == 9);
            // The wear item is set to 10 before the reply, so the appointment afterwards has all
            // 10 to use.
            setItem(EItemType.E_WEAR_ITEM, 5301, 10);
            Host.receive(new GS2GC_207_009_RetExchangeKeepsake(0));
            GUIWndGeneralActivityGetConsortFruitsGetConsort getConsort = Assert.IsType<GUIWndGeneralActivityGetConsortFruitsGetConsort>(NPGUIQueueMgr.instance.nodes.Last().wnd);
            ALUGUICommon.click(getConsort.btnAppointment);
            MesMgr.instance.click(1);

            Assert.Equal(Tuple.Create(5301L, 10L), NPPlayer.instance.bagComp.usedItems.Last());
            setItem(EItemType.E_WEAR_ITEM, 5301, 0);
        }

        [Fact]
        public void FestivalTabShowsEnergyAndOpensTheGameAndTheMarket()
        {
            // Energy 4 of 10 is what the festival tab shows.
            NPPlayer.instance.lazyCdComp.setCount(2001, 0, 4, 10);
            Dictionary<string, string> shown = Host.labels(() => open<GUIWndRamadanMain>("win_activity_festival_gather"));
            // The fruits page is found by path inside the festival window, and its buttons by
            // name. The game is closed with Esc before the market button is tried, so the platter
            // window opens on top of the festival window.
            Transform page = NPGUIQueueMgr.instance.nodes.Last().wnd.rectTransform.Find("transParent/win_activity_festival_fruits");

            ALUGUICommon.click(page.Find("btnCutFruit").gameObject);
            Assert.IsType<GGUIWndCutFruitGame>(NPGUIQueueMgr.instance.nodes.Last().wnd);
            NPGUIQueueMgr.instance.DoUIRollBackByEsc();
            ALUGUICommon.click(page.Find("btnMarket").gameObject);

            Assert.Equal("4/10", shown["txtPower"]);
            Assert.IsType<GUIWndFruitPlatter>(NPGUIQueueMgr.instance.nodes.Last().wnd);
        }
    }
}

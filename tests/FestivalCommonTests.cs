/*
 * Drives the festival hub and its food (205), task (206) and on-time gift (208) pages through the
 * host harness. Each test logs in, feeds server replies with Host.receive, clicks skin controls,
 * steps the host clock, and checks the requests caught by Host.sent, the labels shown and the top
 * window of the GUI queue. The queue, account settings, activity statuses, tip lists and server
 * start time carry over between tests in the "Host" collection. So tests close what they open and
 * put back any flag, status or time they change. Helpers find skin parts by property name and map
 * activity ids to tabs and pages through two parallel arrays.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ALPackage;
using Common;
using FENTEDOR;
using FENTEDOR.CustomUI;
using FENTEDOR.Hotfix;
using Hotfix.GC2GS.p205_FoodOp;
using Hotfix.GC2GS.p206_TaskOp;
using Hotfix.GC2GS.p208_OnTimeGiftOp;
using Hotfix.GS2GC.p205_FoodOp;
using Hotfix.GS2GC.p206_TaskOp;
using Hotfix.GS2GC.p208_OnTimeGiftOp;
using Hotfix.HotfixCommon;
using UnityEngine;
using Xunit;

namespace Hotfix.Tests
{
    /// <summary>
    /// The festival page (food 205, tasks 206, on-time gift 208) as the hub opens it, the common
    /// windows and the account settings.
    /// </summary>
    [Collection("Host")]
    public class FestivalCommonTests
    {
        /// <summary>
        /// Asset bundle of the hub window and its pages; openHub adds a node for its
        /// "win_activity_festival_gather" object.
        /// </summary>
        private const string FESTIVAL = "gui/act/festival.unity3d";

        /// <summary>The hub's tabs in the order of its skin's tabDataStr, and the page each loads.</summary>
        private static readonly long[] _g_tabIds = { 12, 13, 14, 16 };
        /// <summary>
        /// Parallel to _g_tabIds: the page loaded by a tab sits at the same index. For example, id
        /// 14 is at index 2, so its page is "win_activity_festival_fruits". An id missing from
        /// _g_tabIds gives index -1, and the array access then throws.
        /// </summary>
        private static readonly string[] _g_pageNames = { "win_activity_festival_food", "win_activity_festival_task", "win_activity_festival_fruits", "win_activity_festival_gift" };

        /// <summary>A new login with the four festival activities running.</summary>
        private static void login()
        {
            // A fresh component start for the login; every tab's activity is then set running so
            // all four tabs show. Tests that change a status call login again at their end to
            // restore this.
            Host.initComponents();
            foreach (long id in _g_tabIds)
                NPPlayer.instance.commonActivityComponent.setActivityStatus(id, EActivityStatus.START);
        }

        /// <summary>The hub opened on what an earlier test left open closed, the hub by its back button (which clears its tab).</summary>
        private static GUIWndRamadanMain openHub()
        {
            // Empties the queue left by earlier tests. Each pass is expected to remove the top
            // node: the hub through its back button, so its open tab is cleared, and any other
            // window by an Esc rollback.
            while (NPGUIQueueMgr.instance.nodes.Count > 0)
            {
                // Only the hub is closed by its button; a skipped back button would leave its last
                // tab as the next hub's state.
                if (top() is GUIWndRamadanMain open)
                    open.onClickBackBtn();
                else
                    NPGUIQueueMgr.instance.DoUIRollBackByEsc();
            }
            // A null param opens the hub on its default page; HubBuildsItsTabs... expects that
            // page to be activity 14.
            NPGUIQueueMgr.instance.AddNode(new NPGGUICustomWndQueueNode(FESTIVAL, "win_activity_festival_gather", EALUIWndLayer.NORMAL, null));
            // IsType both asserts and casts: the window of the newest node must be the hub itself,
            // not a subclass.
            return Assert.IsType<GUIWndRamadanMain>(NPGUIQueueMgr.instance.nodes.Last().wnd);
        }

        /// <summary>The skin of the hub's page of the activity, null while it is not loaded.</summary>
        private static GUIMonoSkin page(GUIWndRamadanMain _hub, long _activityId)
        {
            // The page object exists under transParent only once its tab has loaded it, so Find
            // returns null until then and the null-conditional passes that null on.
            return _hub.transParent.Find(_g_pageNames[Array.IndexOf(_g_tabIds, _activityId)])?.GetComponent<GUIMonoSkin>();
        }

        /// <summary>A click on the hub's tab of the activity; the page it shows.</summary>
        private static GUIMonoSkin clickTab(GUIWndRamadanMain _hub, long _activityId)
        {
            // The assert needs the click helper to report that the tab took the click. The tab
            // index comes from the same IndexOf mapping as page.
            Assert.True(ALUGUICommon.click(_hub.monoTabList[Array.IndexOf(_g_tabIds, _activityId)].gameObject));
            return page(_hub, _activityId);
        }

        private static GameObject go(GUIMonoSkin _skin, string _name)
        {
            // A skin property may hold a GameObject or a component on one. Anything else, null
            // included, fails at the Component cast.
            object prop = _skin.GetSingleProperty(_name);
            return prop as GameObject ?? ((Component)prop).gameObject;
        }

        private static string text(GUIMonoSkin _skin, string _name)
        {
            // Label properties are TextEx; a property of another type throws at the cast.
            return ((TextEx)_skin.GetSingleProperty(_name)).text;
        }

        /// <summary>The skins of the shown rows under a transform, in their order.</summary>
        private static List<GUIMonoSkin> rows(Transform _parent)
        {
            // Only active children count, so hidden rows kept under the parent are skipped. Order
            // follows the sibling order; a child without a GUIMonoSkin yields null in the list.
            return Enumerable.Range(0, _parent.childCount).Select(_i => _parent.GetChild(_i)).Where(_c => _c.gameObject.activeSelf).Select(_c => _c.GetComponent<GUIMonoSkin>()).ToList();
        }

        private static List<GUIMonoSkin> rows(GUIMonoSkin _skin, string _parent)
        {
            // The named property is taken as a Component only to reach its transform for the row
            // scan.
            return rows(((Component)_skin.GetSingleProperty(_parent)).transform);
        }

        /// <summary>The dish shown in each slot of a slot list of the food page (null for an empty slot).</summary>
        private static List<GUIMonoSkin> dishes(GUIMonoSkin _food, string _slots)
        {
            // Each slot is a RectTransform whose active children are its dish. SingleOrDefault
            // gives null for an empty slot and throws if a slot shows two.
            return ((RectTransform[])_food.GetMultipleProperty(_slots, typeof(RectTransform))).Select(_s => rows(_s).SingleOrDefault()).ToList();
        }

        private static NPGGUIWndCustom top()
        {
            // The newest queue node's window counts as the top; Last throws on an empty queue.
            return NPGUIQueueMgr.instance.nodes.Last().wnd;
        }

        private static GS2GC_205_001_RetFoodInit foodInit(long _startMs, int _tickets)
        {
            // The dinner runs 60000 ms from _startMs. With _startMs 3000 it ends at 63000, so a
            // clock at 1 s is before it and at 4 s inside it, as the food tests use. The other
            // arguments are the same in every call.
            return new GS2GC_205_001_RetFoodInit(_startMs, _startMs + 60000, _tickets, new List<int> { 2 }, false, new List<int> { 1, 2 }, true, 7);
        }

        /// <summary>The step table as the server patches it: ids 1 to 4 at 15, 25, 35 and 45, none hidden (past rows dropped, missing ones added).</summary>
        private static void patchSteps()
        {
            // The table text is a header row then tab-separated rows. Step 4 at 45 is above every
            // score the tests give, and the assert needs the patch to apply.
            Assert.True(RefPatcherMgr.instance.patchTable("general_task_step_reward",
                "id\tis_hiding\tactivity_score\treward_item_list\n1\tfalse\t15\tITEM:1101:1\n2\tfalse\t25\tITEM:1102:1\n3\tfalse\t35\tITEM:1103:2\n4\tfalse\t45\tITEM:1104:1\n"));
        }

        /// <summary>Whether the item of a gift row is shown highlighted and whether grayed.</summary>
        private static (bool, bool) look(GUIMonoSkin _row)
        {
            // The item behind a gift row is not exposed, so its private "owner" field is read by
            // reflection from the commonItemMono skin. A rename of that field breaks every gift
            // look check.
            GGUIWndCommonItem item = (GGUIWndCommonItem)typeof(GUIMonoSkin).GetField("owner", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).GetValue(_row.GetSingleProperty("commonItemMono"));
            // Returned as (highlight, gray). A slot to claim is expected as (true, false) and a
            // taken one as (false, true).
            return (item.isHighlight, item.isGray);
        }

        private static OnTimeGift_Section slot(int _id, long _startMs, long _endMs, bool _taken = false)
        {
            // One reward item per slot, built from the slot id so each slot's item differs. Times
            // are in ms on the same clock as the dinner's.
            return new OnTimeGift_Section(_id, _startMs, _endMs, _taken, new List<Common_ItemInfo> { Host.item(1, 6000 + _id, _id) });
        }

        private static GS2GC_208_001_RetOnTimeGiftInit giftInit(List<OnTimeGift_Section> _today, List<OnTimeGift_Section> _tomorrow)
        {
            // 86400000 ms is 24 h; the tests' tomorrow slots start at that offset.
            return new GS2GC_208_001_RetOnTimeGiftInit(0, new OnTimeGift_AllInfo(_today, 86400000L, _tomorrow));
        }

        // ---- components

        [Fact]
        public void InitsAskAgainOnActivityStartAndRepliesAndPushesReachTheComponents()
        {
            // Orders sent during a whole login are kept to be compared as a set, since a login may
            // send more than these three.
            List<string> atLogin = Host.orders(Host.sent(Host.initComponents));
            // Activity 14 is left out. The exact result below shows that starting 12, 13 and 16
            // sends one init each, in that order.
            List<string> atStart = Host.orders(Host.sent(() =>
            {
                foreach (long id in new long[] { 12, 13, 16 })
                    WinMsg.SendMsg(WinMsgType.ACTIVITY_START, id);
            }));

            // Each init is followed by a push that changes it, so the asserts prove pushes reach
            // the same component that the init filled.
            Host.receive(foodInit(60000, 2));
            Host.receive(new GS2GC_205_051_OnMyFoodUpdated(new List<int> { 2, 3, 2 }));
            Host.receive(new GS2GC_206_001_RetTaskInit(0, 25, new List<Task_Info> { new Task_Info(2, 12, 1) }, new List<long>(), 0));
            // The score push replaces the 12 from the task init with 14, the value asserted below.
            Host.receive(new GS2GC_206_052_OnTaskScoreChged(2, 14));
            Host.receive(giftInit(new List<OnTimeGift_Section> { slot(1, 0, 60000), slot(2, 60000, 120000) }, new List<OnTimeGift_Section>()));
            // Slot 1 taken moves the current slot on to slot 2, as asserted below.
            Host.receive(new GS2GC_208_051_OnRewardTooken(1));

            // Subset only: the login's extra requests do not fail the test, but these three must
            // be among them.
            Assert.Subset(new HashSet<string>(atLogin), new HashSet<string> { "205/1", "206/1", "208/1" });
            Assert.Equal(new[] { "205/1", "206/1", "208/1" }, atStart);
            Assert.Equal(2, ModelUtil.generalFoodComponent.ticketNum);
            Assert.Equal(2, ModelUtil.generalFoodComponent.getBlessCount());
            Assert.Equal(14, ModelUtil.generalTaskComponent.getTaskInfo(2).totalScore);
            Assert.Equal(2, ModelUtil.generalOnTimeGiftComponent.getCurInfo().id);
        }

        [Fact]
        public void AReplyWithAnErrorShowsItAndReachesNoPage()
        {
            login();
            // Every reply carries a nonzero first value, 31 to 35, which the tips below show as
            // "error N" in order.
            ALBasicProtocolPack._IALProtocolStructure[] replies =
            {
                new GS2GC_205_002_RetChooseFood(31, 1), new GS2GC_205_004_RetTakeReward(32),
                new GS2GC_206_002_RetTakeOneTask(33, 2), new GS2GC_206_003_RetTakeOneStep(34, 2), new GS2GC_208_002_RetTakeReward(35, 1),
            };
            // Tips from earlier tests stay in the list, so only those after this count are
            // compared.
            int before = GUIAddSceneCenterTip.shown.Count;
            List<object[]> reached = new List<object[]>();
            MsgRecAction listener = _params => reached.Add(_params);
            // The page events these replies would raise on success; any that fire land in reached.
            int[] pageEvents = { 5001, 5003, 6001, 6002, 8001 };
            foreach (int id in pageEvents)
                ALMsgSys.RegisterMsg(id, listener);

            foreach (ALBasicProtocolPack._IALProtocolStructure reply in replies)
                Host.receive(reply);

            // Unregistered before the asserts so a failing assert cannot leave the listener for
            // later tests.
            foreach (int id in pageEvents)
                ALMsgSys.UnregisterMsg(id, listener);
            Assert.Empty(reached);
            Assert.Equal(new[] { "error 31", "error 32", "error 33", "error 34", "error 35" }, GUIAddSceneCenterTip.shown.Skip(before));
            // A failed take-reward must not leave the food component marked as having a reward.
            Assert.False(ModelUtil.generalFoodComponent.hasReward);
        }

        // ---- the hub

        [Fact]
        public void HubBuildsItsTabsOpensTheDefaultPageAndSwitchesByClickAndByTheRefreshEffect()
        {
            login();
            GUIWndRamadanMain hub = openHub();

            // With no param, the hub opens on activity 14's page.
            Assert.True(page(hub, 14).gameObject.activeSelf);
            GUIMonoSkin food = clickTab(hub, 12);
            Assert.True(food.gameObject.activeSelf);
            // Opening one page hides the one shown before; only one page is active at a time.
            Assert.False(page(hub, 14).gameObject.activeSelf);

            // The effect that the client calls by class name sends 9001 to the hub.
            HotfixPlayerEffect_OPEN_RAMADAN_PAGE_REFRESH.dealEffect("16");

            Assert.True(page(hub, 16).gameObject.activeSelf);
            Assert.False(food.gameObject.activeSelf);
            // The back button hides the open page, so the next openHub starts from the default
            // page again.
            hub.onClickBackBtn();
            Assert.False(page(hub, 16).gameObject.activeSelf);
        }

        [Fact]
        public void ATabShowsOnlyWhileItsActivityIsInPreheatOrRunning()
        {
            login();
            CommonActivityComponent activities = NPPlayer.instance.commonActivityComponent;
            // PREHEAT and START show their tabs; AWARD and END hide them, giving true, true,
            // false, false in tab order.
            activities.setActivityStatus(13, EActivityStatus.PREHEAT);
            activities.setActivityStatus(14, EActivityStatus.AWARD);
            activities.setActivityStatus(16, EActivityStatus.END);

            GUIWndRamadanMain hub = openHub();

            Assert.Equal(new[] { true, true, false, false }, hub.monoTabList.Select(_t => _t.gameObject.activeSelf));
            hub.onClickBackBtn();
            // Restores all four activities to running for later tests.
            login();
        }

        // ---- the food page and its windows

        [Fact]
        public void FoodPageShowsTheComponentsDinnerAndItsButtonsSendTheirRequests()
        {
            login();
            Host.receive(foodInit(3000, 2));
            GUIWndRamadanMain hub = openHub();
            GUIMonoSkin food = null;

            // Showing the food page sends exactly one 205/3 request.
            List<string> onShow = Host.orders(Host.sent(() => food = clickTab(hub, 12)));
            // At 1 s the dinner starting at 3000 ms has not begun, so the time label counts down
            // to it and the reward button sends nothing.
            ALMonoTaskMgr.instance.step(1);
            string before = text(food, "txtTime");
            List<byte[]> tooEarly = Host.sent(() => ALUGUICommon.click(go(food, "btnExchangeReward")));
            // Three more seconds put the clock at 4 s, inside the dinner, so the same button now
            // sends 205/4 and the label reads as running.
            ALMonoTaskMgr.instance.step(3);
            List<byte[]> inTime = Host.sent(() => ALUGUICommon.click(go(food, "btnExchangeReward")));
            ALUGUICommon.click(go(food, "btnTicket"));

            Assert.Equal(new[] { "205/3" }, onShow);
            Assert.Equal("2", text(food, "txtTicketNum"));
            Assert.Equal("#1_activity_today_eat_food_num 1", text(food, "txtBless"));
            // All three dish slots show a dish, but only the first two chosen slots are filled.
            Assert.Equal(new[] { true, true, true }, dishes(food, "foodParentList").Select(_d => null != _d));
            Assert.Equal(new[] { true, true, false }, dishes(food, "hasFoodParentList").Select(_d => null != _d));
            Assert.StartsWith("#1_activity_eat_food_time_distance ", before);
            Assert.StartsWith("#1_activity_eat_food_time_ing ", text(food, "txtTime"));
            Assert.Empty(tooEarly);
            Assert.Equal(new[] { "205/4" }, Host.orders(inTime));
            // After the reward request the first can-reward marker is shown.
            Assert.True(((GameObject[])food.GetMultipleProperty("canRewardShowGo", typeof(GameObject)))[0].activeSelf);
            // The ticket button does not send; it shows a message tip telling how to get tickets.
            Assert.StartsWith("#1_activity_ticket_get_tip", MesMgr.instance.shown.Last().text);
            hub.onClickBackBtn();
        }

        [Fact]
        public void EnterRoomReplyShowsTheLogAndQueuesTheTicketWindowThenTheBlessing()
        {
            login();
            Host.receive(foodInit(3000, 2));
            GUIWndRamadanMain hub = openHub();
            GUIMonoSkin food = clickTab(hub, 12);
            List<Food_Log> logs = new List<Food_Log> { new Food_Log(7, "Ann", 0, 3, 1, 1), new Food_Log(8, "Bob", 0, 1, 4, 2) };
            List<Food_RewardItem> rewards = new List<Food_RewardItem> { new Food_RewardItem(3, new List<Common_ItemInfo> { Host.item(1, 5301, 2) }) };
            // Ann ate dish 3 once and Bob dish 1 four times, so Bob is named as the one who ate
            // most, with 4.
            GS2GC_205_003_RetEnterRoom reply = new GS2GC_205_003_RetEnterRoom(0, 1, new List<int> { 3 }, logs, rewards, Host.item(1, 5300, 1), true);

            // Labels are caught while the reply is handled; the ticket window opens on top at
            // once.
            Dictionary<string, string> shown = Host.labels(() => Host.receive(reply));
            NPGGUIWndCustom ticket = top();
            // Rolling back this early returns to the hub: the blessing window is not queued yet.
            NPGUIQueueMgr.instance.DoUIRollBackByEsc();
            NPGGUIWndCustom afterEarly = top();
            // After 4 s the same reply is sent again; rolling back the ticket window now leaves
            // the luck food tip on top.
            ALMonoTaskMgr.instance.step(4);
            Host.receive(reply);
            NPGUIQueueMgr.instance.DoUIRollBackByEsc();
            NPGGUIWndCustom afterRoll = top();
            // The reward info button opens the food preview on top of the luck tip; both are
            // rolled back at the end before the hub closes.
            Dictionary<string, string> preview = Host.labels(() => ALUGUICommon.click(go(food, "btnRewardInfo")));

            Assert.Equal("#1_activity_eat_food_most_player Bob 4", shown["txtDesc"]);
            Assert.StartsWith("#1_activity_eat_food_player ", shown["txtInfo"]);
            Assert.EndsWith(" Ann #item_ITEM_5203", shown["txtInfo"]);
            Assert.Equal("#1_activity_festival_gather_gain_ticket_num 1", shown["txtRandomFoodDesc"]);
            Assert.IsType<GUIWndGeneralActivityFoodGainTicket>(ticket);
            Assert.Same(hub, afterEarly);
            Assert.IsType<GUIWndGeneralActivityLuckFoodTip>(afterRoll);
            Assert.Equal("#1_activity_eat_food_all_num #item_ITEM_5202 7", text(afterRoll.wnd, "txtTitle"));
            Assert.Single(rows((GUIMonoSkin)afterRoll.wnd.GetSingleProperty("monoItemContainerTicket"), "transContainer"));
            Assert.IsType<GUIWndGeneralActivityFoodPreview>(top());
            Assert.Equal("#1_eat_food_eat_num 3", preview["txtTitle"]);
            NPGUIQueueMgr.instance.DoUIRollBackByEsc();
            NPGUIQueueMgr.instance.DoUIRollBackByEsc();
            hub.onClickBackBtn();
        }

        [Fact]
        public void ADishIsChosenDirectlyWhenTheTipIsIgnoredTodayElseAfterTheTipAndNeverWithoutTickets()
        {
            login();
            Host.receive(foodInit(3000, 2));
            GUIWndRamadanMain hub = openHub();
            GUIMonoSkin food = clickTab(hub, 12);

            // Cancelling the choose tip sends nothing and does not set the ignore flag.
            List<byte[]> cancelled = Host.sent(() =>
            {
                ALUGUICommon.click(go(dishes(food, "foodParentList")[1], "btnSelect"));
                ALUGUICommon.click(go(top().wnd, "btnCancel"));
            });
            List<byte[]> viaTip = Host.sent(() => ALUGUICommon.click(go(dishes(food, "foodParentList")[1], "btnSelect")));
            NPGGUIWndCustom tip = top();
            string cost = text(tip.wnd, "txtDesc");
            // Ticking ignore before confirming is what stores IgnoreChooseFoodTip in the account
            // settings.
            ALUGUICommon.click(go(tip.wnd, "btnIgnore"));
            viaTip.AddRange(Host.sent(() => ALUGUICommon.click(go(tip.wnd, "btnSure"))));
            // With the flag set, dish 3 is chosen with no tip window, so the hub stays on top.
            List<byte[]> direct = Host.sent(() => ALUGUICommon.click(go(dishes(food, "foodParentList")[2], "btnSelect")));
            NPGGUIWndCustom afterDirect = top();
            // With zero tickets a dish click sends nothing and shows the ticket tip instead.
            Host.receive(new GS2GC_205_050_OnFoodTicketChged(0));
            List<byte[]> noTicket = Host.sent(() => ALUGUICommon.click(go(dishes(food, "foodParentList")[0], "btnSelect")));

            Assert.Empty(cancelled);
            Assert.IsType<GUIWndGeneralActivityFoodChooseTip>(tip);
            Assert.Equal("#1_eat_food_cost_item_tip #item_ITEM_200 #item_ITEM_5202", cost);
            Assert.Equal(2, Host.decode<GC2GS_205_002_ReqChooseFood>(Assert.Single(viaTip)).getFoodId());
            Assert.True(HotfixAccountSettingMgr.instance.hotfixAccountSetting.IgnoreChooseFoodTip);
            Assert.Equal(3, Host.decode<GC2GS_205_002_ReqChooseFood>(Assert.Single(direct)).getFoodId());
            Assert.Same(hub, afterDirect);
            Assert.Empty(noTicket);
            Assert.StartsWith("#1_activity_ticket_get_tip", MesMgr.instance.shown.Last().text);
            // The setting outlives the test, so it is cleared for later ones.
            HotfixAccountSettingMgr.instance.hotfixAccountSetting.setIgnoreChooseFoodTip(false);
            hub.onClickBackBtn();
        }

        [Fact]
        public void TheChooseTipSetAsideTodayComesBackOnTheNextServerDay()
        {
            login();
            Host.receive(foodInit(3000, 2));
            GUIWndRamadanMain hub = openHub();
            GUIMonoSkin food = clickTab(hub, 12);
            HotfixAccountSettingMgr.instance.hotfixAccountSetting.setIgnoreChooseFoodTip(true);
            // Moving the server start 25 h ahead makes the flag set "today" belong to an earlier
            // server day.
            TimeUtil.serverStartTime = TimeUtil.serverStartTime.AddHours(25);
            List<byte[]> sent = Host.sent(() => ALUGUICommon.click(go(dishes(food, "foodParentList")[1], "btnSelect")));
            // Moved back right after the click so later tests see the usual day.
            TimeUtil.serverStartTime = TimeUtil.serverStartTime.AddHours(-25);

            Assert.Empty(sent);
            Assert.IsType<GUIWndGeneralActivityFoodChooseTip>(top());
            NPGUIQueueMgr.instance.DoUIRollBackByEsc();
            hub.onClickBackBtn();
        }

        [Fact]
        public void AfterTheDailyResetTheDinnerCountsDownToItsEndAndADishClickChoosesItOnce()
        {
            login();
            Host.receive(foodInit(3000, 2));
            GUIWndRamadanMain hub = openHub();
            GUIMonoSkin food = clickTab(hub, 12);
            HotfixAccountSettingMgr.instance.hotfixAccountSetting.setIgnoreChooseFoodTip(true);

            // The reset sets a new dinner from 3000 to 43000 ms, and the ticket push gives one
            // ticket.
            Host.receive(new GS2GC_205_053_OnReset(3000, 43000));
            Host.receive(new GS2GC_205_050_OnFoodTicketChged(1));
            ALMonoTaskMgr.instance.step(4);
            List<byte[]> sent = Host.sent(() =>
            {
                foreach (GUIMonoSkin dish in dishes(food, "foodParentList"))
                    ALUGUICommon.click(go(dish, "btnSelect"));
            });

            // With the end at 43000 ms and the clock about 4 s in, 39 s remain. 40 is also
            // accepted, so either rounding of the remainder passes.
            Assert.Matches("^#1_activity_eat_food_time_ing (39|40)s$", text(food, "txtTime"));
            // Each of the three dishes sends its own choose request in slot order.
            Assert.Equal(new[] { 1, 2, 3 }, sent.Select(_p => Host.decode<GC2GS_205_002_ReqChooseFood>(_p).getFoodId()));
            HotfixAccountSettingMgr.instance.hotfixAccountSetting.setIgnoreChooseFoodTip(false);
            hub.onClickBackBtn();
        }

        // ---- the task page

        [Fact]
        public void TaskPageShowsScoreTasksAndStepsAndTakesATaskAndAStep()
        {
            login();
            patchSteps();
            // Score 25, task 2 counted 12 with 1 taken, and step 1 already taken.
            Host.receive(new GS2GC_206_001_RetTaskInit(0, 25, new List<Task_Info> { new Task_Info(2, 12, 1) }, new List<long> { 1 }, 0));
            GUIWndRamadanMain hub = openHub();

            GUIMonoSkin task = clickTab(hub, 13);
            List<GUIMonoSkin> steps = rows(task, "parentStepReward");
            GUIMonoSkin taskTwo = rows(task, "parentItem").Single(_r => text(_r, "txtDesc") == "general_task_desc_2");
            List<byte[]> takeTask = Host.sent(() => ALUGUICommon.click(go(taskTwo, "btnReward")));
            // Clicking every step sends only step 2. Step 1 is already taken, and step 3 needs 35
            // against a score of 25. The final reward is not met either; the three tips below come
            // from these clicks.
            List<byte[]> takeSteps = Host.sent(() =>
            {
                foreach (GUIMonoSkin step in steps)
                    ALUGUICommon.click(go(step, "btnReward"));
                ALUGUICommon.click(go(task, "btnFinalReward"));
            });

            Assert.Equal("#1_activity_go_class_coin 25", text(task, "txtTotalScore"));
            // The shown step list stops at 35, and the final score label shows 35 too.
            Assert.Equal("35", text(task, "txtFinalScore"));
            Assert.Equal(new[] { "15", "25", "35" }, steps.Select(_s => text(_s, "txtScore")));
            Assert.Equal("7 / 5", text(taskTwo, "txtCurCount"));
            Assert.Equal(2, Host.decode<GC2GS_206_002_ReqTakeOneTask>(Assert.Single(takeTask)).getTaskId());
            Assert.Equal(2, Host.decode<GC2GS_206_003_ReqTakeOneStep>(Assert.Single(takeSteps)).getStep());
            Assert.Equal(new[] { "#1_vip_gift_already_receive", "#1_arena_score_not_enough", "#1_activity_go_class_condition" }, GUIAddSceneCenterTip.shown.TakeLast(3));
            hub.onClickBackBtn();
        }

        [Fact]
        public void TasksSortClaimableFirstThenUnfinishedThenFinishedEachBySortValue()
        {
            login();
            patchSteps();
            // Task 1 is finished (taken its limit), 2 claimable (12 / 5 > 1 taken), 3 unfinished.
            Host.receive(new GS2GC_206_001_RetTaskInit(0, 0, new List<Task_Info> { new Task_Info(1, 1, 1), new Task_Info(2, 12, 1), new Task_Info(3, 4, 0) }, new List<long>(), 0));
            GUIWndRamadanMain hub = openHub();
            GUIMonoSkin task = clickTab(hub, 13);

            List<string> sorted = rows(task, "parentItem").Select(_r => text(_r, "txtDesc")).ToList();
            // Task 2's taken count rising to 3 makes it finished, so it moves from first to last.
            Host.receive(new GS2GC_206_053_OnTaskTakenCountChged(2, 3));
            List<string> afterTaking = rows(task, "parentItem").Select(_r => text(_r, "txtDesc")).ToList();

            // Claimable first, then unfinished, then finished, as the comment above marks each
            // task.
            Assert.Equal(new[] { "general_task_desc_2", "general_task_desc_3", "general_task_desc_1" }, sorted);
            Assert.Equal(new[] { "general_task_desc_3", "general_task_desc_1", "general_task_desc_2" }, afterTaking);
            hub.onClickBackBtn();
        }

        [Fact]
        public void APatchedGoToOpensItsNewEffect()
        {
            login();
            patchSteps();
            // Patched go_to values; task 3's now names OPEN_JEWEL_STORE.
            Assert.True(RefPatcherMgr.instance.patchTable("general_task", "id\tgo_to\n1\tMountainGame\n2\tOPEN_JEWEL_STORE\n3\tOPEN_JEWEL_STORE\n"));
            Host.receive(new GS2GC_206_001_RetTaskInit(0, 0, new List<Task_Info> { new Task_Info(3, 4, 0) }, new List<long>(), 0));
            GUIWndRamadanMain hub = openHub();
            GUIMonoSkin taskThree = rows(clickTab(hub, 13), "parentItem").Single(_r => text(_r, "txtDesc") == "general_task_desc_3");

            ALUGUICommon.click(go(taskThree, "btnGoto"));

            // The jewel store stays open; the next openHub closes it.
            Assert.IsType<GUIWndIntimacyJewelStore>(top());
        }

        [Fact]
        public void TheLoopRewardIsClaimableOncePerLoopScoreAboveTheSecondLastStep()
        {
            login();
            patchSteps();
            // Every step taken: the loop stage. 70 is three loops of 10 above step 3 (35), all three claimed.
            Host.receive(new GS2GC_206_001_RetTaskInit(0, 70, new List<Task_Info>(), new List<long> { 1, 2, 3, 4 }, 3));
            GUIWndRamadanMain hub = openHub();
            GUIMonoSkin task = clickTab(hub, 13);

            // All three loops earned at 70 are claimed, so the button sends nothing.
            List<byte[]> claimed = Host.sent(() => ALUGUICommon.click(go(task, "stage2_btnLoopReward")));
            string progress = text(task, "stage2_curScore") + "/" + text(task, "stage2_targetScore");
            // At 75 the fourth loop is full (10/10), and its claim sends step 4.
            Host.receive(new GS2GC_206_050_OnActivityScoreUpdated(75));
            List<byte[]> earned = Host.sent(() => ALUGUICommon.click(go(task, "stage2_btnLoopReward")));

            Assert.True(go(task, "goLoopStage").activeSelf);
            Assert.Empty(claimed);
            // Worked from the comment above: 70 − 35 − 3 × 10 = 5 into the fourth loop of 10.
            Assert.Equal("5/10", progress);
            Assert.Equal("10/10", text(task, "stage2_curScore") + "/" + text(task, "stage2_targetScore"));
            Assert.Equal(4, Host.decode<GC2GS_206_003_ReqTakeOneStep>(Assert.Single(earned)).getStep());
            hub.onClickBackBtn();
        }

        // ---- the on-time gift page

        [Fact]
        public void GiftPageShowsTheCurrentSlotClaimsItInItsWindowThenTomorrowsAndOpensTheCashStore()
        {
            login();
            // Slot 1 ended a minute ago; slot 2 began 1 s ago and runs another minute, so it is
            // the current slot.
            Host.receive(giftInit(new List<OnTimeGift_Section> { slot(1, -120000, -60000), slot(2, -1000, 60000) }, new List<OnTimeGift_Section> { slot(3, 86400000, 90000000) }));
            GUIWndRamadanMain hub = openHub();

            GUIMonoSkin gift = null;
            // Before the claim the time label shows the slot's receive window.
            Dictionary<string, string> shown = Host.labels(() => gift = clickTab(hub, 16));
            (bool, bool) claimable = look(Assert.Single(rows(gift, "parentItem")));
            List<byte[]> claim = Host.sent(() => ALUGUICommon.click(go(gift, "btnReward")));
            // After the claim's reply and the taken push, the label moves to tomorrow's slot and
            // the row turns gray.
            Host.receive(new GS2GC_208_002_RetTakeReward(0, 2));
            Host.receive(new GS2GC_208_051_OnRewardTooken(2));
            // The receive button posts message 100001 with 2000 instead of sending a request.
            List<object[]> store = Host.listen(100001, () => ALUGUICommon.click(go(gift, "btnReceive")));

            Assert.StartsWith("#1_activity_receive_time_tip #1_time_duration{0}-{1}(UTC{2}) ", shown["txtShowTime"]);
            Assert.Equal(2, Host.decode<GC2GS_208_002_ReqTakeReward>(Assert.Single(claim)).getId());
            Assert.StartsWith("#1_activity_eat_food_tomorrow ", text(gift, "txtShowTime"));
            Assert.Equal((false, true), look(Assert.Single(rows(gift, "parentItem"))));
            Assert.Equal((true, false), claimable);
            Assert.Equal(new object[] { 2000 }, Assert.Single(store));
            hub.onClickBackBtn();
        }

        [Fact]
        public void TheGiftBadgeLightsWhileTheGiftActivityRunsWithAnOpenSlot()
        {
            login();
            // Only activity 14 is stopped; the gift activity 16 still runs with an open slot.
            NPPlayer.instance.commonActivityComponent.setActivityStatus(14, EActivityStatus.END);
            Host.receive(giftInit(new List<OnTimeGift_Section> { slot(1, -1000, 60000) }, new List<OnTimeGift_Section>()));
            // One second of the clock lets the badge refresh before its count is read.
            ALMonoTaskMgr.instance.step(1f);
            Assert.Equal(1L, RefdataRedTipMgr.instance.getNodeByRefRedTipId(10139L).count);
            // Restores all activities to running.
            login();
        }

        [Fact]
        public void CrossDayPushReplacesGiftSlotsAndTellsGiftWindowToReset()
        {
            login();
            OnTimeGift_AllInfo info = new OnTimeGift_AllInfo(new List<OnTimeGift_Section> { slot(1, 0, 60000, true), slot(2, 0, 60000) }, 86400000L, new List<OnTimeGift_Section> { slot(3, 86400000, 90000000) });

            // The cross-day push is listened for on the window's reset message.
            List<object[]> got = Host.listen((int)EMsgOnTimeGift.Global_cross_day, () => Host.receive(new GS2GC_208_050_OnCrossDay(info)));

            ActivityGeneralOnTimeGiftComponent gift = ModelUtil.generalOnTimeGiftComponent;
            // Slot 1 is taken, so the current slot is 2, the last slot of today is 2, and tomorrow
            // starts with 3.
            Assert.Equal((2, 2, 3), (gift.getCurInfo().id, gift.getLastInfo().id, gift.getNextDayFirstInfo().id));
            // The message passes the push object itself, with today's list unchanged.
            GS2GC_208_050_OnCrossDay msg = Assert.IsType<GS2GC_208_050_OnCrossDay>(Assert.Single(Assert.Single(got)));
            Assert.Equal(new[] { 1, 2 }, msg.getAllInfo().getSectionList().Select(_s => _s.getId()));
        }

        [Fact]
        public void ASlotIsClaimableFromItsStartToItsEndAndAfterTheLastComesTomorrowOrTheEnd()
        {
            login();
            Host.receive(giftInit(new List<OnTimeGift_Section> { slot(1, 2000, 6000) }, new List<OnTimeGift_Section>()));
            GUIWndRamadanMain hub = openHub();
            GUIMonoSkin gift = clickTab(hub, 16);
            GameObject canReward = go(gift, "goCanReward");
            List<bool> states = new List<bool>();
            List<int> sent = new List<int>();

            // Cumulative steps put the clock at 0, 3 and 7 s, taking the login as 0. That is
            // before, inside and after the 2000 to 6000 ms slot.
            foreach (float wait in new[] { 0f, 3f, 4f })
            {
                ALMonoTaskMgr.instance.step(wait);
                // Switching away and back shows the gift page again, which refreshes it for the
                // new time.
                clickTab(hub, 12);
                clickTab(hub, 16);
                states.Add(canReward.activeSelf);
                sent.Add(Host.sent(() => ALUGUICommon.click(go(gift, "btnReward"))).Count);
            }

            Assert.Equal(new[] { false, true, false }, states);
            Assert.Equal(new[] { 0, 1, 0 }, sent);
            // With no slot left today and none tomorrow, the label shows the over tip.
            Assert.Equal("#1_activity_eat_food_over_tip", text(gift, "txtShowTime"));
            hub.onClickBackBtn();
        }

        // ---- the common windows

        [Fact]
        public void GradeRewardShowsAnIntScoreAsTheMountainGivesItAndRunsItsActionOnHide()
        {
            Host.initHotfix();
            int called = 0;
            // The score is an int 320, not a string, and "SS" picks the SS grade marker. The last
            // item is the action that closing should run.
            List<object> param = new List<object> { new GSpriteIndex("icon"), 320, "+20", "SS", "", (Action)(() => called++) };

            Dictionary<string, string> shown = Host.labels(() =>
                NPGUIQueueMgr.instance.AddNode(new NPGGUICustomWndQueueNode("gui/act/common.unity3d", "win_get_activity_reward_score_grade", EALUIWndLayer.TOP_LAYER, param)));
            bool ss = go(top().wnd, "SSGo").activeSelf;
            // Rolling the window back hides it, which runs the action exactly once.
            NPGUIQueueMgr.instance.DoUIRollBackByEsc();

            Assert.Equal("#1_score 320", shown["texScore"]);
            Assert.True(ss);
            Assert.Equal(1, called);
        }

        [Fact]
        public void PetExplorationGuideOpensOnItsFirstPagePagesByItsButtonsAndCloses()
        {
            Host.initHotfix();

            NPGUIQueueMgr.instance.AddNode(new NPGGUICustomWndQueueNode("gui/pet_exploration.unity3d", "win_pet_exploration_guide", EALUIWndLayer.WND_FRONT, null));
            GGUIWndPlayPreview guide = Assert.IsType<GGUIWndPlayPreview>(top());
            // One second of the clock lets the guide set its first page.
            ALMonoTaskMgr.instance.step(1);

            Assert.False(guide.btnLeft.activeSelf);
            Assert.True(guide.btnRight.activeSelf);
            Assert.Equal(new[] { true, false, false }, guide.goCircleList.Select(_c => _c.activeSelf));
            // Two right clicks from the first of three pages reach the last, which hides the right
            // button.
            ALUGUICommon.click(guide.btnRight);
            ALUGUICommon.click(guide.btnRight);
            Assert.Equal(new[] { true, false }, new[] { guide.btnLeft.activeSelf, guide.btnRight.activeSelf });
            // One left click returns to the middle page, whose dot alone is lit.
            ALUGUICommon.click(guide.btnLeft);
            Assert.Equal(new[] { false, true, false }, guide.goCircleList.Select(_c => _c.activeSelf));
            ALUGUICommon.click(guide.btnClose);
            Assert.DoesNotContain(guide, NPGUIQueueMgr.instance.nodes.Select(_n => _n.wnd));
        }

        // ---- account settings

        [Fact]
        public void OnceADayFlagsAreKeptPerAccountThroughDeleteAndInit()
        {
            // Kept to restore the player after the three logins.
            long cid = NPPlayer.instance.cid;
            List<bool> ignored = new List<bool>();

            // Each login as the client does it: the last account's settings deleted, then the data start.
            foreach (long account in new long[] { 1001, 1002, 1001 })
            {
                // Deleting before each start drops the last account's settings from memory, so the
                // next start loads the settings of the account now set.
                HotfixMain.deleteAccountSetting();
                NPPlayer.instance.cid = account;
                Host.initComponents();
                ignored.Add(HotfixAccountSettingMgr.instance.hotfixAccountSetting.IgnoreChooseFoodTip);
                // Only account 1001 flips the flag, so 1002 still reads false and 1001's second
                // login reads the true it stored.
                if (account == 1001)
                    HotfixAccountSettingMgr.instance.hotfixAccountSetting.setIgnoreChooseFoodTip(!ignored.Last());
            }

            Assert.Equal(new[] { false, false, true }, ignored);
            // Restores the original account's settings and components for later tests.
            HotfixMain.deleteAccountSetting();
            NPPlayer.instance.cid = cid;
            Host.initComponents();
        }
    }
}

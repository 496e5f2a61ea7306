/*
 * Drives the archery activity end to end in one process. Each test rebuilds the player state,
 * feeds server replies and pushes through Host.receive, and decodes the request packets that
 * Host.sent returns. Time moves only through the task manager, mostly in 0.05 s steps. Reference
 * rows and target art go once into static managers and are shared by every test; setUp then
 * empties the window queue and replays the init reply, so each test starts on stage 1 with 8 of 10
 * arrows. Game tests call enterGame, then addTarget, then shoot, because a shot needs the scene's
 * input dealer and a target in a slot. Window tests put nodes on the queue and read the newest
 * one.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ALBasicProtocolPack;
using ALPackage;
using FENTEDOR;
using FENTEDOR.Hotfix;
using Hotfix.GC2GS.p209_ArcheryOp;
using Hotfix.GS2GC.p209_ArcheryOp;
using Hotfix.HotfixCommon;
using UnityEngine;
using Xunit;

namespace Hotfix.Tests
{
    /// <summary>
    /// Archery (209, activity 950): packets through the dispatcher, windows through the queue, the
    /// game through its scene and input dealer, with the player in a team of the activity's group.
    /// </summary>
    [Collection("Host")]
    public class ArcheryTests
    {
        /// <summary>
        /// Asset bundle path that open gives to every queue node it creates.
        /// </summary>
        private const string PACK = "add_pack/gui/act/archery.unity3d";
        /// <summary>
        /// Team group that setUp writes into the activity's main reference; the last test removes
        /// the player's team in it and expects no hit report.
        /// </summary>
        private const long TEAM_GROUP = 77;
        /// <summary>
        /// Static, so the rows and the target art go into the shared singleton managers once per
        /// run rather than once per test.
        /// </summary>
        private static bool _g_bRowsAdded;

        /// <summary>Rows the tests need beside the fixture's (stage instances on its scenes 9501 and 9502, a target with art), added once.</summary>
        private static void _addRows()
        {
            if (_g_bRowsAdded)
                return;
            _g_bRowsAdded = true;
            HotfixRefdataCoreMgr mgr = HotfixRefdataCoreMgr.instance;
            // Each row string is tab-separated in the order of its title line. Instances 101 and
            // 102 scroll at 3 and 4 and name enemy instances 71 and 72 as enemy_score. Instance
            // 201 is the reward stage on scene 9502.
            rows(mgr.archeryStageInstanceCore, "id\tis_reward_stage\tscene_id\tkhan_speed\trefresh_enemy_time\tenemy_num_max\tnot_hit_base_score\tspecial_arrow_num\tenemy_score",
                "101\tfalse\t9501\t3\t5\t3\t1\t0\t71", "102\tfalse\t9501\t4\t4\t3\t1\t0\t72", "201\ttrue\t9502\t0\t2\t3\t2\t10\t71");
            rows(mgr.archeryStageCore, "level\tlevel_up_score\tnormal_stage_ins_id\tname", "3\t300\t102\tarchery_stage_name_3");
            rows(mgr.archeryEnemyCore, "id\tenemy_actor_index\tenemy_life_time\tdeath_time\tname\tskill_select_fix_time", "7\tarchery_target\t10000\t1000\ttarget\t2000");
            // The kill scores 50 and 80 are the before and after values that the stage-up window
            // test expects.
            rows(mgr.archeryEnemyInstanceCore, "id\tenemy_id\thp\tkill_score", "71\t7\t100\t50", "72\t7\t300\t80");
            rows(mgr.archeryEnemyHitCore, "id\tenemy_id\tbody_part_id\tinjury\tscore", "71\t7\t1\t100\t30", "72\t7\t2\t50\t20", "73\t7\t3\t30\t10");
            // Cost of one spoil. With 100, the spoils test's values read directly as hundredths of
            // the bar.
            mgr.archeryOtherGeneralCore.spils_cost = 100;
            // The stage scenes' camera looks down the stage from its start.
            foreach (long sceneId in new long[] { 9501, 9502 })
                GRefdataCoreMgr.instance.tdSceneRefMap.addRef(new TDSceneRefObj { id = sceneId, camera_setting = new ALCameraSetting { focusPosition = new Vector3(0, 0, 10) } });
            // Store box 9601 needs two of item 8101, and its show_desc is the text that the box
            // view test expects.
            GRefdataCoreMgr.instance.storeRoomBoxRefCore.addRef(new StoreRoomBoxRefObj { id = 9601, need_item = CommonCostItem.readFromStr("ITEM:8101:2"), reward_id = 9701, show_desc = "box_desc" });
            GRefdataCoreMgr.instance.rewardMap.addRef(new RewardRefObj { id = 9701 });
            // Common box 9502 is the box id that the step-change push hands over in the stage-up
            // test.
            GRefdataCoreMgr.instance.commonBoxRefCore.addRef(new CommonBoxRefObj { id = 9502, item = CommonCostItem.readFromStr("ITEM:8201:3") });
            // The target's art: three body parts 10 ahead of the slot, a little to the left, on the
            // layer that the bow aims at; the marker anchor inside the first.
            GameObject art = new GameObject("archery_target");
            // Inactive, because the object serves as a template in the prefab map and not as a
            // live scene object.
            art.SetActive(false);
            // Chain art, animator, collider: the collider holder sits at the animator's origin, so
            // the parts below end up 10 ahead of the slot and 1.5 to its left.
            Transform animator = child(child(art.transform, "animator", new Vector3(-1.5f, 0, 10)), "collider", Vector3.zero);
            child(art.transform, "ui_follow", new Vector3(-1.5f, 0, 10));
            for (int i = 1; i <= 3; i++)
            {
                // Parts stack downward by 4: part_1 at y 0, part_2 at -4 and part_3 at -8. With a
                // height of 4 each, they touch without overlapping.
                Transform part = child(animator, "part_" + i, new Vector3(0, 4 - 4 * i, 0));
                part.localScale = new Vector3(2, 4, 4);
                part.gameObject.layer = 24;
                part.gameObject.AddComponent<BoxCollider>();
            }
            // Stored under the same key as enemy 7's enemy_actor_index column.
            GActorPrefabResObjCore.instance.prefabs["archery_target"] = art;
        }

        /// <summary>
        /// Parses every row string against the tab-split titles, so each row needs one value per
        /// title in the same order. The whole list is then handed to the core's initData.
        /// </summary>
        private static void rows<T>(_TALBasicRefListCore<T> _core, string _titles, params string[] _rows) where T : BasicCSVRefdata, new()
        {
            _core.initData(_rows.Select(_r => { T row = new T(); row.parseFromString(_r, _titles.Split('\t')); return row; }).ToList());
        }

        /// <summary>
        /// Creates a named child at a local position. SetParent with false keeps local values, so
        /// the position set afterwards is relative to the parent.
        /// </summary>
        private static Transform child(Transform _parent, string _name, Vector3 _pos)
        {
            Transform trans = new GameObject(_name).transform;
            trans.SetParent(_parent, false);
            trans.localPosition = _pos;
            return trans;
        }

        /// <summary>Activity 950 running, the player in a team, 8 of 10 arrows; the components start and the init reply puts the player on stage 1.</summary>
        private static void setUp()
        {
            _addRows();
            // Esc rolls back one window at a time. The loop runs until the queue is empty, so the
            // last node is always the window the test itself opened.
            while (NPGUIQueueMgr.instance.nodes.Count > 0)
                NPGUIQueueMgr.instance.DoUIRollBackByEsc();
            // What an earlier test left pending runs out while no window shows.
            steps(2f);
            // setActivityStatus returns the activity entry; its main reference gets the team
            // group, so the activity and the team set on the next line agree.
            NPPlayer.instance.commonActivityComponent.setActivityStatus(950, EActivityStatus.START).ActivityMainRef.team_group_id = TEAM_GROUP;
            NPPlayer.instance.teamComponent.teamGroups[TEAM_GROUP] = new TeamGroupInfo { teamGroupId = TEAM_GROUP, myTeamInfo = new TeamInfo { teamId = 1 } };
            // Gives the counter the 8 of 10 that the game window shows as "8/10".
            NPPlayer.instance.lazyCdComp.setCount(6, 0, 8, 10);
            Host.initComponents();
            // The first test shows how this reply's values are read: level 1, 30 exp, 150 skill
            // energy, 40 spoils value, no reward stages, none playing, and one spoil item.
            Host.receive(new GS2GC_209_001_RetArcheryInit(0, 1, 30, 150, 40, new List<long>(), 0, new List<long> { 9401 }));
        }

        private static NPGGUIWndCustom open(string _objName, object _param = null, long _sceneId = 0)
        {
            // Queues a normal-layer window from the archery pack. The node's window must exist
            // right after AddNode, because top reads it at once.
            NPGUIQueueMgr.instance.AddNode(new NPGGUICustomWndQueueNode(PACK, _objName, EALUIWndLayer.NORMAL, _param, _sceneId));
            return top;
        }

        /// <summary>
        /// Window of the newest queue node. Last throws on an empty queue.
        /// </summary>
        private static NPGGUIWndCustom top { get { return NPGUIQueueMgr.instance.nodes.Last().wnd; } }

        /// <summary>From the entrance into stage 101 (scene 9501) as the player does, the host's input system entering the scene's dealer; the start reply starts the game.</summary>
        private static GTDAddSceneCustom enterGame(long _skillId = 0)
        {
            // The entrance opens on scene 1900002, the scene that the effect test also expects for
            // it.
            GUIWndArcheryMain entrance = (GUIWndArcheryMain)open("win_archery_entrance", null, 1900002);
            ALUGUICommon.click(entrance.btnGame);
            // Clicking play must already have added scene 9501, stage 101's scene; this lookup
            // runs before the start reply arrives.
            GTDAddSceneCustom scene = GTDCustomAddSceneMgr.instance.scenes[9501];
            // Start reply for chapter 101. _skillId is the skill offered: the freeze test passes 2
            // and the lock test passes 1.
            Host.receive(new GS2GC_209_008_RetStartChapter(0, 101, 0, _skillId));
            // One 0.1 s step lets the game start; the scroll test measures from after this step.
            ALMonoTaskMgr.instance.step(0.1f);
            return scene;
        }

        /// <summary>The server adds a target of the enemy instance in the slot.</summary>
        private static ArcheryGameUnitEnemy addTarget(long _dbId, long _instanceId = 71, long _slot = 1)
        {
            // The fourth value is the target's hp: a later change push with 40 makes getEnemyInfo
            // report 40.
            Host.receive(new GS2GC_209_050_OnAddTarget(new Common_TargetInfo(_dbId, _instanceId, _slot, 100), false));
            return ArcheryGameMgr.instance.getEnemyUnitByDbId(_dbId);
        }

        /// <summary>A touch pressed, held 0.3 s and let go at _pos; then the frames of 2 s (the flight, the hit's tips and request, a kill's death).</summary>
        private static List<byte[]> shoot(GTDAddSceneCustom _scene, Vector2 _pos)
        {
            // The press happens outside the capture, so the returned packets are only those that
            // the release and the 2 s after it send.
            _scene.currentInputDealer.onPress(null, new TouchInfo { curPos = _pos });
            steps(0.3f);
            return Host.sent(() =>
            {
                _scene.currentInputDealer.onUnPress(null, new TouchInfo { curPos = _pos });
                steps(2f);
            });
        }

        /// <summary>Aimed (with the 10% aim offset) at the first body part of a target in slot 1.</summary>
        private static readonly Vector2 AT_TARGET = new Vector2(609, 288);

        private static void steps(float _seconds)
        {
            // The 0.001 margin absorbs float drift in t: 0.3 s gives exactly 6 steps of 0.05 and 2
            // s gives 40, with no extra step when t lands a hair under the limit.
            for (float t = 0; t < _seconds - 0.001f; t += 0.05f)
                ALMonoTaskMgr.instance.step(0.05f);
        }

        /// <summary>The archery requests among those sent.</summary>
        private static List<string> orders(List<byte[]> _sent)
        {
            // Keeps only protocol 209 requests and drops anything else the client sends meanwhile.
            return Host.orders(_sent).Where(_o => _o.StartsWith("209/")).ToList();
        }

        // ---- server messages and requests

        [Fact]
        public void InitIsAskedOnComponentInitAndActivityStartAndItsReplySetsTheStage()
        {
            setUp();

            // setUp already started the components once. Starting them again and restarting the
            // activity each ask for init, which gives the two "209/1" entries expected below.
            List<byte[]> sent = Host.sent(Host.initComponents);
            sent.AddRange(Host.sent(() => NPPlayer.instance.commonActivityComponent.setActivityStatus(950, EActivityStatus.START)));
            // Level 2, 250 exp, 150 energy, 40 spoils value, reward stage 201 listed and playing,
            // and two spoil items; the asserts read each of these back.
            Host.receive(new GS2GC_209_001_RetArcheryInit(0, 2, 250, 150, 40, new List<long> { 201 }, 201, new List<long> { 9401, 9402 }));

            Assert.Equal(new[] { "209/1", "209/1" }, orders(sent));
            ActivityArcheryComponent archery = ModelUtil.archeryComponent;
            Assert.Equal(2, archery.level);
            Assert.Equal(250, archery.exp);
            Assert.Equal(150, archery.skillEnergyValue);
            Assert.Equal(40, archery.spoilsValue);
            Assert.Equal(2, archery.spoilsItemCount);
            Assert.Equal(new long[] { 201 }, archery.rewardStageIdList);
            Assert.Equal(201, archery.playingRewardStageInstanceId);
            // With one reward stage in the list, the badge count is 1.
            Assert.Equal(1, RefdataRedTipMgr.instance.getNodeByRefRedTipId(27003).count);
        }

        [Fact]
        public void GameWindowAsksStartAndRankAndShowsStageArrowsSpoilsSkillAndRank()
        {
            setUp();
            List<byte[]> sent = null;

            Dictionary<string, string> shown = Host.labels(() =>
            {
                // Requests are captured only while entering the game. The rank reply arrives
                // inside the label capture so that the rank labels get recorded.
                sent = Host.sent(() => enterGame());
                Host.receive(new GS2GC_209_007_RetRankScore(0, 500, 3, 2000, 1));
            });

            // The rank request goes out before the start request, as this order requires.
            Assert.Equal(new[] { "209/7", "209/8" }, orders(sent));
            Assert.Equal(101, Host.decode<GC2GS_209_008_ReqStartChapter>(sent.Last()).getChapterId());
            Assert.IsType<GUIWndArcheryGame>(top);
            Assert.Equal("archery_stage_name_1", shown["txtStageName"]);
            Assert.Equal("30/300", shown["txtStageProgress"]);
            Assert.Equal("8/10", shown["txtArrowCount"]);
            // "1" matches the single spoil item of setUp's init reply.
            Assert.Equal("1", shown["textSpoilsValue"]);
            Assert.Equal("1", shown["txtCanUseSkillTimes"]);
            // Only the end is checked, because the label has text before the score.
            Assert.EndsWith(" 500", shown["txtMyScore"]);
            Assert.Equal("3", shown["txtMyRank"]);
            Assert.Equal("2000", shown["txtTeamScore"]);
            Assert.Equal("1", shown["txtTeamRank"]);
        }

        [Fact]
        public void PushesDuringTheGameReachTheGameWindow()
        {
            setUp();
            enterGame();
            addTarget(5001);
            long hp = 0;

            List<string> shown = Host.texts(() =>
            {
                // The tips take turns: the first shows at once (the next waits for its animation).
                Host.receive(new GS2GC_209_058_OnGainRewardItem(new List<Common.Common_ItemInfo> { Host.item(1, 8301, 2) }));
                // One second lets the first tip's turn pass before the skill and target pushes.
                steps(1f);
                Host.receive(new GS2GC_209_052_OnSkillChg(250, 2, new Common.Common_PlayerBaseInfo()));
                Host.receive(new GS2GC_209_057_OnTargetChg(new Common_TargetInfo(5001, 71, 1, 40)));
                // Read inside the capture, right after the change push and before the removal
                // below clears the entry.
                hp = ModelUtil.archeryComponent.getEnemyInfo(5001).hp;
            });
            // The removal is watched as an event whose first argument is the removed target's db
            // id.
            List<object[]> removed = Host.listen(HotfixMsgType.ARCHERY_TARGET_REMOVE, () => Host.receive(new GS2GC_209_051_OnRemoveTarget(5001)));

            // The first text is the item tip, which ends with item id 8301.
            Assert.EndsWith("_8301", shown[0]);
            Assert.Equal(new[] { "txtNum: 2", "txtCanUseSkillTimes: 2" }, shown.Skip(1));
            Assert.Equal(40, hp);
            Assert.Equal(5001L, Assert.Single(removed)[0]);
            Assert.Null(ModelUtil.archeryComponent.getEnemyInfo(5001));
        }

        [Fact]
        public void HitReplyAddsToTheScoreAndItsBoxOpensTheBoxWindowUnlessHiddenForToday()
        {
            setUp();
            enterGame();
            Host.receive(new GS2GC_209_007_RetRankScore(0, 500, 3, 2000, 1));
            List<Common.Common_ItemInfo> box = new List<Common.Common_ItemInfo> { Host.item(6, 9601, 1) };
            // false lets the box window open; the true set below hides it for today.
            HotfixAccountSettingMgr.instance.hotfixAccountSetting.setLastOpenArcheryStoreBoxTime(false);

            // The first hit reply carries the box, so the box window opens above the game.
            Dictionary<string, string> shown = Host.labels(() => Host.receive(new GS2GC_209_004_RetArcheryTarget(0, 5001, 1, 30, 50, 0, 1, 1, 30, 110, 150, 170, box)));
            NPGGUIWndCustom boxWindow = top;
            // Esc closes the box window, which leaves the game on top for the second reply.
            NPGUIQueueMgr.instance.DoUIRollBackByEsc();
            HotfixAccountSettingMgr.instance.hotfixAccountSetting.setLastOpenArcheryStoreBoxTime(true);
            List<string> tips = Host.texts(() =>
            {
                // Same box, but hidden for today: the box window stays shut and only the reward
                // tip "txtNum: 1" shows.
                Host.receive(new GS2GC_209_004_RetArcheryTarget(0, 5002, 1, 30, 0, 0, 1, 1, 110, 140, 170, 180, box));
                steps(1f);
            });

            // The rank reply's 500 rises by 80 with the first hit, then by 30 to 610 with the
            // second.
            Assert.EndsWith(" 580", shown["txtMyScore"]);
            Assert.IsType<GGUIWndArcheryStoreBoxGet>(boxWindow);
            Assert.IsType<GUIWndArcheryGame>(top);
            Assert.Contains("txtNum: 1", tips);
            Assert.Equal(610, ModelUtil.archeryComponent.myScore);
        }

        [Fact]
        public void RewardStagePushesKeepTheListBadgeAndPlayingStageAndErrorRepliesShowTheirCode()
        {
            setUp();

            List<object[]> added = Host.listen(HotfixMsgType.ARCHERY_ADD_REWARD_STAGE, () =>
            {
                Host.receive(new GS2GC_209_054_OnAddRewardChapter(201));
                Host.receive(new GS2GC_209_054_OnAddRewardChapter(202));
            });
            Host.receive(new GS2GC_209_059_OnPlayingRewardChapterChg(201));
            long playing = ModelUtil.archeryComponent.playingRewardStageInstanceId;
            Host.receive(new GS2GC_209_060_OnRemoveRewardChapter(201));
            // Read between the two removals: one stage left keeps the badge at 1, and no stage
            // left takes it to 0.
            long badge = RefdataRedTipMgr.instance.getNodeByRefRedTipId(27003).count;
            Host.receive(new GS2GC_209_060_OnRemoveRewardChapter(202));
            // The non-zero first arguments 7, 8 and 9 are the codes that the last assert expects
            // as text.
            Host.receive(new GS2GC_209_002_RetCreateTarget(7, 0));
            Host.receive(new GS2GC_209_003_RetDestroyTarget(8, 0));
            Host.receive(new GS2GC_209_005_RetActiveSkill(9, 0));

            // Each added-stage event carries two values: (0, 1) for the first push and (1, 2) for
            // the second.
            Assert.Equal(new[] { (0, 1), (1, 2) }, added.Select(_a => ((int)_a[0], (int)_a[1])));
            Assert.Equal(201, playing);
            Assert.Equal(1, badge);
            // Removing stage 201, the playing one, also sets playingRewardStageInstanceId back to
            // 0.
            Assert.Equal(0, ModelUtil.archeryComponent.playingRewardStageInstanceId);
            Assert.Empty(ModelUtil.archeryComponent.rewardStageIdList);
            Assert.Equal(0, RefdataRedTipMgr.instance.getNodeByRefRedTipId(27003).count);
            // Each failed reply shows its code through the centre tip, in the order the replies
            // arrived.
            Assert.Equal(new[] { "error 7", "error 8", "error 9" }, GUIAddSceneCenterTip.shown.TakeLast(3));
        }

        [Fact]
        public void ActivityEndDuringTheGameOffersTheWayBackToTheEntrance()
        {
            setUp();
            enterGame();

            // Ending the activity while the game is open raises a message. Clicking its first
            // button puts the entrance in place of the game.
            NPPlayer.instance.commonActivityComponent.setActivityStatus(950, EActivityStatus.END);
            string text = MesMgr.instance.shown.Last().text;
            MesMgr.instance.click(0);

            Assert.Equal("#1_archery_close_tips", text);
            Assert.IsType<GUIWndArcheryMain>(top);
        }

        // ---- the game

        [Fact]
        public void TheStageScrollsAsksForATargetAndAShotAtItAsksTheServer()
        {
            setUp();
            GTDAddSceneCustom scene = enterGame();
            Transform stage = scene.sceneObjs["Group_scene"]["GameStage"].transform;
            float start = stage.localPosition.z;

            // After five seconds with no target, the game asks the server for one: exactly one
            // create request, for chapter 101.
            List<byte[]> asked = Host.sent(() => steps(5f));
            ArcheryGameUnitEnemy target = addTarget(5001);
            // The unit's object sits two levels below its slot object, which is named pos_1 for
            // slot 1.
            Transform slot = target.go.transform.parent.parent;
            scene.currentInputDealer.onPress(null, new TouchInfo { curPos = AT_TARGET });
            steps(0.3f);
            // Read while the touch is still held down.
            bool cancelAreaShown = ((GUIWndArcheryGame)top).goCancleSightAreaTips.activeSelf;
            List<object[]> flown = null;
            List<byte[]> sent = Host.sent(() => flown = Host.listen(HotfixMsgType.ARCHERY_SHOOTING_DONE, () =>
            {
                scene.currentInputDealer.onUnPress(null, new TouchInfo { curPos = AT_TARGET });
                steps(2f);
            }));

            // 3 a second for the 7.3 s since: the stage, and the camera with it (a frame behind at most).
            Assert.Equal(21.9, stage.localPosition.z - start, 0.01);
            // The camera follows the stage. The 0.2 tolerance covers the one-frame lag: 3 per
            // second times 0.05 s is 0.15.
            Assert.Equal(stage.position.z, WCGCameraController.instance.controlCamera.transform.position.z, 0.2);
            Assert.Equal(101, Host.decode<GC2GS_209_002_ReqCreateTarget>(Assert.Single(asked)).getChapterId());
            Assert.Equal("pos_1", slot.name);
            // Aiming shows where to let go to cancel; the arrow flies and hits.
            Assert.True(cancelAreaShown);
            // The flight event reports true for a shot that hit.
            Assert.Equal(true, Assert.Single(flown)[0]);
            GC2GS_209_004_ReqArcheryTarget hit = Host.decode<GC2GS_209_004_ReqArcheryTarget>(Assert.Single(sent));
            // Skill id 0, because the start reply gave no skill.
            Assert.Equal((101L, 5001L, 1L, 0L), (hit.getChapterId(), hit.getTargetId(), hit.getPositionId(), hit.getUseSkillId()));
            // The hit killed it: after its death time the target is gone and its slot free.
            Assert.True(target.isDeath);
            Assert.Null(ArcheryGameMgr.instance.getEnemyUnitByDbId(5001));
            Assert.False(slot.gameObject.activeSelf);
        }

        [Fact]
        public void AKillsPerfectTipComesBeforeItsRemovalWhenBothFallDueInOneFrame()
        {
            setUp();
            GTDAddSceneCustom scene = enterGame();
            ArcheryGameUnitEnemy target = addTarget(5001);
            scene.currentInputDealer.onPress(null, new TouchInfo { curPos = AT_TARGET });
            steps(0.3f);
            scene.currentInputDealer.onUnPress(null, new TouchInfo { curPos = AT_TARGET });
            // Runs until the unit dies, so it relies on the shot killing the 100 hp target; enemy
            // 7's death time is 1000 ms.
            while (!target.isDeath)
                ALMonoTaskMgr.instance.step(0.05f);

            // The 0.5 s tip runs before the 1 s removal, though one 2 s frame makes both due.
            List<object[]> tips = Host.listen(HotfixMsgType.ARCHERY_TARGET_HIT_PERFECT_TIP, () => ALMonoTaskMgr.instance.step(2f));

            Assert.Single(tips);
            Assert.Null(target.go);
        }

        [Fact]
        public void ATargetWhoseLifeRunsOutLeavesItsSlotAndTellsTheServer()
        {
            setUp();
            enterGame();
            ArcheryGameUnitEnemy target = addTarget(5001);

            // Enemy 7 lives 10000 ms: 9.9 s keeps it alive and the next 0.2 s ends it, so the
            // destroy request falls in the second capture.
            List<byte[]> before = Host.sent(() => steps(9.9f));
            List<byte[]> after = Host.sent(() => steps(0.2f));

            Assert.DoesNotContain("209/3", orders(before));
            // Picks the one packet whose byte at index 1 is 3, which is decoded on this same line
            // as the destroy request.
            GC2GS_209_003_ReqDestroyTarget destroy = Host.decode<GC2GS_209_003_ReqDestroyTarget>(after.Single(_p => _p[1] == 3));
            Assert.Equal((101L, 5001L), (destroy.getChapterId(), destroy.getTargetId()));
            Assert.Null(ArcheryGameMgr.instance.getEnemyUnitByDbId(5001));
            Assert.Null(target.go);
        }

        [Fact]
        public void FreezeStopsStageSpawnsAndLivesUntilItRunsOutThenTheCooldownStarts()
        {
            setUp();
            GTDAddSceneCustom scene = enterGame(2);
            Transform stage = scene.sceneObjs["Group_scene"]["GameStage"].transform;
            // Three seconds plus enterGame's 0.1 s, so the target arrives at 3.1 s.
            steps(3f);
            addTarget(5001);
            // Stage position when the freeze starts; it must not move during the freeze.
            float frozenAt = stage.localPosition.z;

            // Here the click itself sends the activation. The lock skill is different: its request
            // goes out with the shot.
            List<byte[]> activated = Host.sent(() => ALUGUICommon.click(((GUIWndArcheryGame)top).btnTeamSkill));
            // 2.9 s stays inside the 3 s freeze; the next 0.2 s crosses its end, which raises the
            // end event once.
            List<byte[]> whileFrozen = Host.sent(() => steps(2.9f));
            float stillAt = stage.localPosition.z;
            List<object[]> ended = Host.listen(HotfixMsgType.ARCHERY_END_ACTIVATE_SKILL, () => steps(0.2f));
            steps(0.5f);
            // Read half a second after the freeze ends, so the cooldown has already run a little;
            // the assert only bounds it.
            long cooldown = ArcheryGameMgr.instance.remainCDTimeMs;
            // Its 10 s life began at 3.1 s and the freeze added 3 s to it: it ends at 16.1 s, not 13.1 s.
            List<byte[]> lifeOn = Host.sent(() => steps(7f));
            List<byte[]> lifeEnd = Host.sent(() => steps(3f));

            Assert.Equal(new[] { "209/5" }, orders(activated));
            Assert.Empty(orders(whileFrozen));
            Assert.Equal(frozenAt, stillAt);
            Assert.Single(ended);
            Assert.True(stage.localPosition.z > stillAt);
            Assert.InRange(cooldown, 2000, 3000);
            Assert.False(ArcheryGameMgr.instance.hasActivateSkill);
            Assert.DoesNotContain("209/3", orders(lifeOn));
            Assert.Contains("209/3", orders(lifeEnd));
        }

        [Fact]
        public void UnfailingShotLocksTheTargetsAndItsArrowsFindThem()
        {
            setUp();
            GTDAddSceneCustom scene = enterGame(1);
            // Slot 2 is moved 5 to the side so that the two targets stand apart.
            scene.sceneObjs["Group_scene"]["GameStage"]["Enemy"]["pos_2"].transform.localPosition = new Vector3(5, 0, 0);
            addTarget(5001);
            addTarget(5002, 71, 2);

            ALUGUICommon.click(((GUIWndArcheryGame)top).btnTeamSkill);
            // Read before shooting: the click alone switches to SkillTakeAim and locks both
            // targets.
            int aimState = ArcheryGameMgr.instance.gameState;
            int locked = ArcheryGameMgr.instance.lockEnemyUnitList.Count;
            // Released at the screen origin, away from both targets, yet the arrows still reach
            // them.
            List<byte[]> sent = shoot(scene, Vector2.zero);

            Assert.Equal((int)_EGameState.SkillTakeAim, aimState);
            Assert.Equal(2, locked);
            // The activation request goes out with the release, not with the click, followed by
            // one hit per locked target.
            Assert.Equal(new[] { "209/5", "209/4", "209/4" }, orders(sent));
            List<GC2GS_209_004_ReqArcheryTarget> hits = sent.Where(_p => _p[1] == 4).Select(Host.decode<GC2GS_209_004_ReqArcheryTarget>).ToList();
            // Sorted, so the check does not depend on which hit is sent first.
            Assert.Equal(new long[] { 5001, 5002 }, hits.Select(_h => _h.getTargetId()).OrderBy(_id => _id));
            Assert.All(hits, _h => Assert.Equal((1L, 1L), (_h.getPositionId(), _h.getUseSkillId())));
        }

        // ---- the windows and their buttons

        [Fact]
        public void GameButtonsDrawTheSpoilsBuyArrowsAndAskTheRank()
        {
            setUp();
            enterGame();
            GUIWndArcheryGame game = (GUIWndArcheryGame)top;
            // A reward drawn at stage 1 with count 2; the title below shows both values.
            Archery_Reward reward = new Archery_Reward(1, new List<Common.Common_ItemInfo> { Host.item(1, 8401, 3) }, 2);

            List<byte[]> draw = Host.sent(() => ALUGUICommon.click(game.btnSpoilsDrawReward));
            Dictionary<string, string> shown = Host.labels(() => Host.receive(new GS2GC_209_006_RetDrawSpoilsReward(0, new List<Archery_Reward> { reward })));
            NPGGUIWndCustom bagReward = top;
            NPGUIQueueMgr.instance.DoUIRollBackByEsc();
            ALUGUICommon.click(game.btnAddArrow);
            // The buy window is read from its node, whose param must be the very same arrow item
            // reference.
            NPGGUICustomWndQueueNode buy = NPGUIQueueMgr.instance.nodes.Last();
            NPGUIQueueMgr.instance.DoUIRollBackByEsc();
            // Clicking the rank toggle's object asks for the rank again.
            List<byte[]> rank = Host.sent(() => ALUGUICommon.click(game.tgeScoreRank.gameObject));

            Assert.Equal(new[] { "209/6" }, orders(draw));
            Assert.IsType<GUIWndArcheryGetSpoilsReward>(bagReward);
            Assert.Equal("#1_archery_bagRewardStep_tip archery_stage_name_1 2", shown["txtTitle"]);
            Assert.Equal(0, ModelUtil.archeryComponent.spoilsItemCount);
            Assert.IsType<GGUIWndArcheryBuy>(buy.wnd);
            Assert.Same(HotfixRefdataCoreMgr.instance.archeryOtherGeneralCore.arrow_common_item, buy.param);
            Assert.Equal(new[] { "209/7" }, orders(rank));
        }

        [Fact]
        public void BuyArrowsListsOnlyWhatMakesUpArrowsAndUsesIt()
        {
            setUp();
            CommonItem arrow = HotfixRefdataCoreMgr.instance.archeryOtherGeneralCore.arrow_common_item;
            // Only 8502 gets a use option, which yields five arrows; 8501 has none, so the buy
            // list keeps a single row.
            GRefdataCoreMgr.instance.bagItemUseCore.addRef(new BagItemUseRefObj { id = 8502, option_item_list = new List<CommonCostItem> { CommonCostItem.readFromStr(arrow + ":5") } });
            NPPlayer.instance.bagComp.addItem(CommonEnum.EItemType.ITEM, 8501, 1);
            NPPlayer.instance.bagComp.addItem(CommonEnum.EItemType.ITEM, 8502, 1);

            GGUIWndArcheryBuy buy = (GGUIWndArcheryBuy)open("win_archery_buy", arrow);
            // The rows are private, so reflection reads _m_wBagItemWndList directly.
            List<GUIWndShopBagItem> rows = (List<GUIWndShopBagItem>)typeof(GGUIWndArcheryBuy).GetField("_m_wBagItemWndList", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).GetValue(buy);
            ALUGUICommon.click(Assert.Single(rows).btnUse);

            Assert.True(buy.bagTabShow.activeSelf);
            // Using the row spends one 8502.
            Assert.Equal(Tuple.Create(8502L, 1L), NPPlayer.instance.bagComp.usedItems.Last());
            NPGUIQueueMgr.instance.DoUIRollBackByEsc();
        }

        [Fact]
        public void RewardStageIsEnteredFromTheGameAndItsLastArrowOffersTheWayBack()
        {
            setUp();
            // Stage 201 is added before entering, so the game's reward-stage button has a stage to
            // offer.
            Host.receive(new GS2GC_209_054_OnAddRewardChapter(201));
            enterGame();
            ALUGUICommon.click(((GUIWndArcheryGame)top).btnRewardStage);
            GUIWndArcheryMesTwoBtnTwnTitle offer = (GUIWndArcheryMesTwoBtnTwnTitle)top;

            // The offer's right button enters the reward stage: rank first, then start, for
            // chapter 201.
            List<byte[]> enter = Host.sent(() => ALUGUICommon.click(offer.btnRight));
            Dictionary<string, string> shown = Host.labels(() =>
            {
                // Start reply for 201 with 10 arrows; the arrow push then sets 3, shown as "3/10".
                Host.receive(new GS2GC_209_008_RetStartChapter(0, 201, 10, 0));
                Host.receive(new GS2GC_209_055_OnRewardChapterArrowChg(3));
            });
            // Node of the reward game: scene 9502, with the stage id as its param.
            NPGGUICustomWndQueueNode rewardNode = NPGUIQueueMgr.instance.nodes.Last();
            // Zero arrows ends the stage; one 0.1 s step lets the done message appear.
            Host.receive(new GS2GC_209_055_OnRewardChapterArrowChg(0));
            steps(0.1f);
            string done = MesMgr.instance.shown.Last().text;
            // The message's first button asks for chapter 101 again and leaves the entrance just
            // below the top window.
            List<byte[]> back = Host.sent(() => MesMgr.instance.click(0));

            Assert.Equal(new[] { "209/7", "209/8" }, orders(enter));
            Assert.Equal(201, Host.decode<GC2GS_209_008_ReqStartChapter>(enter.Last()).getChapterId());
            Assert.Equal((9502L, (object)201L), (rewardNode.sceneId, rewardNode.param));
            Assert.Equal("3/10", shown["txtArrowCount"]);
            Assert.Equal("#1_archery_rewardStage_done_tip", done);
            Assert.Equal(101, Host.decode<GC2GS_209_008_ReqStartChapter>(back.Last()).getChapterId());
            Assert.IsType<GUIWndArcheryMain>(NPGUIQueueMgr.instance.nodes[NPGUIQueueMgr.instance.nodes.Count - 2].wnd);
        }

        [Fact]
        public void EntranceShowsTheTeamAndOffersATeamToPlayersWithout()
        {
            setUp();

            Dictionary<string, string> shown = Host.labels(() => open("win_archery_entrance", null, 1900002));
            GUIWndArcheryMain entrance = (GUIWndArcheryMain)top;
            ALUGUICommon.click(entrance.btnBox);
            NPGGUIWndCustom storeroom = top;
            NPGUIQueueMgr.instance.DoUIRollBackByEsc();
            // The group stays but the team info is dropped, so the play button offers a team
            // instead of starting the game.
            NPPlayer.instance.teamComponent.teamGroups[TEAM_GROUP].myTeamInfo = null;
            Dictionary<string, string> offer = Host.labels(() => ALUGUICommon.click(entrance.btnGame));

            Assert.Equal("#2_team_mine_tittle", shown["txtTeamName"]);
            // Opening the entrance asks the team component for the group's messages.
            Assert.Contains(TEAM_GROUP, NPPlayer.instance.teamComponent.remindMsgRequests);
            Assert.IsType<GUIWndStoreRoomMain>(storeroom);
            Assert.IsType<GUIWndArcheryMesTwoBtnTwnTitleNoClose>(top);
            Assert.Equal(("#1_team_noTeam1_tip", "#1_temp_create_btn"), (offer["txtMainContent"], offer["txtLeftBtn"]));
        }

        [Fact]
        public void StageUpShowsBothStagesAndTheTeamBoxRunsItsActionWhenClosed()
        {
            setUp();
            int ran = 0;

            // The stage-up param is the stage before and the stage after: 1 and 2.
            Dictionary<string, string> stageUp = Host.labels(() => open("win_archery_reward_stage_up", new List<object> { 1L, 2L }));
            ALUGUICommon.click(((GUIWndArcheryStageUp)top).btnGoNextStage);
            // The next-stage button empties the whole queue, leaving 0 nodes.
            int afterNext = NPGUIQueueMgr.instance.nodes.Count;
            Dictionary<string, string> view = Host.labels(() => open("win_archery_reward_stage_view"));
            // Team box 9502 with an action; the next-stage button must run that action exactly
            // once.
            open("win_archery_team_box_open", new List<object> { 9502L, (Action)(() => ran++) });
            ALUGUICommon.click(((GUIWndArcheryTeamBoxOpen)top).btnNextStage);

            Assert.Equal(("1", "2"), (stageUp["txtBeforeSpoilsLevel"], stageUp["txtAfterSpoilsLevel"]));
            Assert.Equal(("50", "80"), (stageUp["txtBeforeEnemyScore"], stageUp["txtAfterEnemyScore"]));
            Assert.Equal("#1_archery_stageStep_tip archery_stage_name_2", stageUp["txtStageName"]);
            Assert.Equal(0, afterNext);
            Assert.Equal("archery_stage_name_3", view["txtStageName"]);
            Assert.Equal(1, ran);
        }

        [Fact]
        public void StoreBoxFromAHitLeadsThroughTheStoreroomToTheBoxView()
        {
            setUp();
            // Box 31 of kind 9601 with a long life left, plus the bag items the views need: the
            // box itself and the two 8101 it requires.
            NPPlayer.instance.storeRoomBoxComp.boxes.Add(new StoreRoomBox { storeId = 31, boxItemId = 9601, leftLifeTime = 99999 });
            NPPlayer.instance.bagComp.addItem(CommonEnum.EItemType.STORE_ROOM_BOX, 9601, 1);
            NPPlayer.instance.bagComp.addItem(CommonEnum.EItemType.ITEM, 8101, 2);

            Dictionary<string, string> got = Host.labels(() => open("win_archery_store_box_get", new List<Common.Common_ItemInfo> { Host.item(6, 9601, 1) }));
            GGUIWndArcheryStoreBoxGet boxGet = (GGUIWndArcheryStoreBoxGet)top;
            // The ignore button sets the account's hide-for-today flag, which is read back next.
            ALUGUICommon.click(boxGet.ignoreBtn);
            bool ignored = HotfixAccountSettingMgr.instance.hotfixAccountSetting.LastOpenArcheryStoreBoxTime;
            // Go opens the storeroom. Its entry shows the box window's name with count 1, and the
            // storeroom asks "overdue 9601".
            Dictionary<string, string> room = Host.labels(() => ALUGUICommon.click(boxGet.btnGo));
            GUIWndStoreRoomMain storeroom = (GUIWndStoreRoomMain)top;
            // The first entry's click object opens the box view; btnOne then asks to use box 31
            // once.
            Dictionary<string, string> view = Host.labels(() => ALUGUICommon.click((GameObject)storeroom.boxItemList[0].GetSingleProperty("btnClick")));
            ALUGUICommon.click(((GUIWndStoreRoomBoxInfo)top).btnOne);

            Assert.True(ignored);
            Assert.Equal(got["txtName"], room["name"]);
            Assert.Equal("1", room["count"]);
            Assert.Contains("overdue 9601", NPPlayer.instance.storeRoomBoxComp.requests);
            Assert.Equal(("1", "box_desc"), (view["txtBoxCount"], view["desc"]));
            Assert.Equal("use_one 31", NPPlayer.instance.storeRoomBoxComp.requests.Last());
        }

        [Fact]
        public void EffectsOpenTheEntranceAndTheGameOfTheCurrentStage()
        {
            setUp();

            effect("OPEN_ARCHERY_MAIN");
            NPGGUICustomWndQueueNode entrance = NPGUIQueueMgr.instance.nodes.Last();
            // The game effect opens stage 101 on scene 9501 and sends rank, then start.
            List<byte[]> sent = Host.sent(() => effect("OPEN_ARCHERY_GAME"));
            NPGGUICustomWndQueueNode game = NPGUIQueueMgr.instance.nodes.Last();

            Assert.IsType<GUIWndArcheryMain>(entrance.wnd);
            Assert.Equal(1900002, entrance.sceneId);
            Assert.IsType<GUIWndArcheryGame>(game.wnd);
            Assert.Equal((9501L, (object)101L), (game.sceneId, game.param));
            Assert.Equal(new[] { "209/7", "209/8" }, orders(sent));
            // The start request is what MGGame records as reconnecting.
            Assert.Equal("209/8", MGGame.instance.reconnecting);
        }

        /// <summary>An effect's entry, called by class name as the client does.</summary>
        private static void effect(string _type)
        {
            // Finds the effect class by name in the hotfix assembly and calls its static
            // dealEffect with an empty string. A wrong name makes GetType return null, and the
            // call fails there.
            typeof(HotfixMain).Assembly.GetType("FENTEDOR.Hotfix.HotfixPlayerEffect_" + _type).GetMethod("dealEffect").Invoke(null, new object[] { "" });
        }

        // ---- the rules the jobs rest on

        [Fact]
        public void AStepToTheNextStageFillsTheOldBarPopsTheStageUpOnceAndItsBoxLeadsToTheNewStage()
        {
            setUp();
            enterGame();

            List<string> shown = Host.texts(() =>
            {
                // Step push: level 2 with 350 exp and team box 9502. Three seconds let the bar
                // animate through both stages.
                Host.receive(new GS2GC_209_053_OnArcheryStepChg(2, 350, 9502));
                steps(3f);
            });
            NPGGUICustomWndQueueNode stageUp = NPGUIQueueMgr.instance.nodes.Last();
            // Esc closes the stage-up window and uncovers the team box.
            NPGUIQueueMgr.instance.DoUIRollBackByEsc();
            NPGGUIWndCustom box = top;
            // The box's next-stage button clears boxId and asks to start chapter 102.
            List<byte[]> sent = Host.sent(() => ALUGUICommon.click(((GUIWndArcheryTeamBoxOpen)box).btnNextStage));

            // Stage 1 fills to its end (300 of 300), then stage 2 shows its name and goes on to 350 of 600.
            int filled = shown.IndexOf("txtStageProgress: 300/300");
            Assert.True(filled >= 0 && shown.IndexOf("txtStageName: archery_stage_name_2") > filled);
            Assert.Equal("txtStageProgress: 350/600", shown.Last(_t => _t.StartsWith("txtStageProgress")));
            Assert.IsType<GUIWndArcheryStageUp>(stageUp.wnd);
            Assert.Equal(new List<object> { 1L, 2L }, stageUp.param);
            Assert.IsType<GUIWndArcheryTeamBoxOpen>(box);
            Assert.Equal(0, ModelUtil.archeryComponent.boxId);
            Assert.Equal(102, Host.decode<GC2GS_209_008_ReqStartChapter>(sent.Last()).getChapterId());
            Assert.DoesNotContain(NPGUIQueueMgr.instance.nodes, _n => _n.wnd is GUIWndArcheryStageUp);
        }

        [Fact]
        public void SpoilsBarFillsToTheNewValueAndAWholeSpoilCountsUp()
        {
            setUp();
            enterGame();
            GUIWndArcheryGame game = (GUIWndArcheryGame)top;

            // The spoils value goes from setUp's 40 to 70; two seconds let the bar settle.
            Host.receive(new GS2GC_209_056_OnSpoilsValueChg(70, new List<long>()));
            steps(2f);
            float partial = game.sldSpoils.value;
            Dictionary<string, string> shown = Host.labels(() =>
            {
                Host.receive(new GS2GC_209_056_OnSpoilsValueChg(20, new List<long> { 9402 }));
                steps(4f);
            });

            // 40 to 70 of 100 (the bar shows what is missing); then past 100 to one more spoil and 20.
            Assert.Equal(0.3f, partial, 3);
            Assert.Equal("2", shown["textSpoilsValue"]);
            // The 20 left over after a whole spoil shows as 1 - 0.2.
            Assert.Equal(0.8f, game.sldSpoils.value, 3);
            Assert.Equal(2, ModelUtil.archeryComponent.spoilsItemCount);
        }

        [Fact]
        public void AHitIsNotReportedWithoutATeamInTheActivitysGroup()
        {
            setUp();
            GTDAddSceneCustom scene = enterGame();
            addTarget(5001);
            // Removing the group leaves the player with no team in the activity's group.
            NPPlayer.instance.teamComponent.teamGroups.Remove(TEAM_GROUP);
            List<byte[]> sent = null;

            // The hit still shows its flying tip, but no archery request goes out.
            List<object[]> hitTips = Host.listen(HotfixMsgType.ARCHERY_TARGET_FIRE_FLY_TIPS, () => sent = shoot(scene, AT_TARGET));

            Assert.Single(hitTips);
            Assert.Empty(orders(sent));
        }
    }
}

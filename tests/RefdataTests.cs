/*
 * Loads the hotfix tables from a temporary folder the way the client does, then checks loading,
 * patching and the handling of bad or missing tables. RefdataFixture writes one file for every
 * table field of HotfixRefdataCoreMgr, with small overrides from texts. It points RefdataResCore
 * at that folder and then runs the hotfix init and the table load once for the whole "Host"
 * collection. The tests therefore share singleton state, and a patch made in one test stays in the
 * shared manager.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using FENTEDOR;
using FENTEDOR.Hotfix;
using UnityEngine;
using Xunit;

namespace Hotfix.Tests
{
    /// <summary>
    /// The example's tables with these texts in place of some, in a folder, loaded once as the
    /// client does.
    /// </summary>
    public class RefdataFixture
    {
        /// <summary>
        /// Keyed by table objName, each text replaces that table's example file with a few rows
        /// whose values the tests assert, e.g. stages 1 and 2 on scene 9501 and reward stage 3 on
        /// 9502.
        /// </summary>
        public static readonly Dictionary<string, string> texts = new Dictionary<string, string>
        {
            { "archery_enemy", "id\tname\tenemy_life_time\n1\tgoblin\t30\n2\torc\t45" },
            { "archery_other", "key\tvalue\nskill_energy_limit\t100\narrow_common_item\tITEM:5001" },
            { "puzzle_line", "id\tline_id\tmap_reward_type_id\n1\t1\t10\n2\t2\t10" },
            { "intimacy_other", "key\tvalue\ngive_gift_need_romantic\t50" },
            { "puzzle_other", "key\tvalue\nvip_exp\t100" },
            { "archery_stage_instance", "id\tscene_id\tis_reward_stage\n1\t9501\tfalse\n2\t9501\tfalse\n3\t9502\ttrue" },
            { "general_task_step_reward", "id\tactivity_score\n1\t10\n2\t20\n3\t30\n4\t40" },
        };

        /// <summary>
        /// A new Guid per fixture keeps separate runs from writing into the same folder.
        /// </summary>
        public readonly string folder = Path.Combine(Path.GetTempPath(), "hotfix-refdata-" + Guid.NewGuid().ToString("N"));

        /// <summary>The client's start: HotfixMain.init, then the tables from the folder.</summary>
        public RefdataFixture()
        {
            // The files must exist and rootFolder must point at them before initRefdata loads.
            writeTables(folder, null);
            RefdataResCore.instance.rootFolder = folder;
            Host.initHotfix();
            HotfixMain.initRefdata();
        }

        /// <summary>Writes each table that the manager holds: the example's, or texts' where it has one; leaves out _skip.</summary>
        public static void writeTables(string _folder, string _skip)
        {
            foreach (FieldInfo field in typeof(HotfixRefdataCoreMgr).GetFields())
            {
                // A generic field type holds a list core whose first type argument is the row
                // type; otherwise the field type itself carries the static assetPath and objName.
                Type table = field.FieldType.IsGenericType ? field.FieldType.GetGenericArguments()[0] : field.FieldType;
                string file = Path.Combine((string)table.GetProperty("assetPath").GetValue(null), table.GetProperty("objName").GetValue(null) + ".txt");
                string objName = Path.GetFileNameWithoutExtension(file);
                if (objName == _skip)
                    continue;
                Directory.CreateDirectory(Path.Combine(_folder, Path.GetDirectoryName(file)));
                // An override from texts wins; otherwise the example table is copied from the
                // tables folder beside the test binaries.
                File.WriteAllText(Path.Combine(_folder, file), texts.GetValueOrDefault(objName) ?? File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "tables", file)));
            }
        }
    }

    [Collection("Host")]
    public class RefdataTests
    {
        private readonly RefdataFixture _m_fixture;

        public RefdataTests(RefdataFixture _fixture)
        {
            _m_fixture = _fixture;
        }

        [Fact]
        public void InitRefdataLoadsTheTablesThenRegistersOneSceneAStageScene()
        {
            // Reports begin with the step id followed by a space.
            Assert.Contains(WCGSingleton<EvenTrackingListener>.instance.reports, _r => _r.StartsWith(EvenConst.INIT_ILRUNTIME_HOTFIX_INIT_REFDATA_DONE.stepId + " "));
            // Scene 9501 has only normal stages and gets the archery scene; 9502 holds the reward
            // stage and gets the reward-stage scene.
            Assert.Same(GTDAddsceneArchery.instance, GTDCustomAddSceneMgr.instance.scenes[9501]);
            Assert.Same(GTDAddsceneArcheryRewardStage.instance, GTDCustomAddSceneMgr.instance.scenes[9502]);
            HotfixRefdataCoreMgr mgr = HotfixRefdataCoreMgr.instance;
            Assert.Equal("orc", mgr.archeryEnemyCore.getRef(2).name);
            Assert.Equal(45, mgr.archeryEnemyCore.getRef(2).enemy_life_time);
            Assert.Equal(100, mgr.archeryOtherGeneralCore.skill_energy_limit);
            // The text "ITEM:5001" is read into an item whose id is 5001.
            Assert.Equal(5001, mgr.archeryOtherGeneralCore.arrow_common_item.itemId);
        }

        [Fact]
        public void ListAndGeneralPatchesChangeTheLoadedTables()
        {
            HotfixRefdataCoreMgr mgr = HotfixRefdataCoreMgr.instance;

            // The patch uses an "ID" title, changes row 2, adds row 9 and leaves row 1 alone.
            Assert.True(RefPatcherMgr.instance.patchTable("puzzle_line", "ID\tmap_reward_type_id\n2\t11\n9\t12\n"));
            Assert.True(RefPatcherMgr.instance.patchTable("intimacy_other", "key\tvalue\ngive_gift_need_romantic\t75\n"));

            Assert.Equal(10, mgr.puzzleLineCore.getRef(1).map_reward_type_id);
            Assert.Equal(11, mgr.puzzleLineCore.getRef(2).map_reward_type_id);
            // line_id is not in the patch, so row 2 keeps its loaded value of 2.
            Assert.Equal(2, mgr.puzzleLineCore.getRef(2).line_id);
            Assert.Equal(12, mgr.puzzleLineCore.getRef(9).map_reward_type_id);
            Assert.Equal(75, mgr.intimacyGeneralCore.give_gift_need_romantic);
        }

        [Fact]
        public void ServerOnlyColumnIsSkippedAndRowsPastThePatchAreDropped()
        {
            // reward_num is no field: were it read, the row would count as failed.
            Assert.True(RefPatcherMgr.instance.patchTable("general_task_step_reward", "id\treward_num\n3\t99\n"));

            // Before the patch the table has ids 1 to 4; after patching only row 3, row 4 is gone.
            List<long> ids = HotfixRefdataCoreMgr.instance.generalTaskStepRewardCore.refList.Select(_r => _r._refId).ToList();
            Assert.Equal(new List<long> { 1, 2, 3 }, ids);
        }

        [Fact]
        public void RowsWithoutTitlesOrWithTooManyValuesAreLoggedAndKeepDefaults()
        {
            string bundle = Path.Combine(_m_fixture.folder, ArcheryEnemyRefObj.assetPath);
            // Row 1 has three values under two titles; row 2 is well formed.
            File.WriteAllText(Path.Combine(bundle, "too_many.txt"), "id\tname\n1\tgoblin\textra\n2\torc");
            CSVRefListCore<ArcheryEnemyRefObj> tooMany = new CSVRefListCore<ArcheryEnemyRefObj>(RefdataResCore.instance, ArcheryEnemyRefObj.assetPath, "too_many");
            // A loaded text is trimmed, so only a caller that has no title row passes none.
            ArcheryEnemyRefObj noTitle = new ArcheryEnemyRefObj();
            int done = 0;

            List<string> errors = Host.errors(() =>
            {
                // The callback still runs once, even though one row fails.
                tooMany.init(() => done++, null);
                noTitle.parseFromString("1\tgoblin", null);
            });

            Assert.Equal(1, done);
            Assert.Contains(errors, _e => _e.Contains("表格式错误"));
            Assert.Contains(errors, _e => _e.Contains("表没有标题行错误"));
            // The bad row stays in the list with its default id 0.
            Assert.Equal(new long[] { 0, 2 }, tooMany.refList.Select(_r => _r.id));
            Assert.Equal("orc", tooMany.refList[1].name);
            Assert.Equal(0, noTitle.id);
        }

        [Fact]
        public void AMissingTableIsReportedAndTheLoadNeverCallsBack()
        {
            string folder = _m_fixture.folder + "-missing";
            // A second folder that lacks only the mount_wood table.
            RefdataFixture.writeTables(folder, "mount_wood");
            bool calledBack = false;
            try
            {
                RefdataResCore.instance.rootFolder = folder;
                // A fresh manager keeps the shared instance, and the tables it has loaded,
                // unchanged.
                new HotfixRefdataCoreMgr().InitAllRefCore(() => calledBack = true);
            }
            finally
            {
                // rootFolder is restored even if the load throws, so later tests read the
                // fixture's folder again.
                RefdataResCore.instance.rootFolder = _m_fixture.folder;
            }

            // The failed table stops the load before its callback, and the failure is reported
            // with the row class name.
            Assert.False(calledBack);
            Assert.Contains(WCGSingleton<EvenTrackingListener>.instance.reports, _r => _r.EndsWith("无法初始化热更refdata:FENTEDOR.Hotfix.MountWoodRefObj"));
        }
    }
}

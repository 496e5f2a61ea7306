/*
 * Wires the hotfix layer into managers owned by the host game: windows, scenes, server protocol
 * handlers, config-table patchers and activity data components. init registers windows first, then
 * scenes, then protocol sub-dealers only on client versions below 1.9.41, and finally table
 * patchers, all inside one try/catch that logs and swallows failures. initDataComponent loads
 * account settings, registers data components and starts Model initialization, which reports back
 * through _onInitDone. initRefdata loads reference tables asynchronously and only then registers
 * archery stage scenes, because those scene ids come from the loaded rows. Static flags stop most
 * registration steps from running twice.
 */
using ALBasicProtocolPack;
using ALPackage;
using FENTEDOR.CustomUI;
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace FENTEDOR.Hotfix
{
    /// <summary>
    /// Every member is static, so the hasInit flags are shared by all callers, and nothing in this
    /// class ever clears them.
    /// </summary>
    public class HotfixMain
    {


        #region 注册界面
        /// <summary>
        /// 是否已经初始化所有的Wnd？用来防止重复初始化
        /// </summary>
        private static bool hasInitWnd = false;

        /// <summary>
        /// Maps fixed scene ids to singleton custom-scene handlers through regScene. The guard flag
        /// is set before any registration, so if a regScene call throws partway, a later call still
        /// stops at the guard and the remaining ids stay unregistered.
        /// </summary>
        internal static void regAllScene()
        {
            // hasInitScene is declared below this method. Static field initializers run before any
            // static method of the class, so declaration order has no effect here.
            if (hasInitScene)
            {
                Debug.LogError("重复initScene？");
                return;
            }
            hasInitScene = true;
            // Logging is gated on the host's showDebugOutput switch. Time.frameCount in the prefix
            // lets the start and done lines be matched to frames.
            if (_AALMonoMain.instance.showDebugOutput == true)
            {
                Debug.Log($"【{Time.frameCount}】[Hotfix] Scene register start");
            }

            #region 骏马

            // The handler passed is its class's shared instance, not a new object per
            // registration.
            regScene(1200001, GTDAddSceneTameHorse.instance);

            #endregion


            #region 驯马

            regScene(1200002, GTDAddSceneTameHorseEntrance.instance);

            #endregion


            #region 计谋
            regScene(1500001, GTDAddSceneMountainEntrance.instance);
            #endregion

            #region 骏马
            regScene(1900002, GTDAddSceneArcheryMain.instance);
            #endregion

            if (_AALMonoMain.instance.showDebugOutput == true)
            {
                Debug.Log($"【{Time.frameCount}】[Hotfix] Scene register done");
            }
        }
        
        /// <summary>
        /// Once-only flag for regAllScene; it is set at the start of that method, before any scene
        /// is registered.
        /// </summary>
        private static bool hasInitScene = false;

        /// <summary>
        /// 注册所有Wnd的方法
        /// </summary>
        internal static void regAllWnd()
        {
            // Same once-only pattern as regAllScene, with its own flag; the flag is set before the
            // first window is registered, so a throw partway through is not retried by a second
            // call.
            if (hasInitWnd)
            {
                Debug.LogError("重复initWnd？");
                return;
            }
            hasInitWnd = true;
            if (_AALMonoMain.instance.showDebugOutput == true)
            {
                Debug.Log($"【{Time.frameCount}】[Hotfix] Wnd register start");
            }
            #region 活动说明
            // Each call binds a window object, identified by a .unity3d asset path plus an object
            // name inside it, to a factory for its custom window. Many windows share one asset
            // path, so the object name is what tells them apart within that asset.
            regWnd("gui/act/common.unity3d", "win_get_activity_reward_score",  new GUIWndCommonAward_Factory());
            regWnd("gui/act/common.unity3d", "win_get_activity_reward_score_grade", new GUIWndCommonGradeReward_Factory());
            #endregion


            #region 计谋

            regWnd("gui/act/mountain.unity3d", "win_mountain_sacrifice", new GUIWndMountainSacrifice_Factory());
            regWnd("gui/act/mountain.unity3d", "win_mountain_select_hero",  new GUIWndMountainHeroSelect_Factory());
            regWnd("gui/act/mountain.unity3d", "win_mountain_select",  new GUIWndMountainGame_Factory());

            #endregion


            #region 驯马
            // A fresh factory instance is created for every registration; no factory object is
            // shared between two window names.
            regWnd("gui/act/tame.unity3d", "win_tame_entrance", new GUIWndTameHorseMain_Factory());
            regWnd("gui/act/tame.unity3d", "win_tame_buy", new GUIWndTameHorseBuy_Factory());
            regWnd("gui/act/tame.unity3d", "win_tame_record", new GUIWndTameHorseGainRecord_Factory());
            regWnd("gui/act/tame.unity3d", "win_tame_horse", new GUIWndTameHorseGame_Factory());
            regWnd("gui/act/tame.unity3d", "win_tame_gain_horse", new GUIWndTameHorseBatchHorseGet_Factory());
            regWnd("gui/act/tame.unity3d", "win_horse_tooltip", new GUIWndTameHorseTip_Factory());
            #endregion


            #region 亲密度


            regWnd("gui/act/intimacy.unity3d", "win_intimacy", new GUIWndIntimacyMain_Factory());
            regWnd("gui/act/intimacy.unity3d", "win_intimacy_game", new GUIWndIntimacyMake_Factory());
            regWnd("gui/act/intimacy.unity3d", "win_intimacy_jewel", new GUIWndIntimacyJewelStore_Factory());
            regWnd("gui/act/intimacy.unity3d", "win_congratulations_unlock", new GUIWndIntimacyUnlockTitle_Factory());
            regWnd("gui/act/intimacy.unity3d", "win_activity_title_details", new GUIWndIntimacyTitleDetail_Factory());
            regWnd("gui/act/intimacy.unity3d", "win_intimacy_consort_select", new GUIWndIntimacyConsortSelect_Factory());
            regWnd("gui/act/intimacy.unity3d", "win_intimacy_reward_score_grade", new GUIWndIntimacyBraceletGradeReward_Factory());
            regWnd("gui/act/intimacy.unity3d", "win_intimacy_game_bracelet_over", new GUIWndIntimacyMakeBraceletOver_Factory());
            #endregion
            
            #region 通用 斋月
            regWnd("gui/act/festival.unity3d", "win_activity_festival_gather", new GUIWndRamadanMain_Factory());
            regWnd("gui/act/festival.unity3d", "win_activity_festival_gather_eat_food_choose_tip", new GUIWndGeneralActivityFoodChooseTip_Factory());
            regWnd("gui/act/festival.unity3d", "win_activity_festival_gather_eat_food_gain_ticket", new GUIWndGeneralActivityFoodGainTicket_Factory());
            regWnd("gui/act/festival.unity3d", "win_activity_festival_gather_eat_food_blessing", new GUIWndGeneralActivityLuckFoodTip_Factory());
            regWnd("gui/act/festival.unity3d", "win_activity_festival_gather_eat_food_reward_preview", new GUIWndGeneralActivityFoodPreview_Factory());
            #endregion

            #region 水果 切水果
            regWnd("gui/act/festival.unity3d", "win_activity_festival_gather_cut_fruit_game", new GGUIWndCutFruitGame_Factory());
            regWnd("gui/act/festival.unity3d", "win_activity_festival_gather_plate_level_up", new GGUIWndFruitPlateLevelUp_Factory());
            regWnd("gui/act/festival.unity3d", "win_activity_festival_gather_cut_fruit_buy", new GGUIWndEnergyBuy_Factory());
            regWnd("gui/act/festival.unity3d", "win_activity_festival_gather_cut_fruit_make", new GUIWndFruitPlatter_Factory());
            regWnd("gui/act/festival.unity3d", "win_activity_festival_gather_cut_fruit_sell", new GUIWndFruitsell_Factory());
            regWnd("gui/act/festival.unity3d", "win_activity_festival_gather_cut_fruit_business_buy", new GUIWndFruitBuy_Factory());
            regWnd("gui/act/festival.unity3d", "win_activity_festival_gather_cut_fruit_business", new GUIWndFruitBusiness_Factory());
            regWnd("gui/act/festival.unity3d", "win_activity_festival_gather_cut_fruit_main_new", new GUIWndGeneralActivityGetConsortFruits_Factory());
            regWnd("gui/act/festival.unity3d", "win_activity_festival_gather_cut_fruit_get_item", new GUIWndGeneralActivityGetConsortFruitsGetItem_Factory());
            regWnd("gui/act/festival.unity3d", "win_activity_festival_gather_cut_fruit_get_consort", new GUIWndGeneralActivityGetConsortFruitsGetConsort_Factory());
            #endregion


            #region 寻宝
            regWnd("gui/act/puzzle.unity3d", "win_puzzle_basics_reward", new GUIWndPuzzleBasicReward_Factory());
            regWnd("gui/act/puzzle.unity3d", "win_puzzle_box", new GUIWndPuzzleBox_Factory());
            regWnd("gui/act/puzzle.unity3d", "win_puzzle_buff_luck", new GUIWndPuzzleBuffLuck_Factory());
            regWnd("gui/act/puzzle.unity3d", "win_puzzle_buff_select", new GUIWndPuzzleBuffSelect_Factory());
            regWnd("gui/act/puzzle.unity3d", "win_puzzle_continuous_get_reward", new GUIWndPuzzleRollReward_Factory());
            regWnd("gui/act/puzzle.unity3d", "win_puzzle_double_buff", new GUIWndPuzzleBuffGod_Factory());
            regWnd("gui/act/puzzle.unity3d", "win_puzzle_main", new GUIWndPuzzleMain_Factory());
            regWnd("gui/act/puzzle.unity3d", "win_puzzle_special_incident", new GUIWndPuzzleBuffDialog_Factory());
            regWnd("gui/act/puzzle.unity3d", "win_puzzle_discover_treasure", new GUIWndPuzzleMapDoneReward_Factory());
            regWnd("gui/act/puzzle.unity3d", "win_puzzle_box_help_num", new GUIWndPuzzleBoxHelp_Factory());
            regWnd("gui/act/puzzle.unity3d", "win_puzzle_help_friend_request", new GUIWndPuzzleHelpFriendRequest_Factory());
            regWnd("gui/act/puzzle.unity3d", "win_puzzle_activity_end_tip", new GUIWndPuzzleEndTip_Factory());
            regWnd("gui/act/puzzle.unity3d", "win_puzzle_vip_page_tip", new GUIWndPuzzleVipTip_Factory());
            #endregion
            #region 嗨购寻宝

            // These reuse the puzzle asset path with a crystal_ prefix on the object name, so they
            // sit in the same asset as the plain puzzle windows but get separate factories.
            regWnd("gui/act/puzzle.unity3d", "win_crystal_puzzle_basics_reward", new GUIWndCrystalPuzzleBasicReward_Factory());
            regWnd("gui/act/puzzle.unity3d", "win_crystal_puzzle_box", new GUIWndCrystalPuzzleBox_Factory());
            regWnd("gui/act/puzzle.unity3d", "win_crystal_puzzle_buff_luck", new GUIWndCrystalPuzzleBuffLuck_Factory());
            regWnd("gui/act/puzzle.unity3d", "win_crystal_puzzle_buff_select", new GUIWndCrystalPuzzleBuffSelect_Factory());
            regWnd("gui/act/puzzle.unity3d", "win_crystal_puzzle_continuous_get_reward", new GUIWndCrystalPuzzleRollReward_Factory());
            regWnd("gui/act/puzzle.unity3d", "win_crystal_puzzle_double_buff", new GUIWndCrystalPuzzleBuffGod_Factory());
            regWnd("gui/act/puzzle.unity3d", "win_crystal_puzzle_special_incident", new GUIWndCrystalPuzzleBuffDialog_Factory());
            regWnd("gui/act/puzzle.unity3d", "win_crystal_puzzle_discover_treasure", new GUIWndCrystalPuzzleMapDoneReward_Factory());
            regWnd("gui/act/puzzle.unity3d", "win_crystal_puzzle_box_help_num", new GUIWndCrystalPuzzleBoxHelp_Factory());

            #endregion
            #region 宠物探险
            // This entry's path sits directly under gui/ rather than gui/act/; the string is
            // passed to the window manager unchanged.
            regWnd("gui/pet_exploration.unity3d", "win_pet_exploration_guide", new GGUIWndPlayPreview_Factory());//宠物探索引导UI
            #endregion
            
            #region 骏马
            // These paths start with add_pack/, unlike the entries above; regWnd passes each path
            // through unchanged.
            regWnd("add_pack/gui/act/archery.unity3d", "win_archery_entrance",new GUIWndArcheryMain_Factory());//射箭主界面
            regWnd("add_pack/gui/act/archery.unity3d", "win_archery_game",new GUIWndArcheryGame_Factory());//射箭游戏界面
            regWnd("add_pack/gui/act/archery.unity3d", "win_archery_reward_stage_up",new GUIWndArcheryStageUp_Factory());//升级提示界面
            regWnd("add_pack/gui/act/archery.unity3d", "win_archery_reward_stage_view",new GUIWndArcheryStageRewardView_Factory());//总领预览界面
            regWnd("add_pack/gui/act/archery.unity3d", "win_archery_get_bag_reward",new GUIWndArcheryGetSpoilsReward_Factory());//抽奖界面
            regWnd("add_pack/gui/act/archery.unity3d", "win_archery_buy",new GGUIWndArcheryBuy_Factory());//购买界面
            regWnd("add_pack/gui/act/archery.unity3d", "win_archery_store_box_get",new GGUIWndArcheryStoreBoxGet_Factory());//领取藏宝箱界面
            regWnd("add_pack/gui/act/archery.unity3d", "win_archery_storeroom",new GUIWndStoreRoomMain_Factory());//仓库界面
            regWnd("add_pack/gui/act/archery.unity3d", "win_archery_store_view",new GUIWndStoreRoomBoxInfo_Factory());//藏宝箱界面
            regWnd("add_pack/gui/act/archery.unity3d", "win_archery_mes_two_btn_two_title",new GUIWndArcheryMesTwoBtnTwnTitle_Factory());
            regWnd("add_pack/gui/act/archery.unity3d", "win_archery_mes_two_btn_two_title_no_close",new GUIWndArcheryMesTwoBtnTwnTitleNoClose_Factory());
            regWnd("add_pack/gui/act/archery.unity3d", "win_archery_team_box_open",new GUIWndArcheryTeamBoxOpen_Factory());//开宝箱界面
            #endregion
            if (_AALMonoMain.instance.showDebugOutput == true)
            {
                Debug.Log($"【{Time.frameCount}】[Hotfix] Wnd register done");
            }
        }

        /// <summary>
        /// Registers one custom scene per distinct scene_id in the archery stage reference rows,
        /// using the reward-stage handler when is_reward_stage is true and the regular archery
        /// handler otherwise. It reads HotfixRefdataCoreMgr data, so it only finds rows after the
        /// reference cores are loaded, which is why initRefdata calls it from its completion
        /// callback. It has no once-only flag; the HashSet only removes duplicates within one call.
        /// </summary>
        public static void regArcheryStageScene()
        {
            // The first row seen for an id decides its handler. For example, rows (scene 7, reward
            // false) then (scene 7, reward true) register scene 7 once, with GTDAddsceneArchery,
            // and the second row is skipped.
            HashSet<long> hasRegScene = new HashSet<long>();
            ArcheryStageInstanceRefObj tempObj = null;
            // The list is read through the singleton on every pass; an empty list registers
            // nothing.
            for (int i = 0; i < HotfixRefdataCoreMgr.instance.archeryStageInstanceCore.refList.Count; i++)
            {
                tempObj = HotfixRefdataCoreMgr.instance.archeryStageInstanceCore.refList[i];
                // Null rows are skipped without recording any id, so they never block a later row.
                if(tempObj==null)
                    continue;
                long sceneId = tempObj.scene_id;
                if(hasRegScene.Contains(sceneId))
                    continue;
                // Only an exact true takes the reward branch; any other value of is_reward_stage
                // falls to the regular archery handler.
                if (tempObj.is_reward_stage==true)
                {
                    regScene(sceneId, GTDAddsceneArcheryRewardStage.instance);
                }
                else
                {
                    regScene(sceneId, GTDAddsceneArchery.instance);
                }
                // The id is recorded only after regScene returns; if regScene throws, the
                // exception leaves this method and the rest of the list is not processed.
                hasRegScene.Add(sceneId);
            }
        }
        
        /// <summary>
        /// Single path by which every scene id reaches GTDCustomAddSceneMgr, used both by the fixed
        /// list in regAllScene and by the data-driven archery stages. It adds only optional debug
        /// logging around the call.
        /// </summary>
        internal static void regScene(long _sceneId,GTDAddSceneCustom _customScene)
        {
            if (_AALMonoMain.instance.showDebugOutput == true)
            {
                Debug.Log($"【{Time.frameCount}】[Hotfix] Wnd register scene====={_sceneId}");
            }
            GTDCustomAddSceneMgr.instance.regScene(_sceneId, _customScene);
        }

        /// <summary>
        /// 注册wnd的辅助方法
        /// </summary>
        /// <param name="_assetPath"></param>
        /// <param name="_objName"></param>
        /// <param name="_wndFactory"></param>
        internal static void regWnd(string _assetPath,string _objName,ICustomWndFactory _wndFactory)
        {
            // Pass-through to NPGGUICustomWndMgr; every registration in regAllWnd goes through
            // this one call.
            NPGGUICustomWndMgr.instance.regWnd(_assetPath, _objName, _wndFactory);
        }
        #endregion
        /// <summary>
        /// Returns the node-type name table held by NodeUIViewConst; nothing here builds or changes
        /// it.
        /// </summary>
        public static Dictionary<string, string> getHotfixNodeTypeDict()
        {
            return NodeUIViewConst.nodeUIViewConstDict;
        }
        /// <summary>
        /// 进行初始化
        /// </summary>
        public static void init()
        {
            // One try block covers all four steps in order, so an exception in an earlier step
            // skips every later one. It is logged with the full exception text and not rethrown,
            // so the caller gets no sign of the failure.
            try
            {
                // Windows are registered before scenes. Each step has its own once-only flag, so
                // calling init a second time logs duplicate errors instead of registering anything
                // twice.
                regAllWnd();
                regAllScene();
                //协议处理在1.9.41添加，之前版本不处理这个协议需要热更处理
                if (NPClientSCVersion.main < 1 || (NPClientSCVersion.main == 1 && (NPClientSCVersion.sub < 9 || (NPClientSCVersion.sub == 9 && NPClientSCVersion.patch < 41))))
                {
                    // The condition compares main.sub.patch with 1.9.41 part by part. 1.9.40
                    // passes (main 1, sub 9, patch 40 < 41), 1.8.99 passes (sub 8 < 9), and any
                    // 0.x passes. 1.9.41, 1.10.0 and 2.0.0 all fail, so on those clients no hotfix
                    // dealers are registered here.
                    initProtocolDealer();
                }

                //配置表处理
                initTablePatch();
            }
            catch (Exception e)
            {
                Debug.LogError($"调用Hotfix函数HotfixMain.init()时发生Exception\n{e}");
            }
        }
        #region 注册配置表
        /// <summary>
        /// 是否已经初始化最新的电量配置表patcher，用来防止重复初始化
        /// </summary>
        static bool hasInitTablePatcher = false;
        /// <summary>
        /// Marks the food_reward field as server-only with RefPatcherMgr, then registers one
        /// patcher per table. The flag is set after addOnlyServerUse returns but before the first
        /// patcher is added. A throw from addOnlyServerUse leaves the flag unset, while a throw
        /// from a registPatcher call leaves it set and the later patchers unregistered.
        /// </summary>
        private static void initTablePatch()
        {
            if (hasInitTablePatcher == true)
            {
                Debug.LogError("重复initTablePatcher？");
                return;
            }
            // A new list is built on each call and handed to RefPatcherMgr in a single
            // addOnlyServerUse call.
            List<string> onlyServerUseFields = new List<string>
            {
                "food_reward"
            };
            RefPatcherMgr.instance.addOnlyServerUse(onlyServerUseFields);
            hasInitTablePatcher = true;
            // Each patcher is a new instance whose type name ends in a table name; this line order
            // is the order RefPatcherMgr receives them.
            RefPatcherMgr.instance.registPatcher(new TablePatcher_mount_totem());
            RefPatcherMgr.instance.registPatcher(new TablePatcher_mount_other());
            RefPatcherMgr.instance.registPatcher(new TablePatcher_tame_horse_other());
            RefPatcherMgr.instance.registPatcher(new TablePatcher_intimacy_other());
            RefPatcherMgr.instance.registPatcher(new TablePatcher_general_task());
            RefPatcherMgr.instance.registPatcher(new TablePatcher_general_task_step_reward());
            RefPatcherMgr.instance.registPatcher(new TablePatcher_fruits_other());
            RefPatcherMgr.instance.registPatcher(new TablePatcher_fresh_fruit_platter());
            RefPatcherMgr.instance.registPatcher(new TablePatcher_puzzle_line());
            RefPatcherMgr.instance.registPatcher(new TablePatcher_puzzle_other());
            RefPatcherMgr.instance.registPatcher(new TablePatcher_puzzle_pool());
            RefPatcherMgr.instance.registPatcher(new TablePatcher_crystal_puzzle_line());
            RefPatcherMgr.instance.registPatcher(new TablePatcher_crystal_puzzle_other());
            RefPatcherMgr.instance.registPatcher(new TablePatcher_crystal_puzzle_pool());
            RefPatcherMgr.instance.registPatcher(new TablePatcher_bag_item_use());

        }
        #endregion
        /// <summary>
        /// 是否已经注册数据组件，用来防止重复注册
        /// </summary>
        static bool hasRegisterComp = false;
        /// <summary>
        /// Adds ten activity data components to the Model singleton. Unlike the other guarded
        /// methods, a repeat call returns silently without logging. The flag is set only after the
        /// last RegisterComponent call, so if one of them throws, a later call starts again from
        /// the first component.
        /// </summary>
        private static void initRegisterComp()
        {
            if (hasRegisterComp == true)
            {
                return;
            }
            // These must be in Model before initDataComponent calls initComponents, which is why
            // initRegisterComp runs first there.
            Model.Instance.RegisterComponent(new ActivityMountainComponent());
            Model.Instance.RegisterComponent(new ActivityIntimacyComponent());
            Model.Instance.RegisterComponent(new ActivityTameHorseComponent());
            Model.Instance.RegisterComponent(new ActivityGeneralFoodComponent());
            Model.Instance.RegisterComponent(new ActivityGeneralTaskComponent());
            Model.Instance.RegisterComponent(new ActivityGeneralFruitsComponent());
            Model.Instance.RegisterComponent(new ActivityGeneralOnTimeGiftComponent());
            Model.Instance.RegisterComponent(new ActivityPuzzleComponent());
            Model.Instance.RegisterComponent(new ActivityPuzzleCrystalComponent());
            Model.Instance.RegisterComponent(new ActivityArcheryComponent());
            hasRegisterComp = true;
        }
        /// <summary>
        /// 初始化数据组件相关
        /// </summary>
        public static void initDataComponent()
        {
            // Order matters: account settings are loaded, then components are registered, and only
            // then is Model asked to initialize them, with _onInitDone as its completion callback.
            // Any exception from these three calls is logged and swallowed, and this method never
            // calls _onInitDone itself.
            try
            {
                initAccountSetting();
                initRegisterComp();

                Model.Instance.initComponents(_onInitDone);
            }
            catch (Exception e)
            {
                Debug.LogError($"调用Hotfix函数HotfixMain.initDataComponent()时发生Exception\n{e}");
            }
        }
        /// <summary>
        /// 如果本脚本有需要自定义的窗口类返回实例代码,如果没有则不返回
        /// 此函数的意义是在窗口打开的时候让热更脚本指定一个具体的类对窗口进行自定义的初始化
        /// </summary>
        /// <param name="_customTag">自定义tag</param>
        /// <param name="_wnd"></param>
        /// <returns></returns>
        public static NPGGUISubWndCustom getCustomeHotfixWndObj(string _customTag, GUIMonoSkin _wnd)
        {
            // Both branches return null: for any _customTag and any _wnd, null or not, this method
            // yields no custom sub-window object.
            if (_wnd == null)
                return null;

            return null;
        }

#region 账户配置管理相关

        /// <summary>
        /// Delegates to HotfixAccountSettingMgr.initAll. initDataComponent calls it first, so it
        /// completes before any data component is registered.
        /// </summary>
        private static void initAccountSetting()
        {
            HotfixAccountSettingMgr.instance.initAll();
        }

        /// <summary>
        /// Delegates to HotfixAccountSettingMgr.deleteAll; no hasInit flag is touched.
        /// </summary>
        public static void deleteAccountSetting()
        {
            HotfixAccountSettingMgr.instance.deleteAll();
        }
#endregion

        /// <summary>
        /// Delegates teardown to Model.Instance.discard. None of the once-only flags are cleared
        /// here, so init, initRefdata and the other guarded methods still log and return on a later
        /// call.
        /// </summary>
        public static void discard()
        {
            Model.Instance.discard();
        }

        public static void setSCVersion()
        {
            // Passes the hotfix's own main, sub, patch and build numbers from HotfixSCVersion to
            // the ILRuntime global hotfix manager. This version is separate from
            // NPClientSCVersion, which init compares against 1.9.41.
            ALPackage.ALHotfixMgr_ILRuntime_Global.instance.setVersion(HotfixSCVersion.instance.main,HotfixSCVersion.instance.sub,HotfixSCVersion.instance.patch,HotfixSCVersion.instance.build);
        }
        /// <summary>
        /// 初始化数据组件完成的回调
        /// </summary>
        /// <param name="_isAllInitDone"></param>
        private static void _onInitDone(bool _isAllInitDone)
        {
            // Forwards the flag from Model.initComponents unchanged to the MGGame singleton, so
            // the game side decides what happens when not every component finished initializing.
            WCGSingleton<MGGame>.instance.aftInitHotfixData(_isAllInitDone);
        }

        #region 服务器协议注入
        /// <summary>
        /// 是否已经初始化协议处理，用来防止重复初始化
        /// </summary>
        static bool hasInitProtocol = false;

        /// <summary>
        /// Builds one main-order dealer per activity protocol group, fills it with sub-dealer
        /// objects and registers the group with NPGSProtocolDispather. It is public, so it can run
        /// outside init; the guard keeps a second call from registering every group again. init
        /// only calls it for client versions below 1.9.41.
        /// </summary>
        public static void initProtocolDealer()
        {
            if (hasInitProtocol == true)
            {
                Debug.LogError("重复initProtocol？");
                return;
            }

            // The flag is set before any group is built, so a failure partway leaves the later
            // groups unregistered and a retry stops at the guard.
            hasInitProtocol = true;
            #region 计谋
            // The first constructor argument is the main order byte for this group; the second is
            // 70 here and in most groups. All sub-dealers are added before the group is passed to
            // RegProtocol.
            ALBasicProtocolMainOrderDealer dealer200 = new ALBasicProtocolMainOrderDealer((byte)200, 70);
            dealer200.regDealer(new GSSubDealer_200_001_RetMountainInfo());
            dealer200.regDealer(new GSSubDealer_200_002_RetPlacePole());
            dealer200.regDealer(new GSSubDealer_200_003_RetCombineTotem());
            dealer200.regDealer(new GSSubDealer_200_004_RetSacrifyPole());
            dealer200.regDealer(new GSSubDealer_200_005_RetTakeGifts());
            dealer200.regDealer(new GSSubDealer_200_006_RetSacrifyTotem());
            dealer200.regDealer(new GSSubDealer_200_007_RetRoundStart());
            dealer200.regDealer(new GSSubDealer_200_008_RetSetHero());
            dealer200.regDealer(new GSSubDealer_200_009_RetFinishPole());

            dealer200.regDealer(new GSSubDealer_200_052_OnAddPoleSection());
            dealer200.regDealer(new GSSubDealer_200_053_OnGainPoleItem());
            dealer200.regDealer(new GSSubDealer_200_054_OnFaithChged());
            dealer200.regDealer(new GSSubDealer_200_055_OnGiftCountChged());
            dealer200.regDealer(new GSSubDealer_200_056_OnRemovedPole());
            dealer200.regDealer(new GSSubDealer_200_057_OnClearPoleSections());
            dealer200.regDealer(new GSSubDealer_200_058_OnCurHeroIdChged());
            // The group is registered with the dispatcher only after its last sub-dealer is added.
            NPGSProtocolDispather.instance.RegProtocol(dealer200);
            #endregion

            #region 亲密度
            // Same build pattern as the group above, for main order 201: create the dealer, add
            // every sub-dealer, then register it once.
            ALBasicProtocolMainOrderDealer dealer201 = new ALBasicProtocolMainOrderDealer((byte)201, 70);
            dealer201.regDealer(new GSSubDealer_201_001_RetIntimacy());
            dealer201.regDealer(new GSSubDealer_201_002_RetMakeNecklace());
            dealer201.regDealer(new GSSubDealer_201_003_RetDrawReward());
            dealer201.regDealer(new GSSubDealer_201_004_RetGiveBracelete());
            dealer201.regDealer(new GSSubDealer_201_005_RetGiveNecklace());
            dealer201.regDealer(new GSSubDealer_201_006_RetMakeBracelet());
            dealer201.regDealer(new GSSubDealer_201_011_RetJewelList());
            dealer201.regDealer(new GSSubDealer_201_012_RetStartMakeBracelet());
            dealer201.regDealer(new GSSubDealer_201_013_RetEndMakeBracelet());

            dealer201.regDealer(new GSSubDealer_201_050_OnUpdateMakeBracelete());
            dealer201.regDealer(new GSSubDealer_201_053_OnAddBracelete());
            dealer201.regDealer(new GSSubDealer_201_054_OnRemoveBracelete());
            dealer201.regDealer(new GSSubDealer_201_058_OnUpdateRewardCount());
            dealer201.regDealer(new GSSubDealer_201_060_OnUpdateRomantic());
            NPGSProtocolDispather.instance.RegProtocol(dealer201);
            #endregion
            #region 骏马
            // Main order 202 registers five sub-dealers.
            ALBasicProtocolMainOrderDealer dealer202 = new ALBasicProtocolMainOrderDealer((byte)202, 70);
            dealer202.regDealer(new GSSubDealer_202_001_RetGainItemList());
            dealer202.regDealer(new GSSubDealer_202_002_RetCatchHorse());
            dealer202.regDealer(new GSSubDealer_202_003_RetBatchCatchHorse());
            dealer202.regDealer(new GSSubDealer_202_004_RetHorseList());
            dealer202.regDealer(new GSSubDealer_202_005_RetActivityRankScore());
            NPGSProtocolDispather.instance.RegProtocol(dealer202);
            #endregion




            #region 食物
            // Main order 205; the group is built and registered in one block, so its sub-dealers
            // reach the dispatcher together.
            ALBasicProtocolMainOrderDealer dealer205 = new ALBasicProtocolMainOrderDealer((byte)205, 70);
            dealer205.regDealer(new GSSubDealer_205_001_RetFoodInit());
            dealer205.regDealer(new GSSubDealer_205_002_RetChooseFood());
            dealer205.regDealer(new GSSubDealer_205_003_RetEnterRoom());
            dealer205.regDealer(new GSSubDealer_205_004_RetTakeReward());
            dealer205.regDealer(new GSSubDealer_205_050_OnFoodTicketChged());
            dealer205.regDealer(new GSSubDealer_205_051_OnMyFoodUpdated());
            dealer205.regDealer(new GSSubDealer_205_052_OnBlessedFoodChged());
            dealer205.regDealer(new GSSubDealer_205_053_OnReset());
            dealer205.regDealer(new GSSubDealer_205_054_OnFreeTicketTooken());
            NPGSProtocolDispather.instance.RegProtocol(dealer205);
            #endregion
            #region 任务
            // Main order 206, same construction as the groups above.
            ALBasicProtocolMainOrderDealer dealer206 = new ALBasicProtocolMainOrderDealer((byte)206, 70);
            dealer206.regDealer(new GSSubDealer_206_001_RetTaskInit());
            dealer206.regDealer(new GSSubDealer_206_002_RetTakeOneTask());
            dealer206.regDealer(new GSSubDealer_206_003_RetTakeOneStep());
            dealer206.regDealer(new GSSubDealer_206_050_OnActivityScoreUpdated());
            dealer206.regDealer(new GSSubDealer_206_051_OnStepRewardTaken());
            dealer206.regDealer(new GSSubDealer_206_052_OnTaskScoreChged());
            dealer206.regDealer(new GSSubDealer_206_053_OnTaskTakenCountChged());
            NPGSProtocolDispather.instance.RegProtocol(dealer206);
            #endregion
            #region 水果
            // Main order 207; sub-dealer 008 is not among those added here.
            ALBasicProtocolMainOrderDealer dealer207 = new ALBasicProtocolMainOrderDealer((byte)207, 70);
            dealer207.regDealer(new GSSubDealer_207_001_RetFruitInit());
            dealer207.regDealer(new GSSubDealer_207_002_RetHitFruit());
            dealer207.regDealer(new GSSubDealer_207_003_RetExchangePlate());
            dealer207.regDealer(new GSSubDealer_207_004_RetShopItemList());
            dealer207.regDealer(new GSSubDealer_207_005_RetBuyFruit());
            dealer207.regDealer(new GSSubDealer_207_006_RetSellFruit());
            dealer207.regDealer(new GSSubDealer_207_007_RetExchangePlateList());
            dealer207.regDealer(new GSSubDealer_207_009_RetExchangeKeepsake());

            dealer207.regDealer(new GSSubDealer_207_050_OnUpdateOneFruit());
            dealer207.regDealer(new GSSubDealer_207_051_OnNewFruitPlate());
            dealer207.regDealer(new GSSubDealer_207_053_OnUpdateReaminFruit());
            dealer207.regDealer(new GSSubDealer_207_054_OnFruitMoneyChged());
            dealer207.regDealer(new GSSubDealer_207_055_OnFriendScoreNotify());
            dealer207.regDealer(new GSSubDealer_207_056_OnExchangeChg());
            NPGSProtocolDispather.instance.RegProtocol(dealer207);
            #endregion
            #region 限时礼包
            // Main order 208, registered before group 204 in this method's sequence.
            ALBasicProtocolMainOrderDealer dealer208 = new ALBasicProtocolMainOrderDealer((byte)208, 70);
            dealer208.regDealer(new GSSubDealer_208_001_RetOnTimeGiftInit());
            dealer208.regDealer(new GSSubDealer_208_002_RetTakeReward());
            dealer208.regDealer(new GSSubDealer_208_050_OnCrossDay());
            dealer208.regDealer(new GSSubDealer_208_051_OnRewardTooken());
            NPGSProtocolDispather.instance.RegProtocol(dealer208);
            #endregion
            #region 寻宝
            // Unlike the other groups, this one is built with 200 as its second argument. It
            // carries both the plain puzzle sub-dealers and the crystal ones numbered from 101,
            // all under main order 204.
            ALBasicProtocolMainOrderDealer dealer204 = new ALBasicProtocolMainOrderDealer((byte)204,200);
            dealer204.regDealer(new GSSubDealer_204_001_RetPuzzleInit());
            dealer204.regDealer(new GSSubDealer_204_002_RetRollOne());
            dealer204.regDealer(new GSSubDealer_204_003_RetRolTen());
            dealer204.regDealer(new GSSubDealer_204_004_RetSelectBuffChoices());
            dealer204.regDealer(new GSSubDealer_204_005_RetTakeLineBox());
            dealer204.regDealer(new GSSubDealer_204_006_RetSendTreasureHelp());
            dealer204.regDealer(new GSSubDealer_204_007_RetTakeTreasureBox());
            dealer204.regDealer(new GSSubDealer_204_008_RetHelpFriends());
            dealer204.regDealer(new GSSubDealer_204_009_RetTakePotion());
            dealer204.regDealer(new GSSubDealer_204_010_RetEnterPuzzle());
            dealer204.regDealer(new GSSubDealer_204_011_RetPuzzleCrackLog());
            dealer204.regDealer(new GSSubDealer_204_012_RetTakeMapCleanReward());

            dealer204.regDealer(new GSSubDealer_204_051_OnVipScoreChged());
            dealer204.regDealer(new GSSubDealer_204_052_OnRevealCube());
            dealer204.regDealer(new GSSubDealer_204_053_OnGainBuff());
            dealer204.regDealer(new GSSubDealer_204_054_OnBuffChoiceUpdated());
            dealer204.regDealer(new GSSubDealer_204_055_OnRemoveBuff());
            dealer204.regDealer(new GSSubDealer_204_056_OnGainTreasureBox());
            dealer204.regDealer(new GSSubDealer_204_057_OnTreasureBoxUpdated());
            dealer204.regDealer(new GSSubDealer_204_058_OnTreasureBoxRemoved());
            dealer204.regDealer(new GSSubDealer_204_059_OnLineBoxTaken());
            dealer204.regDealer(new GSSubDealer_204_060_OnMapReset());
            dealer204.regDealer(new GSSubDealer_204_061_FreeDiceChged());
            dealer204.regDealer(new GSSubDealer_204_063_OnPuzzleMarquee());
            dealer204.regDealer(new GSSubDealer_204_064_OnMapClean());
            dealer204.regDealer(new GSSubDealer_204_065_OnHelpSeekerAdd());
            dealer204.regDealer(new GSSubDealer_204_066_OnHelpSeekerRemove());
            #region 嗨购寻宝
            // Still on dealer204: the crystal sub-dealers join the same group object, not a new
            // one.
            dealer204.regDealer(new GSSubDealer_204_101_RetPuzzleInit());
            dealer204.regDealer(new GSSubDealer_204_102_RetRollOne());
            dealer204.regDealer(new GSSubDealer_204_103_RetRolTen());
            dealer204.regDealer(new GSSubDealer_204_104_RetSelectBuffChoices());
            dealer204.regDealer(new GSSubDealer_204_105_RetTakeLineBox());
            dealer204.regDealer(new GSSubDealer_204_106_RetSendTreasureHelp());
            dealer204.regDealer(new GSSubDealer_204_107_RetTakeTreasureBox());
            dealer204.regDealer(new GSSubDealer_204_110_RetEnterPuzzle());
            dealer204.regDealer(new GSSubDealer_204_112_RetTakeMapCleanReward());
            dealer204.regDealer(new GSSubDealer_204_152_OnRevealCube());
            dealer204.regDealer(new GSSubDealer_204_153_OnGainBuff());
            dealer204.regDealer(new GSSubDealer_204_154_OnBuffChoiceUpdated());
            dealer204.regDealer(new GSSubDealer_204_155_OnRemoveBuff());
            dealer204.regDealer(new GSSubDealer_204_156_OnGainTreasureBox());
            dealer204.regDealer(new GSSubDealer_204_157_OnTreasureBoxUpdated());
            dealer204.regDealer(new GSSubDealer_204_158_OnTreasureBoxRemoved());
            dealer204.regDealer(new GSSubDealer_204_159_OnLineBoxTaken());
            dealer204.regDealer(new GSSubDealer_204_160_OnMapReset());
            dealer204.regDealer(new GSSubDealer_204_161_FreeDiceChged());
            dealer204.regDealer(new GSSubDealer_204_164_OnMapClean());
            #endregion
            // A single RegProtocol call covers both puzzle variants, so one registration brings in
            // the plain and crystal sub-dealers together.
            NPGSProtocolDispather.instance.RegProtocol(dealer204);
            #endregion
            #region 骏马
            // Main order 209 is built last and registered at the end of the method.
            ALBasicProtocolMainOrderDealer dealer209 = new ALBasicProtocolMainOrderDealer((byte)209, 70);
            dealer209.regDealer(new GSSubDealer_209_001_RetArcheryInit());
            dealer209.regDealer(new GSSubDealer_209_002_RetCreateTarget());
            dealer209.regDealer(new GSSubDealer_209_003_RetDestroyTarget());
            dealer209.regDealer(new GSSubDealer_209_004_RetArcheryTarget());
            dealer209.regDealer(new GSSubDealer_209_005_RetActiveSkill());
            dealer209.regDealer(new GSSubDealer_209_006_RetDrawSpoilsReward());
            dealer209.regDealer(new GSSubDealer_209_007_RetRankScore());
            dealer209.regDealer(new GSSubDealer_209_008_RetStartChapter());
            dealer209.regDealer(new GSSubDealer_209_050_OnAddTarget());
            dealer209.regDealer(new GSSubDealer_209_051_OnRemoveTarget());
            dealer209.regDealer(new GSSubDealer_209_052_OnSkillChg());
            dealer209.regDealer(new GSSubDealer_209_053_OnArcheryStepChg());
            dealer209.regDealer(new GSSubDealer_209_054_OnAddRewardChapter());
            dealer209.regDealer(new GSSubDealer_209_055_OnRewardChapterArrowChg());
            dealer209.regDealer(new GSSubDealer_209_056_OnSpoilsValueChg());
            dealer209.regDealer(new GSSubDealer_209_057_OnTargetChg());
            dealer209.regDealer(new GSSubDealer_209_058_OnGainRewardItem());
            dealer209.regDealer(new GSSubDealer_209_059_OnPlayingRewardChapterChg());
            dealer209.regDealer(new GSSubDealer_209_060_OnRemoveRewardChapter());
            
            NPGSProtocolDispather.instance.RegProtocol(dealer209);
            #endregion
        }

        #endregion
        #region 注册服务器全局刷新数据
        /// <summary>
        /// Once-only flag for initRefdata.
        /// </summary>
        private static bool hasInitRefdata = false;

        /// <summary>
        /// Starts loading every reference core. The flag is set before loading begins, so a second
        /// call logs an error even if the first load has not finished yet.
        /// </summary>
        public static void initRefdata()
        {
            if (hasInitRefdata == true)
            {
                Debug.LogError("重复initRefdata？");
                return;
            }

            hasInitRefdata = true;

            // The callback runs when HotfixRefdataCoreMgr reports the load done. It first sends
            // the tracking step report, then registers archery stage scenes, which need
            // archeryStageInstanceCore.refList to be filled. If the callback never fires, no
            // archery stage scene is registered.
            HotfixRefdataCoreMgr.instance.InitAllRefCore(() =>
            {
                WCGSingleton<EvenTrackingListener>.instance.sendStepReport(EvenConst.INIT_ILRUNTIME_HOTFIX_INIT_REFDATA_DONE, "完成初始化热更refdata", true);
                regArcheryStageScene();
            });
        }

        #endregion

    }
}

/*
 * Reward-stage variant of the archery scene, kept as its own lazily created singleton. It inherits
 * the callbacks, input dealer creation, discard and activation hooks of GTDAddsceneArchery. It
 * exposes the created input dealer and overrides scene entry to run its own copy of the setup
 * routine, because the base routine is private. The steps match the base: clear, register the
 * stage objects and enemy slots, reset the offset, then mark init done.
 */
using ALPackage;
using FENTEDOR;

namespace FENTEDOR.Hotfix
{
    /// <summary>
    /// 箭塔闯关-奖励箭矢-场景
    /// </summary>
    public class GTDAddsceneArcheryRewardStage : GTDAddsceneArchery
    {
        
        #region instance
        /// <summary>
        /// This static field is separate from the base class's, so the two scenes are distinct
        /// objects with independent state.
        /// </summary>
        private static GTDAddsceneArcheryRewardStage _g_instance;

        public static GTDAddsceneArcheryRewardStage instance
        {
            get { return _g_instance == null ? _g_instance = new GTDAddsceneArcheryRewardStage() : _g_instance; }
        }
        #endregion

        /// <summary>
        /// Null until the base class creates a dealer in getSceneInputerDealer.
        /// </summary>
        public ArcheryInputDealer inputDealer
        {
            get { return _m_inputDealer; }
        }


        protected override void onSwitchEnterScene()
        {
            // Calls this class's private routine, not the base one, which is not visible here.
            _initSceneGameUnitRoot();

            ArcheryGameMgr.instance.setInitDone();
        }

        /// <summary>
        /// 场景初始化
        /// </summary>
        private void _initSceneGameUnitRoot()
        {
            ArcheryGameMgr.instance.clearSceneInited();

            ArcheryGameMgr.instance.setGameUnitRoot(_m_dSceneObjs["Group_scene"]["GameStage"].gameObject);
            //地面
            ArcheryGameMgr.instance.initMap(_m_dSceneObjs["Group_scene"]["Map"].transform,
                _m_dSceneObjs["Group_scene"]["Map"]["Map_Plane_1"],
                _m_dSceneObjs["Group_scene"]["Map"]["Map_Plane_2"],
                _m_dSceneObjs["Group_scene"]["Map"]["Map_Plane_3"]);
            //弓箭手
            ArcheryGameMgr.instance.initPlayerUnit(_m_dSceneObjs["Group_scene"]["GameStage"]["Player"],
                "actor_dontChangName");
            //靶子空位
            if (HotfixRefdataCoreMgr.instance.archeryGameCore.target_num_max == 0)
            {
                Debug.LogError("Error~~~archeryGameCore.target_num_max:   " + HotfixRefdataCoreMgr.instance.archeryGameCore.target_num_max);
            }
            // 1-based slot names as in the base class: pos_1 up to pos_ followed by
            // target_num_max.
            for (int _i = 0; _i < HotfixRefdataCoreMgr.instance.archeryGameCore.target_num_max; _i++)
            {
                int _index = _i + 1;
                ArcheryGameMgr.instance.addEnemyUnitPos(_m_dSceneObjs["Group_scene"]["GameStage"]["Enemy"]["pos_" + _index], _index);
            }
            //hitcamera
            ArcheryGameMgr.instance.initHitCamera(_m_dSceneObjs["Group_scene"]["GameStage"]["hitCamera"]);
            // Reset after all registration, matching the base class order.
            ArcheryGameMgr.instance.resetMoveOffset();
        }
    }
}

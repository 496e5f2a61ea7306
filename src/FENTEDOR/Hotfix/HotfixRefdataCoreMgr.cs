/*
 * Holds every hot-update refdata table as a public field and hands them all to the
 * _AALBasicRefdataCoreMgr base through _initLoadList; _onRefInitFail sends a tracking report for a
 * failed table. Each field is built in its initializer from RefdataResCore.instance and the row
 * type's static assetPath and objName, so the first read of instance constructs all of them at
 * once. Callers read tables straight from the fields. A few helpers at the end scan the archery
 * hit, puzzle and crystal puzzle lists, tying lines and cube maps to a map through its
 * map_reward_type_id.
 */
using System;
using System.Collections.Generic;
using ALPackage;
using UnityEngine;

namespace FENTEDOR.Hotfix {
	/// <summary>
	/// The base class drives loading; this subclass supplies the table list, the failure report and
	/// an empty _onInitAllRefCore override.
	/// </summary>
	public class HotfixRefdataCoreMgr : _AALBasicRefdataCoreMgr {
		private static HotfixRefdataCoreMgr _g_instance;
		/// <summary>
		/// Created on the first read and returned on every later one. Field initializers run during
		/// that construction, so the first read also builds every table core below.
		/// </summary>
		static public HotfixRefdataCoreMgr instance {
			get {
				if (null == _g_instance) {
					_g_instance = new HotfixRefdataCoreMgr();
				}
				return _g_instance;
			}
		}
	

		//登录热更后，初始化所有包的refdata
		protected override void _initLoadList(List<_IALInitRefObj> _list) {
			// A null list is logged and left alone, so no table is registered through this call.
			if (null == _list) {
				Debug.LogError("_initLoadList _list is empty!!");
				return;
			}

			// Each core field declared in this class is added here exactly once, grouped like the
			// field regions. A table given a new field but no Add line is still constructed, yet
			// it never reaches the base class through this list.
			_list.Add(mountGeneralCore); 
			_list.Add(mountAlignBonusCore);
			_list.Add(mountPoleGradeCore);
			_list.Add(mountPoleLengthExtraScoreCore);
			_list.Add(mountTotemCore);
			_list.Add(mountWoodCore);
			_list.Add(intimacyGeneralCore);
			_list.Add(jewelScoreGradeCore);
			_list.Add(jeweNecklaceCore);
			_list.Add(jewelCore);
			_list.Add(braceletExtraScoreCore);
			_list.Add(jewelCircleTimeCore);
			_list.Add(IntimacyConsortDlgCore);
			_list.Add(tameHorseGeneralCore);
			_list.Add(tameHorseGameCore);
			_list.Add(tameHorseDistributionCore);
			_list.Add(tameHorseLassoCore);
			_list.Add(tameHorseAreaCore);
			_list.Add(tameHorseHorseCore);
			
			_list.Add(generalTaskCore);
			_list.Add(generalTaskStepRewardCore);
			_list.Add( generalFoodInfoCore);
			_list.Add( generalFreshFruitPlatterCore);
			_list.Add( generalFruitsContinuityCutScoreCore);
            _list.Add( generalFruitsInfoCore);
            _list.Add( generalFruitsKnifeInfoCore);
            _list.Add( generalFruitsPlateCore);
            _list.Add( generalFruitsSingleCutScoreCore);
            _list.Add( generalFruitsStageLevelCore);
            _list.Add(fruitsGeneralCore);

            //碎瓷幻琥珀
            _list.Add(puzzleOtherGeneralCore);
            _list.Add(puzzleCubeMapCore);
            _list.Add(puzzleItemPoolCore);
            _list.Add(puzzleLineCore);
            _list.Add(puzzleMapCore);
            _list.Add(puzzleBuffCore);

            //射箭
            _list.Add(archeryOtherGeneralCore);
            _list.Add(archeryGameCore);
            _list.Add(archeryEnemyCore);
            _list.Add(archeryEnemyHitCore);
            _list.Add(archeryEnemyInstanceCore);
            _list.Add(archeryStageCore);
            _list.Add(archeryStageInstanceCore);
            _list.Add(archerySkillCore);
            _list.Add(archeryPosCore);

            //碎雪成冰
            _list.Add(crystalPuzzleOtherGeneralCore);
            _list.Add(crystalPuzzleCubeMapCore);
            _list.Add(crystalPuzzleItemPoolCore);
            _list.Add(crystalPuzzleLineCore);
            _list.Add(crystalPuzzleMapCore);
            _list.Add(crystalPuzzleBuffCore);
		}

		/// <summary>
		/// Sends a step report with the INIT_ILRUNTIME_HOTFIX_INIT_REFDATA_FAIL event, naming the
		/// table's type so the failing refdata can be told apart.
		/// </summary>
		protected override void _onRefInitFail(Type _class, _IALInitRefObj _obj) {
			if (null == _class) {
				// With no type to name, the message ends in "unknown" and the method returns
				// before the type-specific report.
				WCGSingleton<EvenTrackingListener>.instance.sendStepReport(EvenConst.INIT_ILRUNTIME_HOTFIX_INIT_REFDATA_FAIL, "无法初始化热更refdata:unknown", true);
				return;
			}
			WCGSingleton<EvenTrackingListener>.instance.sendStepReport(EvenConst.INIT_ILRUNTIME_HOTFIX_INIT_REFDATA_FAIL, "无法初始化热更refdata:" + _class.ToString(), true);
		}


		/// <summary>
		/// Left empty, so this subclass adds no step of its own at this point.
		/// </summary>
		protected override void _onInitAllRefCore() {}
			#region G通用类

		/// <summary>
		/// Like IntimacyOtherRefObj further down, this core is constructed directly rather than
		/// wrapped in CSVRefListCore&lt;T&gt;. Every core takes RefdataResCore.instance plus its
		/// type's static assetPath and objName.
		/// </summary>
		public MountOtherRefObj mountGeneralCore = new MountOtherRefObj(RefdataResCore.instance, MountOtherRefObj.assetPath, MountOtherRefObj.objName); //0
		public CSVRefListCore<MountAlignBonusRefObj> mountAlignBonusCore = new CSVRefListCore<MountAlignBonusRefObj>(RefdataResCore.instance, MountAlignBonusRefObj.assetPath, MountAlignBonusRefObj.objName); //0
		public CSVRefListCore<MountPoleGradeRefObj> mountPoleGradeCore = new CSVRefListCore<MountPoleGradeRefObj>(RefdataResCore.instance, MountPoleGradeRefObj.assetPath, MountPoleGradeRefObj.objName); //0
		public CSVRefListCore<MountPoleLengthExtraScoreRefObj> mountPoleLengthExtraScoreCore = new CSVRefListCore<MountPoleLengthExtraScoreRefObj>(RefdataResCore.instance, MountPoleLengthExtraScoreRefObj.assetPath, MountPoleLengthExtraScoreRefObj.objName); //0
		public CSVRefListCore<MountTotemRefObj> mountTotemCore = new CSVRefListCore<MountTotemRefObj>(RefdataResCore.instance, MountTotemRefObj.assetPath, MountTotemRefObj.objName); //0
		public CSVRefListCore<MountWoodRefObj> mountWoodCore = new CSVRefListCore<MountWoodRefObj>(RefdataResCore.instance, MountWoodRefObj.assetPath, MountWoodRefObj.objName); //0
		
		/// <summary>
		/// Intimacy settings are read straight off this object's fields, because
		/// IntimacyOtherRefObj parses into itself.
		/// </summary>
		public IntimacyOtherRefObj intimacyGeneralCore = new IntimacyOtherRefObj(RefdataResCore.instance, IntimacyOtherRefObj.assetPath, IntimacyOtherRefObj.objName); //0
		
		public CSVRefListCore<JewelScoreGradeRefObj> jewelScoreGradeCore = new CSVRefListCore<JewelScoreGradeRefObj>(RefdataResCore.instance, JewelScoreGradeRefObj.assetPath, JewelScoreGradeRefObj.objName); //0
		public CSVRefListCore<JewelNecklaceRefObj> jeweNecklaceCore = new CSVRefListCore<JewelNecklaceRefObj>(RefdataResCore.instance, JewelNecklaceRefObj.assetPath, JewelNecklaceRefObj.objName); //0
		public CSVRefListCore<JewelRefObj> jewelCore = new CSVRefListCore<JewelRefObj>(RefdataResCore.instance, JewelRefObj.assetPath, JewelRefObj.objName); //0
		/// <summary>
		/// Rows here are keyed by jewel_count, so a lookup uses the number of jewels, not a
		/// separate id.
		/// </summary>
		public CSVRefListCore<BraceletExtraScoreRefObj> braceletExtraScoreCore = new CSVRefListCore<BraceletExtraScoreRefObj>(RefdataResCore.instance, BraceletExtraScoreRefObj.assetPath, BraceletExtraScoreRefObj.objName); //0
		/// <summary>
		/// Keyed by count, which JewelCircleTimeRefObj returns as _refId.
		/// </summary>
		public CSVRefListCore<JewelCircleTimeRefObj> jewelCircleTimeCore = new CSVRefListCore<JewelCircleTimeRefObj>(RefdataResCore.instance, JewelCircleTimeRefObj.assetPath, JewelCircleTimeRefObj.objName); //0
		/// <summary>
		/// Unlike its neighbours, this field name starts with a capital letter, and _initLoadList
		/// refers to it by that exact name.
		/// </summary>
		public CSVRefListCore<IntimacyConsortDlgObj> IntimacyConsortDlgCore = new CSVRefListCore<IntimacyConsortDlgObj>(RefdataResCore.instance, IntimacyConsortDlgObj.assetPath, IntimacyConsortDlgObj.objName); //0
		
		public TameHorseOtherRefObj tameHorseGeneralCore = new TameHorseOtherRefObj(RefdataResCore.instance, TameHorseOtherRefObj.assetPath, TameHorseOtherRefObj.objName); //0
		public TameHorseGameRefObj tameHorseGameCore = new TameHorseGameRefObj(RefdataResCore.instance, TameHorseGameRefObj.assetPath, TameHorseGameRefObj.objName); //0
		public CSVRefListCore<TameHorseDistributionRefObj> tameHorseDistributionCore = new CSVRefListCore<TameHorseDistributionRefObj>(RefdataResCore.instance, TameHorseDistributionRefObj.assetPath, TameHorseDistributionRefObj.objName); //0
		public CSVRefListCore<TameHorseLassoRefObj> tameHorseLassoCore = new CSVRefListCore<TameHorseLassoRefObj>(RefdataResCore.instance, TameHorseLassoRefObj.assetPath, TameHorseLassoRefObj.objName); //0
        public CSVRefListCore<TameHorseAreaRefObj> tameHorseAreaCore = new CSVRefListCore<TameHorseAreaRefObj>(RefdataResCore.instance, TameHorseAreaRefObj.assetPath, TameHorseAreaRefObj.objName); //0

		public CSVRefListCore<TameHorseHorseRefObj> tameHorseHorseCore = new CSVRefListCore<TameHorseHorseRefObj>(RefdataResCore.instance, TameHorseHorseRefObj.assetPath, TameHorseHorseRefObj.objName); //0
		/// <summary>
		/// general_task rows keyed by id. The step reward core below holds rows that each derive an
		/// icon from their first reward item.
		/// </summary>
		public CSVRefListCore<GeneralTaskRefObj> generalTaskCore = new CSVRefListCore<GeneralTaskRefObj>(RefdataResCore.instance, GeneralTaskRefObj.assetPath, GeneralTaskRefObj.objName); //0
		public CSVRefListCore<GeneralTaskStepRewardRefObj> generalTaskStepRewardCore = new CSVRefListCore<GeneralTaskStepRewardRefObj>(RefdataResCore.instance, GeneralTaskStepRewardRefObj.assetPath, GeneralTaskStepRewardRefObj.objName); //0
		public CSVRefListCore<GeneralFoodInfoRefObj> generalFoodInfoCore = new CSVRefListCore<GeneralFoodInfoRefObj>(RefdataResCore.instance, GeneralFoodInfoRefObj.assetPath, GeneralFoodInfoRefObj.objName); //0
		/// <summary>
		/// The fruits tables from here down are row lists keyed by id, except
		/// generalFruitsStageLevelCore, whose rows are keyed by level.
		/// </summary>
		public CSVRefListCore<GeneralFreshFruitPlatterRefObj> generalFreshFruitPlatterCore = new CSVRefListCore<GeneralFreshFruitPlatterRefObj>(RefdataResCore.instance, GeneralFreshFruitPlatterRefObj.assetPath, GeneralFreshFruitPlatterRefObj.objName); //0
		public CSVRefListCore<GeneralFruitsContinuityCutScoreRefObj> generalFruitsContinuityCutScoreCore = new CSVRefListCore<GeneralFruitsContinuityCutScoreRefObj>(RefdataResCore.instance, GeneralFruitsContinuityCutScoreRefObj.assetPath, GeneralFruitsContinuityCutScoreRefObj.objName); //0
        public CSVRefListCore<GeneralFruitsInfoRefObj> generalFruitsInfoCore = new CSVRefListCore<GeneralFruitsInfoRefObj>(RefdataResCore.instance, GeneralFruitsInfoRefObj.assetPath, GeneralFruitsInfoRefObj.objName); //0
        public CSVRefListCore<GeneralFruitsKnifeInfoRefObj> generalFruitsKnifeInfoCore = new CSVRefListCore<GeneralFruitsKnifeInfoRefObj>(RefdataResCore.instance, GeneralFruitsKnifeInfoRefObj.assetPath, GeneralFruitsKnifeInfoRefObj.objName); //0
        public CSVRefListCore<GeneralFruitsPlateRefObj> generalFruitsPlateCore = new CSVRefListCore<GeneralFruitsPlateRefObj>(RefdataResCore.instance, GeneralFruitsPlateRefObj.assetPath, GeneralFruitsPlateRefObj.objName); //0
        public CSVRefListCore<GeneralFruitsSingleCutScoreRefObj> generalFruitsSingleCutScoreCore = new CSVRefListCore<GeneralFruitsSingleCutScoreRefObj>(RefdataResCore.instance, GeneralFruitsSingleCutScoreRefObj.assetPath, GeneralFruitsSingleCutScoreRefObj.objName); //0
        public CSVRefListCore<GeneralFruitsStageLevelRefObj> generalFruitsStageLevelCore = new CSVRefListCore<GeneralFruitsStageLevelRefObj>(RefdataResCore.instance, GeneralFruitsStageLevelRefObj.assetPath, GeneralFruitsStageLevelRefObj.objName); //0
		#endregion //G通用类
                               
		#region //水果忍者
		/// <summary>
		/// A directly built core like mountGeneralCore, registered at the end of the fruits run in
		/// _initLoadList.
		/// </summary>
		public FruitsOtherRefObj fruitsGeneralCore = new FruitsOtherRefObj(RefdataResCore.instance, FruitsOtherRefObj.assetPath, FruitsOtherRefObj.objName); //0
		#endregion

        #region 碎瓷幻琥珀

        public PuzzleOtherRefObj puzzleOtherGeneralCore = new PuzzleOtherRefObj(RefdataResCore.instance, PuzzleOtherRefObj.assetPath, PuzzleOtherRefObj.objName); //0
        public CSVRefListCore<PuzzleCubeMapRefObj> puzzleCubeMapCore = new CSVRefListCore<PuzzleCubeMapRefObj>(RefdataResCore.instance, PuzzleCubeMapRefObj.assetPath, PuzzleCubeMapRefObj.objName); //0
        public CSVRefListCore<PuzzleItemPoolRefObj> puzzleItemPoolCore = new CSVRefListCore<PuzzleItemPoolRefObj>(RefdataResCore.instance, PuzzleItemPoolRefObj.assetPath, PuzzleItemPoolRefObj.objName); //0
        public CSVRefListCore<PuzzleLineRefObj> puzzleLineCore = new CSVRefListCore<PuzzleLineRefObj>(RefdataResCore.instance, PuzzleLineRefObj.assetPath, PuzzleLineRefObj.objName); //0
        /// <summary>
        /// getRef on this core turns a map id into the map row whose map_reward_type_id the puzzle
        /// helpers match on.
        /// </summary>
        public CSVRefListCore<PuzzleMapRefObj> puzzleMapCore = new CSVRefListCore<PuzzleMapRefObj>(RefdataResCore.instance, PuzzleMapRefObj.assetPath, PuzzleMapRefObj.objName); //0
        public CSVRefListCore<PuzzleBuffRefObj> puzzleBuffCore = new CSVRefListCore<PuzzleBuffRefObj>(RefdataResCore.instance, PuzzleBuffRefObj.assetPath, PuzzleBuffRefObj.objName); //0
        #endregion

        #region 碎雪成冰

        /// <summary>
        /// Mirrors the puzzle group with Crystal types. The crystal helpers at the end read
        /// crystalPuzzleMapCore, crystalPuzzleCubeMapCore and crystalPuzzleLineCore.
        /// </summary>
        public CrystalPuzzleOtherRefObj crystalPuzzleOtherGeneralCore = new CrystalPuzzleOtherRefObj(RefdataResCore.instance, CrystalPuzzleOtherRefObj.assetPath, CrystalPuzzleOtherRefObj.objName); //0
        public CSVRefListCore<CrystalPuzzleCubeMapRefObj> crystalPuzzleCubeMapCore = new CSVRefListCore<CrystalPuzzleCubeMapRefObj>(RefdataResCore.instance, CrystalPuzzleCubeMapRefObj.assetPath, CrystalPuzzleCubeMapRefObj.objName); //0
        public CSVRefListCore<CrystalPuzzleItemPoolRefObj> crystalPuzzleItemPoolCore = new CSVRefListCore<CrystalPuzzleItemPoolRefObj>(RefdataResCore.instance, CrystalPuzzleItemPoolRefObj.assetPath, CrystalPuzzleItemPoolRefObj.objName); //0
        public CSVRefListCore<CrystalPuzzleLineRefObj> crystalPuzzleLineCore = new CSVRefListCore<CrystalPuzzleLineRefObj>(RefdataResCore.instance, CrystalPuzzleLineRefObj.assetPath, CrystalPuzzleLineRefObj.objName); //0
        public CSVRefListCore<CrystalPuzzleMapRefObj> crystalPuzzleMapCore = new CSVRefListCore<CrystalPuzzleMapRefObj>(RefdataResCore.instance, CrystalPuzzleMapRefObj.assetPath, CrystalPuzzleMapRefObj.objName); //0
        public CSVRefListCore<CrystalPuzzleBuffRefObj> crystalPuzzleBuffCore = new CSVRefListCore<CrystalPuzzleBuffRefObj>(RefdataResCore.instance, CrystalPuzzleBuffRefObj.assetPath, CrystalPuzzleBuffRefObj.objName); //0

        #endregion

        #region 射箭

        /// <summary>
        /// This core and archeryGameCore are built directly; the other archery cores are row lists.
        /// </summary>
        public ArcheryOtherRefObj archeryOtherGeneralCore = new ArcheryOtherRefObj(RefdataResCore.instance, ArcheryOtherRefObj.assetPath, ArcheryOtherRefObj.objName); //0
        public ArcheryGameRefObj archeryGameCore = new ArcheryGameRefObj(RefdataResCore.instance, ArcheryGameRefObj.assetPath, ArcheryGameRefObj.objName); //0
        public CSVRefListCore<ArcheryEnemyRefObj> archeryEnemyCore = new CSVRefListCore<ArcheryEnemyRefObj>(RefdataResCore.instance, ArcheryEnemyRefObj.assetPath, ArcheryEnemyRefObj.objName); //0
        public CSVRefListCore<ArcheryEnemyHitRefObj> archeryEnemyHitCore = new CSVRefListCore<ArcheryEnemyHitRefObj>(RefdataResCore.instance, ArcheryEnemyHitRefObj.assetPath, ArcheryEnemyHitRefObj.objName); //0
        public CSVRefListCore<ArcheryEnemyInstanceRefObj> archeryEnemyInstanceCore = new CSVRefListCore<ArcheryEnemyInstanceRefObj>(RefdataResCore.instance, ArcheryEnemyInstanceRefObj.assetPath, ArcheryEnemyInstanceRefObj.objName); //0
        public CSVRefListCore<ArcheryStageRefObj> archeryStageCore = new CSVRefListCore<ArcheryStageRefObj>(RefdataResCore.instance, ArcheryStageRefObj.assetPath, ArcheryStageRefObj.objName); //0
        public CSVRefListCore<ArcheryStageInstanceRefObj> archeryStageInstanceCore = new CSVRefListCore<ArcheryStageInstanceRefObj>(RefdataResCore.instance, ArcheryStageInstanceRefObj.assetPath, ArcheryStageInstanceRefObj.objName); //0
        public CSVRefListCore<ArcherySkillRefObj> archerySkillCore = new CSVRefListCore<ArcherySkillRefObj>(RefdataResCore.instance, ArcherySkillRefObj.assetPath, ArcherySkillRefObj.objName); //0
        public CSVRefListCore<ArcheryPosRefObj> archeryPosCore = new CSVRefListCore<ArcheryPosRefObj>(RefdataResCore.instance, ArcheryPosRefObj.assetPath, ArcheryPosRefObj.objName); //0

        #endregion

        /// <summary>
        /// Finds the hit row for one enemy and body part by scanning the list in order and
        /// returning the first row whose enemy_id and body_part_id both match. For rows (enemy 3,
        /// part 1) and (enemy 3, part 2), a call with 3 and 2 returns the second row, and a call
        /// with 4 and 1 returns null.
        /// </summary>
        public ArcheryEnemyHitRefObj getArcheryEnemyHitRefObj(long _enemyId, long _bodyPartId)
        {
            ArcheryEnemyHitRefObj rtn = null;
            // Each call walks the list from the start, since nothing indexes it by enemy or part.
            for (int i = 0; i < archeryEnemyHitCore.refList.Count; ++i)
            {
                rtn = archeryEnemyHitCore.refList[i];
                // Null entries are passed over instead of being dereferenced.
                if (null != rtn &&
                    rtn.enemy_id == _enemyId &&
                    rtn.body_part_id == _bodyPartId
                    )
                {
                    return rtn;
                }
            }
            // Returning null here rather than rtn matters: after the loop, rtn still holds the
            // last row scanned, which did not match.
            return null;
        }

        /// <summary>
        /// Appends to the caller's list every cube map row that shares the map's
        /// map_reward_type_id. The list is not cleared first, so earlier contents stay, and a null
        /// list or an unknown map id leaves it untouched. If map 10 has reward type 2 and the cube
        /// rows have types 1, 2 and 2, the two type-2 rows are added in list order.
        /// </summary>
        public void getPuzzleCubeMapRefObjList(long _mapId,  List<PuzzleCubeMapRefObj> _cubeMapRefObjs) {
            if (null == _cubeMapRefObjs) { return; }

            // The map id only serves to find the reward type; cube rows are never compared against
            // the map id itself.
            PuzzleMapRefObj puzzleMapRefObj = puzzleMapCore.getRef(_mapId);
            if (null == puzzleMapRefObj) { return; }

            foreach (PuzzleCubeMapRefObj puzzleCubeMapRefObj in puzzleCubeMapCore.refList)
            {
                if(null == puzzleCubeMapRefObj) { continue; }

                // Maps that share a reward type therefore receive the same cube rows.
                if(puzzleCubeMapRefObj.map_reward_type_id == puzzleMapRefObj.map_reward_type_id) {
                    _cubeMapRefObjs.Add(puzzleCubeMapRefObj);
                }
            }
        }

        public PuzzleLineRefObj getPuzzleLineRefObj(long _mapId,long _lineId) {
            PuzzleMapRefObj puzzleMapRefObj = puzzleMapCore.getRef(_mapId);
            if (null == puzzleMapRefObj) { return null; }

            foreach (PuzzleLineRefObj puzzleLineRefObj in puzzleLineCore.refList)
            {
                if( null == puzzleLineRefObj) { continue; }

                // A line_id match alone is not enough; the row must also belong to the map's
                // reward type, so the same line_id can exist once per type.
                if(puzzleLineRefObj.line_id==_lineId && puzzleLineRefObj.map_reward_type_id == puzzleMapRefObj.map_reward_type_id) {
                    return puzzleLineRefObj;
                }
            }
            return null;
        }

        /// <summary>
        /// Works like getPuzzleCubeMapRefObjList on the crystal tables. It appends the matching
        /// cube rows, keeps existing entries, and does nothing for a null list or an unknown map.
        /// </summary>
        public void getCrystalPuzzleCubeMapRefObjList(long _mapId, List<CrystalPuzzleCubeMapRefObj> _cubeMapRefObjs)
        {
            if (null == _cubeMapRefObjs) { return; }

            CrystalPuzzleMapRefObj crystalPuzzleMapRefObj = crystalPuzzleMapCore.getRef(_mapId);
            if (null == crystalPuzzleMapRefObj) { return; }

            foreach (CrystalPuzzleCubeMapRefObj puzzleCubeMapRefObj in crystalPuzzleCubeMapCore.refList)
            {
                if (null == puzzleCubeMapRefObj) { continue; }

                // Rows match by the reward type they share with the crystal map row, not by map
                // id.
                if (puzzleCubeMapRefObj.map_reward_type_id == crystalPuzzleMapRefObj.map_reward_type_id)
                {
                    _cubeMapRefObjs.Add(puzzleCubeMapRefObj);
                }
            }
        }

        /// <summary>
        /// Crystal counterpart of getPuzzleLineRefObj: returns the first row matching both the line
        /// id and the crystal map's reward type, or else null.
        /// </summary>
        public CrystalPuzzleLineRefObj getCrystalPuzzleLineRefObj(long _mapId, long _lineId)
        {
            CrystalPuzzleMapRefObj crystalPuzzleMapRefObj = crystalPuzzleMapCore.getRef(_mapId);
            if (null == crystalPuzzleMapRefObj) { return null; }

            foreach (CrystalPuzzleLineRefObj crystalPuzzleLineRefObj in crystalPuzzleLineCore.refList)
            {
                if (null == crystalPuzzleLineRefObj) { continue; }

                if (crystalPuzzleLineRefObj.line_id == _lineId && crystalPuzzleLineRefObj.map_reward_type_id == crystalPuzzleMapRefObj.map_reward_type_id)
                {
                    return crystalPuzzleLineRefObj;
                }
            }
            // Reached when no row matched, including when the line list is empty.
            return null;
        }
    }
}

/*
 * Holds the current cutting plate: its plate config, the stage-level config found from the plate's
 * level, and the list of fruit ids on it. Both the constructor and update check the list length
 * against the plate's fruit_num and log an error on a mismatch or a missing config, but keep the
 * data anyway.
 */
using System.Collections.Generic;
using ALPackage;
using Hotfix.HotfixCommon;
using UnityEngine;
using Random = UnityEngine.Random;

namespace FENTEDOR.Hotfix
{
    public class FruitPlateInfo
    {
        private GeneralFruitsPlateRefObj _m_CurPlateRefObj;
        private GeneralFruitsStageLevelRefObj _m_CurStageRefObj;
        private List<int> _m_fruitsList;
        
        public GeneralFruitsPlateRefObj fruitsPlateRefObj => _m_CurPlateRefObj;
        public GeneralFruitsStageLevelRefObj fruitsStageRefObj => _m_CurStageRefObj;
        public List<int> fruitsList => _m_fruitsList;
        
        /// <summary>
        /// Copies the given ids into a new list, so later changes to the caller's list do not reach
        /// this plate. The error is logged only while the activity is IN_ACTIVITY or
        /// IN_ACTIVITY_NOT_OPEN.
        /// </summary>
        public FruitPlateInfo(long _plateId, List<int> _fruitsList)
        {
            _m_CurPlateRefObj = HotfixRefdataCoreMgr.instance.generalFruitsPlateCore.getRef(_plateId);
            if (_m_CurPlateRefObj != null)
            {
                _m_CurStageRefObj = HotfixRefdataCoreMgr.instance.generalFruitsStageLevelCore.getRef(_m_CurPlateRefObj.level);
            }
            _m_fruitsList = new List<int>();
            _m_fruitsList.AddRange(_fruitsList);
            if (null == _m_CurPlateRefObj || _m_fruitsList.Count != _m_CurPlateRefObj.fruit_num || null == _m_CurStageRefObj)
            {
                if (NPPlayer.instance.commonActivityComponent.getActivityStatus((long) ActivityType.ACTIVITY_FRUITS) == EActivityStatus.IN_ACTIVITY ||
                    NPPlayer.instance.commonActivityComponent.getActivityStatus((long) ActivityType.ACTIVITY_FRUITS) == EActivityStatus.IN_ACTIVITY_NOT_OPEN)
                {
                    Debug.LogError("水果配置或者协议错误");
                }
            }
        }

        /// <summary>
        /// Keeps the plate and stage configs and only replaces the id list. Unlike the constructor,
        /// it logs the error whatever the activity status.
        /// </summary>
        public void update(List<int> _fruitsList)
        {
            if (_m_fruitsList == null)
            {
                _m_fruitsList = new List<int>();
            }
            _m_fruitsList.Clear();
            _m_fruitsList.AddRange(_fruitsList);
            if (null == _m_CurPlateRefObj || _m_fruitsList.Count != _m_CurPlateRefObj.fruit_num || null == _m_CurStageRefObj)
            {
                Debug.LogError("水果配置或者协议错误");
            }
        }

        public GeneralFruitsInfoRefObj getFruitsInfoRefObj(int _index)
        {
            //索引无效
            if(_index < 0 || _index >= _m_fruitsList.Count)
                return null;

            //获取id
            long _tmpId = _m_fruitsList[_index];
            
            //返回ref对象
            return HotfixRefdataCoreMgr.instance.generalFruitsInfoCore.getRef(_tmpId);
        }

        /// <summary>
        /// True once the stage level reaches the number of stage configs; for example, with 5 stage
        /// entries, level 5 is max. A missing stage config also counts as max.
        /// </summary>
        public bool isMaxLevel()
        {
            if(null == _m_CurStageRefObj)
            {
                Debug.LogError("水果配置或者协议错误");
                return true;
            }
            return _m_CurStageRefObj.level >= HotfixRefdataCoreMgr.instance.generalFruitsStageLevelCore.refList.Count;
        }

        /// <summary>
        /// True when every entry is 0, and also for an empty list.
        /// </summary>
        public bool checkAllFruitCut()
        {
            foreach (var t in _m_fruitsList)
            {
                if (t != 0)
                    return false;
            }
            return true;
        }

        /// <summary>
        /// Looks up the stage config for the current level plus one; a missing current stage logs
        /// an error and returns null.
        /// </summary>
        public GeneralFruitsStageLevelRefObj getNextLevelStateInfo()
        {
            if(null == _m_CurStageRefObj)
            {
                Debug.LogError("水果配置或者协议错误");
                return null;
            }
            return HotfixRefdataCoreMgr.instance.generalFruitsStageLevelCore.getRef(_m_CurStageRefObj.level + 1);
        }
        
        /// <summary>
        /// Builds a new plate from the same plate id and a copy of the current ids. The stage
        /// config is looked up again, and the constructor's length check runs again.
        /// </summary>
        public FruitPlateInfo copy()
        {
            if (_m_CurPlateRefObj == null)
            {
                Debug.LogError("水果配置或者协议错误");
                return null;
            }
            return new FruitPlateInfo(_m_CurPlateRefObj.id, _m_fruitsList);
        }
    }
}

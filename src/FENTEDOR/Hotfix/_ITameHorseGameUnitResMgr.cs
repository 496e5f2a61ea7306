using System;
using UnityEngine;

namespace FENTEDOR.Hotfix
{
    /// <summary>
    /// 获取非特效（景色、积分茶杯等）
    /// </summary>
    public interface _ITameHorseGameUnitResMgr
    {
        /// <summary>
        /// 获取指定单位资源
        /// </summary>
        void popItem(BasicResIndexInfo _index, Action<BasicResIndexInfo, GameObject> _onLoad);

        /// <summary>
        /// 回收单位 
        /// </summary>
        void pushBackItem(BasicResIndexInfo _index, GameObject _item);
    }
}

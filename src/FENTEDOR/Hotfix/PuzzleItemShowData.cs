/*
 * Pairs an item info with a puzzle buff type, filled once through the constructor, for showing
 * reward items.
 */
using Common;
using UnityEngine;
using ALPackage;
using Hotfix;
using Hotfix.HotfixEnum;

namespace FENTEDOR.Hotfix
{
    /// <summary>
    /// 达成奖励数据
    /// </summary>
    public class PuzzleItemShowData
    {
        // 道具数据
        public Common_ItemInfo commonItemInfo;

        // 增益类型
        public EPuzzleBuffType puzzleBuffType;

        /// <summary>
        /// Both fields are public and only set here, so callers read them directly.
        /// </summary>
        public PuzzleItemShowData(Common_ItemInfo _commonItem, EPuzzleBuffType _buffType)
        {
            commonItemInfo = _commonItem;
            puzzleBuffType = _buffType;
        }
    }
}

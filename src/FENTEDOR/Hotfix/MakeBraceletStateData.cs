/*
 * Bundles the mutable state of a bracelet-making session: moving jewels, a slot table keyed by
 * slot number, queued next jewels, scores and timing values. The constructor creates the empty
 * collections and fills TransformDict from exactly eight RectTransforms; the other public fields
 * are left for callers to set.
 */
using System.Collections.Generic;
using Hotfix;
using HotfixCommon = Hotfix.HotfixCommon;
using UnityEngine;
namespace FENTEDOR.Hotfix
{
    public class MakeBraceletStateData
    {
        public List<JewelMoveInfo> JewelMoveInfoList;
        public Dictionary<long, JewelPosition> TransformDict;
        public RectTransform[] PosList;
        public List<HotfixCommon.Intimacy_nextShowJewel> NextShowJewelList;
        public long SelectId;
        public bool IsFinish;
        public long GradeId;
        public long JewelCount;
        public long Score;
        public long ExtraScore;
        public bool IsPositive;
        public float moveSpeedSec;
        public bool nextIsSpecial;
        public long StartRotateTimeMs;
        public MakeBraceletStateData(RectTransform[] posList)
        {
            JewelMoveInfoList = new List<JewelMoveInfo>();
            TransformDict = new Dictionary<long, JewelPosition>();
            NextShowJewelList = new List<HotfixCommon.Intimacy_nextShowJewel>();
            PosList = posList;
            IsFinish = false;
            IsPositive = false;
            // Any other count logs an error and returns with TransformDict empty, though the lists
            // and PosList are already set.
            if (posList == null || posList.Length != 8)
            {
                Debug.LogError("制作手环宝石坐标为空或坐标数不为8");
                return;
            }
            for (long i = 0; i < posList.Length; i++)
            {
                // Keys 1 to 5 map to indexes 0 to 4: key 1 gets index 0 and posList[0], key 5 gets
                // index 4 and posList[4].
                if (i >= 1 && i <= 5)
                {
                    JewelPosition pos = new JewelPosition((i-1), posList[i-1]);
                    if (!TransformDict.ContainsKey(i))
                    {
                        TransformDict.Add(i, pos);
                    }
                }
                // Key 6 uses index 2 and posList[2], the same transform as key 3.
                if (i == 6)
                {
                    JewelPosition pos = new JewelPosition((i - 4), posList[i - 4]);
                    if (!TransformDict.ContainsKey(i))
                    {
                        TransformDict.Add(i, pos);
                    }
                }
                // Keys 0 and 7 exist but hold null, so looking them up returns null instead of
                // throwing.
                if (i == 0 || i == 7)
                {
                    if (!TransformDict.ContainsKey(i))
                    {
                        TransformDict.Add(i, null);
                    }
                }
            }
        }


    }
}

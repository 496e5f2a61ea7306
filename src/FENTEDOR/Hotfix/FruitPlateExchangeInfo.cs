/*
 * Describes one exchange offer: the platter config looked up by the offer id, the fruits and
 * counts it needs, and how many exchanges have been made. getMakeMaxNum combines the needs with
 * the owned counts from ModelUtil.generalFruitComponent and the platter's daily limit, and the
 * exchange red tip is driven by that result.
 */
using System.Collections.Generic;
using Hotfix.HotfixCommon;
using UnityEngine;
using Random = UnityEngine.Random;

namespace FENTEDOR.Hotfix
{
    public class FruitPlateExchangeInfo
    {
        private long _m_id;
        private GeneralFreshFruitPlatterRefObj _m_freshFruitPlatter;
        private List<FruitInfo> _m_fruitInfoList;
        private int _m_exchangeCount;

        public long id => _m_id;
        public GeneralFreshFruitPlatterRefObj freshFruitPlatter => _m_freshFruitPlatter;
        public List<FruitInfo> fruitInfoList => _m_fruitInfoList;
        public int exchangeCount => _m_exchangeCount;

        /// <summary>
        /// Returns 0 when the platter config is missing, so such offers sort as if their sort value
        /// were 0.
        /// </summary>
        public long SortV
        {
            get
            {
                if (_m_freshFruitPlatter != null)
                {
                    return _m_freshFruitPlatter.sort_v;
                }

                return 0;
            }
        }

        public FruitPlateExchangeInfo(long _Id, List<Fruit_Num> _needFruits, int _exchangeCount)
        {
            _m_id = _Id;
            _m_freshFruitPlatter = HotfixRefdataCoreMgr.instance.generalFreshFruitPlatterCore.getRef(_Id);
            _m_fruitInfoList = new List<FruitInfo>();
            foreach (var need in _needFruits)
            {
                _m_fruitInfoList.Add(new FruitInfo(need.getFruitId(), (int)need.getNum()));
            }

            // Sorts the needed fruits by config id, placing null entries and entries without
            // config last.
            _m_fruitInfoList.Sort((_a, _b) =>
            {
                if (_a == null || _a.fruitsInfo == null)
                {
                    return 1;
                }
                if (_b == null || _b.fruitsInfo == null)
                {
                    return -1;
                }
                return _a.fruitsInfo.id.CompareTo(_b.fruitsInfo.id);
            });
            _m_exchangeCount = _exchangeCount;
        }

        public void updateExchangeCount(int _exchangeCount)
        {
            _m_exchangeCount = _exchangeCount;
        }
        
        /// <summary>
        /// Scales each need by the coefficient; for example, a need of 2 with coefficient 3 shows
        /// 6. Entries without config are left out.
        /// </summary>
        public List<CommonItemData> getFruitShowList(int _coefficient = 1)
        {
            var iters = new List<CommonItemData>();
            if (_m_fruitInfoList != null)
            {
                for (int i = 0; i < _m_fruitInfoList.Count; ++i)
                {
                    var iter = _m_fruitInfoList[i];
                    if (iter == null || iter.fruitsInfo == null)
                    {
                        continue;
                    }

                    var itemData = new CommonItemData(iter.fruitsInfo.common_item, iter.num * _coefficient);
                    iters.Add(itemData);
                }
            }

            return iters;
        }

        /// <summary>
        /// Owned divided by needed, taking the minimum over all valid needs and capping it at the
        /// remaining daily limit. Example: needs A×2 and B×3 with 7 A and 9 B owned give 3 and 3,
        /// so min is 3; with daily_make_limit 5 and 4 exchanges made, restLimit is 1, so the result
        /// is 1.
        /// </summary>
        public int getMakeMaxNum()
        {
            if (_m_fruitInfoList != null)
            {
                var min = int.MaxValue;
                for (int i = 0; i < _m_fruitInfoList.Count; ++i)
                {
                    var iter = _m_fruitInfoList[i];
                    if (iter == null || iter.fruitsInfo == null || iter.num <= 0)
                    {
                        continue;
                    }

                    var money = ModelUtil.generalFruitComponent.getFruitNumNowById(iter.fruitsInfo.id);
                    money /= iter.num;
                    if (money < min)
                    {
                        min = money;
                    }
                }

                // If every need was skipped, min is still int.MaxValue and becomes 0.
                min = min == int.MaxValue ? 0 : min;
                var restLimit = _m_freshFruitPlatter.daily_make_limit - _m_exchangeCount;

                if (min <= restLimit)
                {
                    return min;
                }
                else
                {
                    return restLimit;
                }
                
            }

            return 0;
        }

        /// <summary>
        /// Looks up the needed count by item type and sub id; returns 0 when no need matches.
        /// </summary>
        public long getMakeNeed(CommonEnum.EItemType _eItemType, long _subId)
        {
            if (_m_fruitInfoList != null)
            {
                for (int i = 0; i < _m_fruitInfoList.Count; ++i)
                {
                    var iter = _m_fruitInfoList[i];
                    if (iter == null || iter.fruitsInfo == null || iter.fruitsInfo.common_item == null)
                    {
                        continue;
                    }

                    if (iter.fruitsInfo.common_item.itemType == _eItemType && iter.fruitsInfo.common_item.itemId == _subId)
                    {
                        return iter.num;
                    }
                }
            }

            return 0;
        }

        /// <summary>
        /// Comparison delegate for ordering offers by ascending SortV.
        /// </summary>
        public static int sortBySortId(FruitPlateExchangeInfo _a, FruitPlateExchangeInfo _b)
        {
            return _a.SortV.CompareTo(_b.SortV);
        }
    }
}

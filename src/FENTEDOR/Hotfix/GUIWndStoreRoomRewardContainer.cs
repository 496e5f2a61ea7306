/*
 * Lays out a list of reward rows and reuses row windows across calls. setInfo walks the rewards
 * and skips nulls. It fills existing rows in order, adds new rows through the base container when
 * more are needed, and hides any rows left over. Each row is told whether its reward also appears
 * in the certain-drop list.
 */
using FENTEDOR.CustomUI;
using System.Collections.Generic;
using UnityEngine;

namespace FENTEDOR.Hotfix
{
    /// <summary>
    /// 商店房间奖励容器类
    /// </summary>
    public class GUIWndStoreRoomRewardContainer : _HotfixGUISubWndBasicContainer<GUIWndStoreRoomRewardContainerItem>
    {
        /// <summary>
        /// Holds every row created so far, in display order. When a later call has fewer rewards,
        /// rows are hidden rather than removed.
        /// </summary>
        private List<GUIWndStoreRoomRewardContainerItem> _m_lItemGroupList = new List<GUIWndStoreRoomRewardContainerItem>();

        public GUIWndStoreRoomRewardContainer(GUIMonoSkin __containerMono) : base(__containerMono)
        {
            base.initWnd();
        }

        protected override GUIWndStoreRoomRewardContainerItem _createItemWnd(GUIMonoSkin _itemMono)
        {
            return new GUIWndStoreRoomRewardContainerItem(_itemMono);
        }

        public void setInfo(List<ItemShowData> _costItems, List<CommonCostItem> _certainlyDropList)
        {
            if (_costItems == null || _m_lItemGroupList == null)
            {
                return;
            }

            // A reward is marked when a non-null drop entry has the same item type and id and its
            // count passes the reward's countRange.inRange check. A null drop list marks nothing.
            bool isCertainly(ItemShowData _item)
            {
                if (_certainlyDropList == null)
                {
                    return false;
                }

                foreach (CommonCostItem dropItem in _certainlyDropList)
                {
                    if (dropItem == null)
                    {
                        continue;
                    }

                    if (dropItem.item.itemType == _item.item.itemType && dropItem.item.itemId == _item.item.itemId && (_item).countRange.inRange((dropItem).count))
                    {
                        return true;
                    }
                }

                return false;
            }

            var count = 0;

            for (int i = 0; i < _costItems.Count; i++)
            {
                if (_costItems[i] == (ItemShowData)null)
                {
                    continue;
                }

                // Rows are matched to non-null rewards in order, and a new row is added only when the
                // filled count goes past the rows that already exist.
                if (count >= _m_lItemGroupList.Count)
                {
                    GUIWndStoreRoomRewardContainerItem itemWnd = base.addItemWnd();
                    if (itemWnd == null)
                    {
                        // If the base container yields no row, the reward is skipped without
                        // advancing count, so the next reward tries again at the same position.
                        continue;
                    }

                    this._m_lItemGroupList.Add(itemWnd);

                    itemWnd.setInfo(_costItems[i], isCertainly(_costItems[i]));
                }
                else
                {
                    GUIWndStoreRoomRewardContainerItem itemWnd = _m_lItemGroupList[count];
                    if (itemWnd != null)
                    {
                        itemWnd.showWnd();
                        itemWnd.setInfo(_costItems[i], isCertainly(_costItems[i]));
                    }
                }

                count++;
            }

            // For example, four rows from an earlier call and two non-null rewards now leave count
            // at 2, so rows 2 and 3 are hidden.
            for (int i = count; i < _m_lItemGroupList.Count; i++)
            {
                if (_m_lItemGroupList[i] != null)
                {
                    _m_lItemGroupList[i].hideWnd();
                }
            }
        }
    }
}

/*
 * Pairs a produced item with the item it costs so the pair can serve as a batch entry. The
 * constructor looks up the produced item's description and source text in the bag item data. The
 * batch methods use the cost item's id to look up merge_count in the mountain wood data, which
 * sets both the maximum count and the total cost. A confirmed count goes to the mountain
 * component.
 */
using System;
using ALPackage;
using FENTEDOR.Hotfix;
using UnityEngine;

namespace FENTEDOR
{
    public class MountainMakeTotemInfo: _IGGUIBatchItem
    {
        private CommonCostItem _m_itemInfo;
        private CommonCostItem _m_costInfo;
        
        private String _m_useEffect;
        private String _m_sSource;

        public MountainMakeTotemInfo(CommonCostItem _itemInfo, CommonCostItem _costInfo)
        {
            this._m_itemInfo = _itemInfo;
            this._m_costInfo = _costInfo;
            
            // When no bag item data is found, the description and source fields stay null.
            BagItemRefObj bagItemRefObj = GRefdataCoreMgr.instance.bagItemCore.getRef(_m_itemInfo.item.itemId, true);
            if(bagItemRefObj!=null)
            {
                _m_useEffect =bagItemRefObj.transDesc;
                _m_sSource = bagItemRefObj.transSource;
            }
        }
        
        public CommonCostItem ItemInfo
        {
            get { return _m_itemInfo; }
        }

        public CommonCostItem CostInfo
        {
            get { return _m_costInfo; }
        }

        public string useEffect
        {
            get { return _m_useEffect; }
        }

        public string sorece
        {
            get { return _m_sSource; }
        }

        public Int64 Id { get; }
        public int leftCanBuyNum { get; }

        public void reqBatchDo(Int64 _buyNum)
        {
            ActivityMountainComponent mountainComponent = ModelUtil.mountainComponent;
            if (mountainComponent != null)
            {
                // Sends the cost item's id, not the produced item's id, together with the chosen
                // count.
                mountainComponent.ReqCombineTutem(this.CostInfo.item.itemId,(int) _buyNum);
            }
        }

        public Int32 calcBatchBuyNumMax()
        {
            MountWoodRefObj mountWoodRefObj = HotfixRefdataCoreMgr.instance.mountWoodCore.getRef(this.CostInfo.item.itemId);
            // The maximum is the owned amount divided by the amount one combine needs, rounded
            // down. For example, 7 owned with merge_count 3 gives floor(7 / 3.0) = 2.
            return (int)(Math.Floor(NPGCommon.getItemCount(this.CostInfo.item) / (float)mountWoodRefObj.merge_count));
        }

        public CommonCostItem getCostByBuyNum(Int32 _num)
        {
            MountWoodRefObj mountWoodRefObj = HotfixRefdataCoreMgr.instance.mountWoodCore.getRef(this.CostInfo.item.itemId);
            // Total cost grows linearly with the count. For example, merge_count 3 and a count of
            // 2 give a cost entry of 6 of the cost item.
            return new CommonCostItem(this.CostInfo.item, mountWoodRefObj.merge_count * _num);
        }
    }
}

/*
 * Builds a batch-make entry from a jewel id. The produced item is the jewel's necklace and the
 * cost is the jewel itself. The jewel data row supplies merge_count, which drives both the
 * per-make cost and the maximum count, computed from the jewel amount in the bag. leftCanBuyNum is
 * recomputed on every read. reqBatchDo forwards the chosen count and the jewel id to the intimacy
 * component.
 */
using System;
using ALPackage;
using FENTEDOR.Hotfix;
using UnityEngine;

namespace FENTEDOR
{
    public class NecklaceBatchMakeInfo: _IGGUIBatchItem
    {
        private CommonCostItem _m_itemInfo;
        private CommonCostItem _m_costInfo;
        
        private String _m_useEffect;
        private String _m_sSource;

        public NecklaceBatchMakeInfo(long _jewelId)
        {
            JewelRefObj _jewelRef = HotfixRefdataCoreMgr.instance.jewelCore.getRef(_jewelId);
            // With no jewel data the constructor returns here, so ItemInfo, CostInfo and both text
            // fields stay null.
            if (_jewelRef == null) return;

            _m_itemInfo = new CommonCostItem();
            _m_itemInfo.item.itemType = CommonEnum.EItemType.BagItem;
            _m_itemInfo.item.itemId = _jewelRef.necklace_id;
            // ItemInfo.count holds how many of the necklace the player already owns, not how many
            // will be made.
            _m_itemInfo.count = NPPlayer.instance.bagComp.GetItemCount(_jewelRef.necklace_id);
			
            _m_costInfo = new CommonCostItem();
            _m_costInfo.item.itemType = CommonEnum.EItemType.BagItem;
            _m_costInfo.item.itemId = _jewelId;
            // CostInfo.count is the jewel amount needed for a single make.
            _m_costInfo.count = _jewelRef.merge_count;
            
            BagItemRefObj bagItemRefObj = GRefdataCoreMgr.instance.bagItemCore.getRef(_m_itemInfo.item.itemId,true);
            if(bagItemRefObj!=null)
            {
                _m_useEffect = bagItemRefObj.transDesc;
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
        
        /// <summary>
        /// Recomputed on each read, so it follows the current jewel count in the bag rather than a
        /// value fixed at construction.
        /// </summary>
        public int leftCanBuyNum
        {
            get
            {
                return calcBatchBuyNumMax();
            }
        }

        public void reqBatchDo(Int64 _buyNum)
        {
            ActivityIntimacyComponent intimacyComponent = ModelUtil.intimacyComponent;
            if (intimacyComponent != null)
            {
                // The count comes first and the jewel id second, and the count is converted from
                // Int64 to long.
                intimacyComponent.reqMakeNecklace((long)_buyNum, this.CostInfo.item.itemId);
            }
        }

        public Int32 calcBatchBuyNumMax()
        {
            JewelRefObj _jewelRef = HotfixRefdataCoreMgr.instance.jewelCore.getRef(this.CostInfo.item.itemId);
            // The cost item's id is the jewel id, so the same jewel data row is read again here.
            // For example, 10 jewels with merge_count 4 give floor(10 / 4.0) = 2.
            return (int)(Math.Floor(NPGCommon.getItemCount(this.CostInfo.item) / (float)_jewelRef.merge_count));
        }

        public CommonCostItem getCostByBuyNum(Int32 _num)
        {
            JewelRefObj _jewelRef = HotfixRefdataCoreMgr.instance.jewelCore.getRef(this.CostInfo.item.itemId);
            // For example, merge_count 4 and a count of 2 give a cost entry of 8 jewels.
            return new CommonCostItem(this.CostInfo.item, _jewelRef.merge_count * _num);
        }
    }
}

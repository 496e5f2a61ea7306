// Stand-in for the client's FENTEDOR._IGGUIBatchItem: one thing that the client's batch window
// (make or buy N at once) works on.
using System;

namespace FENTEDOR
{
    public interface _IGGUIBatchItem
    {
        CommonCostItem ItemInfo { get; }
        CommonCostItem CostInfo { get; }
        string useEffect { get; }
        string sorece { get; }
        Int64 Id { get; }
        int leftCanBuyNum { get; }
        void reqBatchDo(Int64 _buyNum);
        Int32 calcBatchBuyNumMax();
        CommonCostItem getCostByBuyNum(Int32 _num);
    }
}

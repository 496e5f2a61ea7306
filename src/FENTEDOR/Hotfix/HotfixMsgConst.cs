/*
 * Holds one int message id, 100001, which marks a successful jewel-store data refresh.
 */
namespace FENTEDOR.Hotfix;

public static class HotfixMsgConst
{
    /// <summary>
    /// 珠宝店数据更新成功 
    /// </summary>
    public const int REFRESH_CASH_STORE_TAPD = 100001;
}

namespace FENTEDOR.Hotfix
{
    /// <summary>
    /// Progress toward unlocking the companion, as one of the int codes below; the codes are
    /// ordered from least to most progress.
    /// </summary>
    public class ExchangeState
    {
        public const int NONE = 0;
        /// <summary>
        /// 没有朱果道具 不足以解锁
        /// </summary>
        public const int NO_KEEPSAKE_ITEM_NOT_ENOUGH = 1;
        /// <summary>
        /// 没有朱果 但是中台足够直接交换
        /// </summary>
        public const int NO_KEEPSAKE_ITEM_ENOUGH = 2;
        /// <summary>
        /// 有朱果，但是中台不足够直接解锁
        /// </summary>
        public const int HAS_KEEPSAKE_NO_CONSORT = 3;
        /// <summary>
        /// 道具足够直接解锁需求
        /// </summary>
        public const int HAS_CONSORT = 4;

        /// <summary>
        /// The states the fruit component's red dots switch on: the keepsake is held (the consort
        /// can be exchanged), or the money is enough to buy the keepsake.
        /// </summary>
        public static class E_AF_STATE
        {
            public const int ESAS_OnlyQhb = HAS_KEEPSAKE_NO_CONSORT;
            public const int ESAS_OnlyMoney = NO_KEEPSAKE_ITEM_ENOUGH;
        }

        /// <summary>
        /// 得到当前状态
        /// 0 无状态
        /// 1 没道具兑换朱果 不足
        /// 2 没道具兑换朱果 了够
        /// 3 有朱果物品 可进行礼物交换
        /// 4 有兑换礼物 可进行送出
        /// </summary>
        /// <param name="_lockItemShow">需求的礼物对象</param>
        /// <param name="_unlockCostItem">消耗中台道具</param>
        /// <param name="_exchangeItem">用于交换的物品（朱果）</param>
        /// <param name="_exchangeCostItem">消耗的物品</param>
        /// <param name="_costItemCount">自定义消耗的中台数量 若>1 则不用等于 _exchangeCostItem.count</param>
        /// <returns></returns>
        public static int getState(
            CommonItem _lockItemShow,
            CommonCostItem _unlockCostItem, CommonCostItem _exchangeItem, CommonCostItem _exchangeCostItem, int _costItemCount = -1)
        {
            // Any missing config item means no state can be worked out, so callers get NONE
            // instead of a partial answer.
            if (_lockItemShow == null || _unlockCostItem == null || _exchangeItem == null || _exchangeCostItem == null)
            {
                return NONE;
            }

            // Checks run from most to least progress, so the first match wins: an unlocked
            // companion reports HAS_CONSORT even if the player still holds tokens or currency.
            if (HotfixNPGCommon.isUnlock(_lockItemShow))
            {
                return HAS_CONSORT;
            }

            if (HotfixNPGCommon.isItemEnough(_unlockCostItem, false))
            {
                return HAS_KEEPSAKE_NO_CONSORT;
            }

            // Only reached when the token itself falls short; _costItemCount, when given, is
            // passed through as the amount held to compare against the exchange cost.
            if (HotfixNPGCommon.isItemEnough(_exchangeCostItem, false, _costItemCount))
            {
                return NO_KEEPSAKE_ITEM_ENOUGH;
            }

            return NO_KEEPSAKE_ITEM_NOT_ENOUGH;
        }
    }
}

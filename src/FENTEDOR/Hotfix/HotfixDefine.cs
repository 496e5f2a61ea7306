namespace FENTEDOR.Hotfix
{
    /// <summary>
    /// Tame-horse activity id and badge (red tip) ids used by ActivityTameHorseComponent. The
    /// values are those of HotfixConst (TAME_HORSE_ACTIVITY_ID and the tame-horse badges).
    /// </summary>
    public static class HotfixDefine
    {
        public const long cTameHorseActivityId = 1030; //驯服小马活动 id

        public const long cTameHorseFirstLevelRedTipId = 10060L; //驯服小马成就级红点
        public const long cTameHorseUnUseItemRedTipId = 10200L; //未使用道具层级
        public const long cTameHorseActivityItemGetRedTipId = 10201L; //获得新道具
        public const long cTameHorseActivityShopItemCountChgRedTipId = 10203L; //商店道具解锁
        public const long cTameHorseActivityShopRedTipId = 10204L; //刷新商品
    }
}

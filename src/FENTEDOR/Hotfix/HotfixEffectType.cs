namespace FENTEDOR.Hotfix;

/// <summary>
/// Every value spells its own constant name, so a renamed constant must keep its string or
/// receivers of the old name stop matching.
/// </summary>
public static class HotfixEffectType
{
    /// <summary>
    /// 打开登山游戏界面
    /// </summary>
    public const string OPEN_MOUNTAIN_GAME = "OPEN_MOUNTAIN_GAME";

    /// <summary>
    /// 打开登山游戏商会界面
    /// </summary>
    public const string OPEN_MOUNTAIN_SHOP = "OPEN_MOUNTAIN_SHOP";

    /// <summary>
    /// 打开珠宝店界面
    /// </summary>
    public const string OPEN_JEWEL_STORE = "OPEN_JEWEL_STORE";

    /// <summary>
    /// 打开驯服小马游戏界面
    /// </summary>
    public const string OPEN_TAME_HORSE_GAME = "OPEN_TAME_HORSE_GAME";

    /// <summary>
    /// 打开驯服小马游戏商会界面
    /// </summary>
    public const string OPEN_TAME_HORSE_SHOP = "OPEN_TAME_HORSE_SHOP";

    /// <summary>
    /// 斋月相关返回等事件刷新
    /// </summary>
    public const string OPEN_RAMADAN_PAGE_REFRESH = "OPEN_RAMADAN_PAGE_REFRESH";

    /// <summary>
    /// 充值的界面打开 
    /// </summary>
    public const string OPEN_CASH_PAGE = "OPEN_CASH_PAGE";

    /// <summary>
    /// 打开主图活动 
    /// </summary>
    public const string PUZZLE_HELP = "PUZZLE_HELP";

    /// <summary>
    /// 打开射箭游戏主界面 
    /// </summary>
    public const string OPEN_ARCHERY_MAIN = "OPEN_ARCHERY_MAIN";

    /// <summary>
    /// 打开射箭游戏游戏界面 
    /// </summary>
    public const string OPEN_ARCHERY_GAME = "OPEN_ARCHERY_GAME";
}

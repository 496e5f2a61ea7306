/*
 * Names the three bless states of a food ingredient, numbered from NORMAL at 0.
 */
namespace FENTEDOR.Hotfix
{
    /// <summary>
    /// 食材的祝福状态
    /// </summary>
    public enum EFoodStatus
    {
        NORMAL,
        BLESS,
        UN_BLESS,
    }
}

namespace FENTEDOR.Hotfix
{
    /// <summary>
    /// 拼图主界面的页签; the value is the index in the skin's tab array.
    /// </summary>
    public enum EPuzzleTabType
    {
        vip,
        crystal,
    }
}

namespace Hotfix.HotfixEnum
{
    /// <summary>
    /// Which puzzle activity a marquee comes from. On the wire it is an int.
    /// </summary>
    public enum EPuzzleActivityType
    {
        NONE,
        DIAMOND,
    }
}

namespace Hotfix.HotfixEnum
{
    /// <summary>
    /// What a puzzle marquee announces. On the wire it is an int.
    /// </summary>
    public enum EPuzzleMarqueeType
    {
        NONE,
        GAIN_ITEM,
        GAIN_BOX,
        MAP_CLEARD,
    }
}

namespace Hotfix.HotfixEnum
{
    /// <summary>
    /// How well a mountain pole was placed. On the wire it is an int.
    /// </summary>
    public enum EMountAlignGrade
    {
        NONE,
        GOOD,
        GREAT,
        PERFECT,
    }
}

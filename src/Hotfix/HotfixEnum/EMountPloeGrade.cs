namespace Hotfix.HotfixEnum
{
    /// <summary>
    /// Grade of a mountain pole, named in config as its factory reads it.
    /// </summary>
    public enum EMountPloeGrade
    {
        NONE,
        B,
        A,
        S,
        SS,
        SSS,
    }
}

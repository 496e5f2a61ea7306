namespace Hotfix.HotfixEnum
{
    /// <summary>
    /// Intimacy bracelet grade; no member is named yet.
    /// </summary>
    public enum EIntimacyBraceletGrade
    {
    }
}

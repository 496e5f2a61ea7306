namespace Hotfix.HotfixEnum
{
    /// <summary>
    /// Intimacy jewel type; no member is named yet.
    /// </summary>
    public enum EIntimacyJewelType
    {
    }
}

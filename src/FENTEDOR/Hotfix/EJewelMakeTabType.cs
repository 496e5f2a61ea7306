namespace FENTEDOR.Hotfix
{
    /// <summary>
    /// The tabs of the intimacy make window; the value is the index in the skin's tab array.
    /// </summary>
    public enum EJewelMakeTabType
    {
        BRACELET,
        NECKLACE,
    }
}

namespace FENTEDOR.Hotfix
{
    /// <summary>
    /// The tabs of the mountain make window (hand: the stacking game, akey: totem crafting); the
    /// value is the index in the skin's tab array.
    /// </summary>
    public enum EMountainMakeTabType
    {
        hand,
        akey,
    }
}

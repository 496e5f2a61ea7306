namespace Hotfix.HotfixEnum
{
    /// <summary>
    /// Puzzle buff type, named in config as its factory reads it. On the wire it is an int.
    /// </summary>
    public enum EPuzzleBuffType
    {
        NONE,
        DOUBLE,
        ADD_WEIGHT,
        EXCLUDE_ITEM,
        TREASURE_BOX,
    }
}

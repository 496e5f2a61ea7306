namespace FENTEDOR.Hotfix
{
    /// <summary>
    /// Where a tip container is in showing its queue: nothing shown, filling up, full, fading out.
    /// </summary>
    public enum EShowState
    {
        NONE_SHOW,
        BEGIN_SHOW,
        SHOWING,
        BEGIN_HIDE,
    }
}

namespace FENTEDOR.Hotfix
{
    /// <summary>
    /// The normal and switch states' own names for their IDs; each equals the EMakeBraceletState
    /// constant of that state.
    /// </summary>
    public enum t_FSMState
    {
        NORMAL = EMakeBraceletState.NORMAL,
        SWITCH = EMakeBraceletState.SWITCH,
    }
}

namespace FENTEDOR.Hotfix
{
    /// <summary>
    /// The bracelet window's names for the bead-game states; each equals the EMakeBraceletState
    /// constant of that state, since the state machine keys states by their ID.
    /// </summary>
    public enum EStateId
    {
        StateNone = EMakeBraceletState.NONE,
        StateNormal = EMakeBraceletState.NORMAL,
        StateMove = EMakeBraceletState.MOVE,
        StateSwitch = EMakeBraceletState.SWITCH,
        StateFree = EMakeBraceletState.FREE,
        StateEnd = EMakeBraceletState.END,
    }
}

// Stand-in for the client's activity states (FENTEDOR.EActivityStatus, ActivityType,
// ECommonActivity). Spellings of one state share one value, so one state passes every check.
namespace FENTEDOR
{
    public enum EActivityStatus
    {
        NONE = 0,
        PREPARE = 1, PREHEAT = 1,
        START = 2, Start = 2, EAS_Open = 2, IN_ACTIVITY = 2, ACTIVITY_STATUS_ACTIVITY = 2, OPEN = 2, IN_ACT = 2,
        EActStatus_ACTIVITY_IN = 2, activity_status_join = 2, Run = 2, Running = 2, RUNNING = 2, AS_RUN = 2,
        ACTIVITYSTATUS_START = 2, BEGIN = 2, Active = 2, ACTIVITY_STATUS_OPEN = 2,
        AWARD = 3, EAS_Reward = 3, WaitToReward = 3, ACTIVITY_STATUS_CELEBRATE = 3, BETTEN_OR_PEACE = 3, Finish = 3,
        activity_status_cutting = 3, AS_END_ANNOUNCE = 3, IN_ACTIVITY_NOT_OPEN = 3,
        END = 4, End = 4, EActivityStatus_DONE = 4,
    }

    /// <summary>Activity ids.</summary>
    public enum ActivityType
    {
        ACTIVITY_FRUITS = 14,
        PuzzleActivity = 990,
        PuzzleCrystal = 1040, DIAMOND = 1040,
    }

    public enum ECommonActivity
    {
        PUZZLE4 = 1040,
    }
}

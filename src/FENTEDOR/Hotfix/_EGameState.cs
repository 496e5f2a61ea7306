/*
 * Numbers the archery game state machine's states, None being 0 and SkillArrowFly 8.
 */
namespace FENTEDOR.Hotfix
{
    /// <summary>
    /// 射箭游戏状态机的状态id
    /// </summary>
    public enum _EGameState
    {
        None,
        Init,
        Ready,
        SkillTakeAim,
        TakeAim,
        ArrowFly,
        ArrowHit,
        Quit,
        /// <summary>
        /// Listed last, so its value follows Quit rather than ArrowFly.
        /// </summary>
        SkillArrowFly,
    }
}

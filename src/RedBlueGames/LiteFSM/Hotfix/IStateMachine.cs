namespace RedBlueGames.LiteFSM.Hotfix;

public interface IStateMachine
{
    /// <summary>
    /// 状态机的切换.
    /// </summary>
    /// <param name="desiredStateID">需要切换的ID. </param>
    /// <param name="param">传给current和desired state的参数.</param>
    void ChangeState(int desiredStateID, params object[] param);

    /// <summary>
    /// 状态机的更新.
    /// </summary>
    /// <param name="deltaTime">时间间隔</param>
    void Update(float deltaTime);
}

namespace RedBlueGames.LiteFSM.Hotfix;

/// <summary>
/// A state is identified by ID. Check hands back an int alongside out parameters, and those
/// parameters suit the params array of Enter.
/// </summary>
public interface IState
{
    //状态id
    int ID { get; }

    /// <summary>
    /// 进入状态时调用的函数, param表示变长参数。  
    /// </summary>
    void Enter(params object[] param);

    /// <summary>
    /// 退出状态时调用的函数。 
    /// </summary>
    void Exit();

    /// <summary>
    /// Called every frame with the elapsed time.
    /// </summary>
    void Update(float deltaTime);

    /// <summary>
    /// 状态转变检查函数。  
    /// </summary>
    /// <param name="deltaTime"></param>
    /// <param name="param"></param>
    /// <returns></returns>
    int Check(float deltaTime, out object[] param);
}

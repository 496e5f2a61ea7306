/*
 * Idle state of the bracelet machine. Entering it pauses all tweens, and its Check always returns
 * NONE, so the machine leaves this state only through a transition made elsewhere.
 */
using UnityEngine;
using RedBlueGames.LiteFSM.Hotfix;

namespace FENTEDOR.Hotfix
{
    /// <summary>
    /// 制作手链状态：无状态
    /// </summary>
    public class MakeBraceletStateNone : IState
    {
        #region 属性

        public int ID
        {
            get
            {
                return EMakeBraceletState.NONE;
            }
        }
        #endregion

        #region override方法

        public void Enter(params object[] param)
        {
            DG.Tweening.DOTween.PauseAll();
        }

        public void Exit()
        {
        }

        public void Update(float deltaTime)
        {
        }

        public int Check(float deltaTime, out object[] param)
        {
            param = null;
            return EMakeBraceletState.NONE;
        }

        #endregion
    }
}

/*
 * Free state of the bracelet machine. It can spawn one jewel at position 6, then advances the
 * jewels standing at positions 2 and 6 by one step along the track. Enter takes the jewel ID from
 * param[0], pauses tweens and starts the moves. Each finished tween counts one step on a counter
 * whose total is two, and once both steps are done Check switches to MOVE. Positions come from the
 * shared state data: TransformDict maps a position index to the next target, and PosList holds
 * eight points.
 */
using System.Collections.Generic;
using UnityEngine;
using RedBlueGames.LiteFSM.Hotfix;
using ALPackage;
using DG.Tweening;

namespace FENTEDOR.Hotfix
{
    /// <summary>
    /// 制作手链状态：空闲
    /// </summary>
    public class MakeBraceletStateFree : IState
    {
        #region 字段

        /// <summary>
        /// 自由珠宝id
        /// </summary>
        private long _m_lFreeJewelId;

        /// <summary>
        /// 制作手链状态数据
        /// </summary>
        private MakeBraceletStateData _m_dStateDate;

        /// <summary>
        /// 是否移动完成
        /// </summary>
        private bool _m_bIsMoveFinish;

        /// <summary>
        /// 步骤计数
        /// </summary>
        private ALStepCounter _m_sStep;

        #endregion

        #region 属性

        public int ID
        {
            get
            {
                return EMakeBraceletState.FREE;
            }
        }

        #endregion

        #region 构造

        public MakeBraceletStateFree(MakeBraceletStateData _mData)
        {
            _m_dStateDate = _mData;
            // 0 means no free jewel. Enter keeps the previous ID when it is called without
            // parameters.
            _m_lFreeJewelId = 0;
        }

        #endregion

        #region override方法

        public void Enter(params object[] param)
        {
            DG.Tweening.DOTween.PauseAll();
            if (param!=null && param.Length!=0)
            {
                // param[0] must be a boxed long; a boxed int would fail this unboxing cast.
                _m_lFreeJewelId = (long)param[0];
            }
            _m_bIsMoveFinish = false;
            _dealFreeState();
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
            if (_m_bIsMoveFinish)
            {
                return EMakeBraceletState.MOVE;
            }
            return EMakeBraceletState.FREE;
        }

        #endregion

        /// <summary>
        /// 处理空闲状态
        /// </summary>
        private void _dealFreeState()
        {
            DG.Tweening.DOTween.PauseAll();
            // Requires exactly eight points. Otherwise nothing moves, the step counter is not
            // rebuilt, and Check stays in FREE.
            if (_m_dStateDate == null || _m_dStateDate.JewelMoveInfoList == null || _m_dStateDate.TransformDict == null || _m_dStateDate.PosList == null || _m_dStateDate.PosList.Length != 8)
            {
                return;
            }
            _m_sStep = new ALStepCounter();
            // The total is fixed at two, so Check moves on only after two tweens have completed.
            _m_sStep.chgTotalStepCount(2);
            _m_sStep.regAllDoneDelegate(() =>
            {
                _m_bIsMoveFinish = true;
            });
            //空闲珠宝目标为6
            if (_m_lFreeJewelId != 0 && _m_dStateDate.TransformDict.ContainsKey(6))
            {
                // The new jewel gets unique ID 0 and start angle 90. It sits at index 6 on
                // PosList[6] and heads for TransformDict[6].
                _m_dStateDate.JewelMoveInfoList.Add(JewelGameObjectMgr.instance.createJewel(_m_lFreeJewelId, 0, new JewelPosition(6, _m_dStateDate.PosList[6]),_m_dStateDate.TransformDict[6], 90));
            }
            //处理的是index为2和6的珠宝
            for (int i = 0; i < _m_dStateDate.JewelMoveInfoList.Count; i++)
            {
                if (_m_dStateDate.JewelMoveInfoList[i].CurPosition.index == 2 || _m_dStateDate.JewelMoveInfoList[i].CurPosition.index == 6)
                {
                    _dealMove(_m_dStateDate.JewelMoveInfoList[i]);
                }
            }
        }

        /// <summary>
        /// 控制珠宝移动
        /// </summary>
        /// <param name="_jewelMoveInfo">珠宝移动信息</param>
        private void _dealMove(JewelMoveInfo _jewelMoveInfo)
        {
            if (_jewelMoveInfo == null || _m_dStateDate == null || _m_dStateDate.TransformDict == null || _m_dStateDate.JewelMoveInfoList == null)
            {
                return;
            }
            // A jewel with no next target is handed back to the manager without counting a step.
            if (_jewelMoveInfo.NextPosition == null)
            {
                JewelGameObjectMgr.instance.pushBackJewel(_jewelMoveInfo);
                return;
            }
            // Each jewel moves one step as a linear tween over moveSpeedSec to its next target. On
            // completion it takes the TransformDict entry for the index it reached as its new
            // target, or null at the end of the track; in that case it is handed back and removed
            // from the list.
            _jewelMoveInfo.JewelGameObject.transform.DOMove(_jewelMoveInfo.NextPosition.transform.position, _m_dStateDate.moveSpeedSec).SetEase(Ease.Linear).onComplete = () => {
                //设置当前点为下个目标点
                _jewelMoveInfo.setCurPosition(_jewelMoveInfo.NextPosition);
                //是否有下一个目标点
                if (_m_dStateDate.TransformDict.ContainsKey(_jewelMoveInfo.NextPosition.index))
                {
                    _jewelMoveInfo.setNextPosition(_m_dStateDate.TransformDict[_jewelMoveInfo.NextPosition.index]);
                }
                else
                {
                    _jewelMoveInfo.setNextPosition(null);
                }
                //没有则删除该珠宝
                if (_jewelMoveInfo.NextPosition == null)
                {
                    JewelGameObjectMgr.instance.pushBackJewel(_jewelMoveInfo);
                    _m_dStateDate.JewelMoveInfoList.Remove(_jewelMoveInfo);
                }
                if (_m_sStep != null)
                {
                    _m_sStep.addDoneStepCount();
                }
            };
        }
    }
}

/*
 * Move state of the bracelet machine. It places up to two pending jewels from NextShowJewelList on
 * the board, then advances every board jewel by one step. Each jewel tween reports to a step
 * counter sized to the board list. When all have reported, Check goes to END if the shared data
 * marks the round finished, and to CLICK otherwise. Spawned jewels start at position 5 and head
 * for TransformDict[4] or TransformDict[5], depending on whether position 4 is taken.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using RedBlueGames.LiteFSM.Hotfix;
using ALPackage;
using DG.Tweening;

namespace FENTEDOR.Hotfix
{
    /// <summary>
    /// 制作手链状态：移动
    /// </summary>
    public class MakeBraceletStateMove : IState
    {
        #region 字段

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
                return EMakeBraceletState.MOVE;
            }
        }

        #endregion

        #region 构造

        public MakeBraceletStateMove(MakeBraceletStateData _mData)
        {
            _m_dStateDate = _mData;
        }

        #endregion

        #region override方法

        public void Enter(params object[] param)
        {
            DG.Tweening.DOTween.PauseAll();
            _m_bIsMoveFinish = false;
            _dealMoveState();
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
                if (_m_dStateDate != null && _m_dStateDate.IsFinish)
                {
                    return EMakeBraceletState.END;
                }
                return EMakeBraceletState.CLICK;
            }
            return EMakeBraceletState.MOVE;
        }

        #endregion

        /// <summary>
        /// 处理移动状态
        /// </summary>
        private void _dealMoveState()
        {
            if (_m_dStateDate == null || _m_dStateDate.JewelMoveInfoList == null || _m_dStateDate.NextShowJewelList == null || _m_dStateDate.TransformDict == null || _m_dStateDate.PosList == null || _m_dStateDate.PosList.Length < 8)
            {
                return;
            }
            //处理当前珠宝
            bool swap = false;
            for (int i = 0; i < _m_dStateDate.NextShowJewelList.Count; i++)
            {
                
                if (_m_dStateDate.NextShowJewelList[i] == null)
                {
                    continue;
                }
                //转盘属性是否已经存在该珠宝
                if (_m_dStateDate.JewelMoveInfoList.FindIndex(_info => _info.JewelUniqueId == _m_dStateDate.NextShowJewelList[i].getUniqueId()) != -1)
                {
                    continue;
                }
                //看是否有珠宝光柱对应珠宝，有则对应珠宝光柱生成珠宝，None光柱存在则默认摆放到None光柱
                int index = _m_dStateDate.JewelMoveInfoList.FindIndex(_info => _info.CurPosition != null && _info.CurPosition.index == 4);
                // Spawning stops when the needed target is missing: TransformDict[4] while
                // position 4 is empty, or TransformDict[5] while it is taken.
                if (index == -1 && !_m_dStateDate.TransformDict.ContainsKey(4) || index != -1 && !_m_dStateDate.TransformDict.ContainsKey(5))
                {
                    break;
                }
                _m_dStateDate.JewelMoveInfoList.Add(JewelGameObjectMgr.instance.createJewel(_m_dStateDate.NextShowJewelList[i].getJewelId(), _m_dStateDate.NextShowJewelList[i].getUniqueId(), new JewelPosition(5, _m_dStateDate.PosList[5]), (index == -1 && !swap) ? _m_dStateDate.TransformDict[4] : _m_dStateDate.TransformDict[5], _m_dStateDate.NextShowJewelList[i].getStartAngle()));
                if (index == -1)
                {
                    swap = !swap;
                }
                if (!swap)
                {
                    break;
                }
            }
            _m_sStep = new ALStepCounter();
            // The counter is sized after spawning so the new jewels count too; three board jewels
            // plus two spawned give five steps.
            _m_sStep.chgTotalStepCount(_m_dStateDate.JewelMoveInfoList.Count);
            _m_sStep.regAllDoneDelegate(() =>
            {
                _m_bIsMoveFinish = true;
            });
            //控制珠宝移动
            for (int i = 0; i < _m_dStateDate.JewelMoveInfoList.Count; i++)
            {
                _dealMove(_m_dStateDate.JewelMoveInfoList[i]);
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
            //由于是线性变化不会每帧判断状态，所以只需要动一次，如果到同一个点不会连续到达2次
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

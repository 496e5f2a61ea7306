/*
 * Switch state that moves the jewel track forward one slot per step. Entry pauses all tweens,
 * marks the move as finished, and may spawn the last jewel from the making info at slot 1. After
 * each finished move, Update checks whether the selected jewel is at slot 2. If it is not,
 * _dealSwitchState spawns at most one pending jewel, flags the selected jewel as special when
 * asked, and tweens the jewels onward. A step counter raises the finished flag again once every
 * counted jewel is done. Check returns NORMAL when the selected jewel reaches slot 2 after a
 * finished move.
 */
using System.Collections.Generic;
using ALPackage;
using DG.Tweening;
using RedBlueGames.LiteFSM.Hotfix;
using UnityEngine;

namespace FENTEDOR.Hotfix
{
    public class MakeBraceletStateSwitch : IState
    {
        private MakeBraceletStateData _m_dStateDate;
        /// <summary>
        /// Gate between steps: true when no step is in flight. Update clears it before starting a
        /// step, and the step counter sets it again.
        /// </summary>
        private bool _m_bIsMoveFinish = false;
        
        private ALStepCounter _m_sStep;

        public MakeBraceletStateSwitch(MakeBraceletStateData _mData)
        {
            _m_dStateDate = _mData;
        }

        public int ID
        {
            get
            {
                return (int) t_FSMState.SWITCH;
            }
        }

        public void Enter(params object[] param)
        {
            DOTween.PauseAll();

            _m_bIsMoveFinish = true;
            
            _checkDoneBracelet();
        }

        public void Exit()
        {
            
        }

        public void Update(float deltaTime)
        {
            if (_m_dStateDate == null || _m_dStateDate.JewelMoveInfoList == null)
            {
                return;
            }

            if (_m_bIsMoveFinish)
            {
                _m_bIsMoveFinish = false;
                var speIndex = _m_dStateDate.JewelMoveInfoList.FindIndex(_info => _info.CurPosition != null && _info.CurPosition.index == 2 && _info.JewelId == _m_dStateDate.SelectId);
                // 如果没有特殊珠子 继续切换
                if (speIndex == -1)
                {
                    _dealSwitchState();
                    return;
                }
                // Setting the flag back lets Check, which needs both the flag and the selected
                // jewel at slot 2, return NORMAL.
                _m_bIsMoveFinish = true;
            }
        }

        public int Check(float deltaTime, out object[] param)
        {
            param = null;
            
            // 如果没有动画切换回到正常
            if (_m_bIsMoveFinish && _m_dStateDate != null && _m_dStateDate.JewelMoveInfoList.FindIndex(_info => _info.CurPosition != null && _info.CurPosition.index == 2 && _info.JewelId == _m_dStateDate.SelectId) != -1)
            {
                return (int) t_FSMState.NORMAL;
            }

            return (int) t_FSMState.SWITCH;
        }

        private void _dealSwitchState()
        {
            // Slots up to index 7 are read from PosList, so it needs at least 8 entries.
            if (_m_dStateDate == null || _m_dStateDate.JewelMoveInfoList == null || _m_dStateDate.NextShowJewelList == null || _m_dStateDate.TransformDict == null || _m_dStateDate.PosList == null || _m_dStateDate.PosList.Length < 8)
            {
                Debug.LogError("数据有问题 _dealSwitchState return!!!");
                return;
            }

            // At most one pending jewel that is not already on the track outside slot 2 is spawned
            // per step; the loop breaks after adding one, or when the needed transform is missing.
            for (int a = 0; a < _m_dStateDate.NextShowJewelList.Count; ++a)
            {
                // 如果发现需要新增的 并没有加在新加的中 则新增
                if (_m_dStateDate.NextShowJewelList[a] != null && _m_dStateDate.JewelMoveInfoList.FindIndex(_info =>
                    _info.CurPosition != null && _info.CurPosition.index != 2 && _info.JewelUniqueId == _m_dStateDate.NextShowJewelList[a].getUniqueId()) == -1)
                {
                    long nextIndex = 0;
                    // nextIndex stays 0 when the track is empty or three or more jewels are
                    // pending, so the new jewel targets transform 5. Otherwise it is the position
                    // of the jewel at slot 4, or -1 if slot 4 is free; for example, two pending
                    // jewels and an empty slot 4 give -1, so the new jewel heads for transform 4.
                    if (_m_dStateDate.JewelMoveInfoList.Count > 0 && _m_dStateDate.NextShowJewelList.Count < 3)
                    {
                        nextIndex = _m_dStateDate.JewelMoveInfoList.FindIndex(_info => _info.CurPosition != null && _info.CurPosition.index == 4);
                    }

                    if ((nextIndex == -1 && !_m_dStateDate.TransformDict.ContainsKey(4)) || (nextIndex != -1 && !_m_dStateDate.TransformDict.ContainsKey(5)))
                    {
                        break;
                    }
                    
                    _m_dStateDate.JewelMoveInfoList.Add(JewelGameObjectMgr.instance.createJewel(_m_dStateDate.NextShowJewelList[a].getJewelId(),
                        _m_dStateDate.NextShowJewelList[a].getUniqueId(), new JewelPosition(5, _m_dStateDate.PosList[5]),
                        nextIndex == -1 ? _m_dStateDate.TransformDict[4] : _m_dStateDate.TransformDict[5],
                        _m_dStateDate.NextShowJewelList[a].getStartAngle()));
                    break;
                }
            }
            
            // 特殊珠子
            if (_m_dStateDate.nextIsSpecial)
            {
                // Only the first selected jewel that is not at spawn slot 1 is marked, and that
                // marking consumes nextIsSpecial; if no jewel qualifies, the flag stays set for a
                // later step.
                for (int a = 0; a < _m_dStateDate.JewelMoveInfoList.Count; ++a)
                {
                    if (_m_dStateDate.JewelMoveInfoList[a].JewelId == _m_dStateDate.SelectId && _m_dStateDate.JewelMoveInfoList[a].CurPosition != null && _m_dStateDate.JewelMoveInfoList[a].CurPosition.index != 1)
                    {
                        _m_dStateDate.JewelMoveInfoList[a].IsSpecial = true;
                        
                        var specialTrans = _m_dStateDate.JewelMoveInfoList[a].JewelGameObject.gameObject.transform.Find("go_special_sfx_parent");
                        if (specialTrans != null)
                        {
                            ALUGUICommon.setGameObjEnable(specialTrans.gameObject);
                        }
                    
                        _m_dStateDate.nextIsSpecial = false;
                        break;
                    }
                }
            }

            // The total step count is the track length after spawning. Each non-null jewel adds
            // one done step, at once for slot 1 or when its tween completes, so the finished flag
            // rises after the last move ends.
            _m_sStep = new ALStepCounter();
            _m_sStep.chgTotalStepCount(_m_dStateDate.JewelMoveInfoList.Count);
            _m_sStep.regAllDoneDelegate(() =>
            {
                _m_bIsMoveFinish = true;
            });
            
            for (int a = 0; a < _m_dStateDate.JewelMoveInfoList.Count; ++a)
            {
                if (_m_dStateDate.JewelMoveInfoList[a] != null)
                {
                    // 如果到创建点 什么也不处理
                    if (_m_dStateDate.JewelMoveInfoList[a].CurPosition.index == 1)
                    {
                        if (_m_sStep != null)
                        {
                            _m_sStep.addDoneStepCount();
                        }
                    }
                    // 如果到了特殊珠子位置 先移动到最上面
                    else if (_m_dStateDate.JewelMoveInfoList[a].CurPosition != null && _m_dStateDate.JewelMoveInfoList[a].CurPosition.index == 2)
                    {
                        // A jewel at slot 2 is sent to slot 7 instead of following its next
                        // position.
                        _dealMoveToTarget(_m_dStateDate.JewelMoveInfoList[a], new JewelPosition(7, _m_dStateDate.PosList[7]));
                    }
                    // 正常滚动
                    else
                    {
                        _dealMoveToTarget(_m_dStateDate.JewelMoveInfoList[a], _m_dStateDate.JewelMoveInfoList[a].NextPosition);
                    }
                }
            }
        }

        private void _dealMoveToTarget(JewelMoveInfo _jewelMoveInfo, JewelPosition _targetPosition)
        {
            if (_m_dStateDate == null || _m_dStateDate.JewelMoveInfoList == null || _jewelMoveInfo == null || _targetPosition == null)
            {
                Debug.LogError("数据有问题 _dealMoveToTarget return!!!");
                return;
            }
            
            // moveSpeedSec is the tween duration in seconds, so every jewel takes the same time
            // whatever the distance.
            _jewelMoveInfo.JewelGameObject.transform.DOMove(_targetPosition.transform.position, _m_dStateDate.moveSpeedSec, false).SetEase(Ease.Linear).onComplete = () =>
            {
                _jewelMoveInfo.setCurPosition(_targetPosition);
                
                // The next target is looked up by the slot just reached. A slot with no entry in
                // TransformDict ends the jewel's path, and the jewel is handed back to the jewel
                // manager and removed from the track.
                if (_m_dStateDate.TransformDict.ContainsKey(_targetPosition.index))
                {
                    _jewelMoveInfo.setNextPosition(_m_dStateDate.TransformDict[_targetPosition.index]);
                }
                else
                {
                    _jewelMoveInfo.setNextPosition(null);
                }
                

                if (_jewelMoveInfo.NextPosition == null)
                {
                    JewelGameObjectMgr.instance.pushBackJewel(_jewelMoveInfo);
                    _m_dStateDate.JewelMoveInfoList.Remove(_jewelMoveInfo);
                }

                // The step is counted after any removal, so the track list is already updated when
                // the finished flag rises.
                if (_m_sStep != null)
                {
                    _m_sStep.addDoneStepCount();
                }
            };
        }

        private void _checkDoneBracelet()
        {
            // A jewel is spawned only when the making info has jewel ids and the track is empty or
            // holds jewels only at slot 1.
            var itervewInfo = ModelUtil.intimacyComponent.makingBraceletInfo;
            if (itervewInfo == null || itervewInfo.JewelIdList == null || itervewInfo.JewelIdList.Count == 0)
            {
                return;
            }

            if (_m_dStateDate.JewelMoveInfoList.FindIndex(_info => _info.CurPosition != null && _info.CurPosition.index != 1) != -1)
            {
                return;
            }
            
            // The last listed jewel id is used with unique id -1 and a start angle of 90; it
            // starts at slot 1 and targets transform 1.
            _m_dStateDate.JewelMoveInfoList.Add(JewelGameObjectMgr.instance.createJewel(itervewInfo.JewelIdList[itervewInfo.JewelIdList.Count - 1],
                -1, new JewelPosition(1, _m_dStateDate.PosList[1]),
                _m_dStateDate.TransformDict[1], 90));
        }
    }
}

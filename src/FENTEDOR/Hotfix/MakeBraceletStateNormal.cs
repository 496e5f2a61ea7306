/*
 * Idle state of the bracelet-making state machine. On entry it pauses every DOTween tween. For the
 * first jewel found at slot index 2, it starts an endless rotation of that jewel's image, asks the
 * intimacy component to start making, and stamps the start time into the shared state data. Check
 * always returns NORMAL, so this state never leaves by itself.
 */
using DG.Tweening;
using RedBlueGames.LiteFSM.Hotfix;
using UnityEngine;

namespace FENTEDOR.Hotfix
{
    public class MakeBraceletStateNormal : IState
    {
        private MakeBraceletStateData _m_dStateDate;

        public MakeBraceletStateNormal(MakeBraceletStateData _mData)
        {
            _m_dStateDate = _mData;
        }

        public int ID
        {
            get
            {
                return (int) t_FSMState.NORMAL;
            }
        }

        public void Enter(params object[] param)
        {
            DOTween.PauseAll();

            if (_m_dStateDate == null || _m_dStateDate.JewelMoveInfoList == null)
            {
                return;
            }

            for (int a = 0; a < _m_dStateDate.JewelMoveInfoList.Count; ++a)
            {
                // Only the first jewel at slot 2 is handled, and the making request is sent only
                // when such a jewel exists.
                if (_m_dStateDate.JewelMoveInfoList[a].CurPosition != null && _m_dStateDate.JewelMoveInfoList[a].CurPosition.index == 2)
                {
                    _dealRotate(_m_dStateDate.JewelMoveInfoList[a]);
                    
                    ModelUtil.intimacyComponent.reqStartMakeBracelet();
                    _m_dStateDate.StartRotateTimeMs = TimeUtil.getTimeStampMill();
                    return;
                }
            }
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

            return (int) t_FSMState.NORMAL;
        }

        private void _dealRotate(JewelMoveInfo _jewelMoveInfo)
        {
            if (_jewelMoveInfo == null || _jewelMoveInfo.JewelGameObject == null || _jewelMoveInfo.JewelGameObject.transform == null || _m_dStateDate == null)
            {
                return;
            }
            
            Transform jewelTransform = _jewelMoveInfo.JewelGameObject.transform.Find("image_jewel");
            
            // The rotation period comes from the table entry keyed by jewel count plus one, in
            // milliseconds; for example, a circle_time of 2000 gives one full turn every 2
            // seconds.
            var timeRef = HotfixRefdataCoreMgr.instance.jewelCircleTimeCore.getRef(_m_dStateDate.JewelCount + 1);
            if (timeRef == null)
            {
                return;
            }
            
            // IsPositive turns the image by -360 degrees on z each loop, otherwise by +360;
            // LocalAxisAdd with infinite loops and linear easing keeps it spinning at a steady
            // rate.
            var rota = _m_dStateDate.IsPositive ? -1 : 1;

            if (jewelTransform != null)
            {
                jewelTransform.DOLocalRotate(new Vector3(0, 0, rota * 360), timeRef.circle_time / 1000.0f, RotateMode.LocalAxisAdd)
                    .SetLoops(-1)
                    .SetEase(Ease.Linear);
            }
        }
    }
}

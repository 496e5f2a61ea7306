/*
 * End state of the bracelet-making state machine. Entering it pauses all tweens, hands every jewel
 * still on the board back to JewelGameObjectMgr, and queues a finish popup whose text depends on
 * how many jewels were placed. The finish popup receives _showResult as its callback. That
 * callback queues the score-grade reward popup and, through it, an optional title-unlock popup.
 * Only when this chain ends does _m_bIsClose become true, and Check then moves to NONE. Exit
 * resets the shared round counters so the next round starts from zero.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using RedBlueGames.LiteFSM.Hotfix;
using WCGCommon;
using ALPackage;

namespace FENTEDOR.Hotfix
{
    /// <summary>
    /// 制作手链状态：制作结束
    /// </summary>
    public class MakeBraceletStateEnd : IState
    {
        #region 字段

        /// <summary>
        /// 制作手链状态数据
        /// </summary>
        private MakeBraceletStateData _m_dStateDate;

        /// <summary>
        /// 是否关闭界面
        /// </summary>
        private bool _m_bIsClose;

        #endregion

        #region 属性

        public int ID
        {
            get
            {
                return EMakeBraceletState.END;
            }
        }

        #endregion

        #region 构造

        public MakeBraceletStateEnd(MakeBraceletStateData _mData)
        {
            _m_dStateDate = _mData;
        }

        #endregion

        #region override方法

        public void Enter(params object[] param)
        {
            DG.Tweening.DOTween.PauseAll();

            // Reset on every entry so the close flag from an earlier round cannot end this one at
            // once.
            _m_bIsClose = false;
            if (_m_dStateDate == null)
            {
                return;
            }
            //删除表面珠宝
            if (_m_dStateDate != null && _m_dStateDate.JewelMoveInfoList != null && _m_dStateDate.JewelMoveInfoList.Count > 0)
            {
                // Iterates backwards because entries are removed inside the loop; each jewel is
                // handed back to the manager before its entry is dropped.
                for (int i = _m_dStateDate.JewelMoveInfoList.Count - 1; i >= 0; i--)
                {
                    JewelGameObjectMgr.instance.pushBackJewel(_m_dStateDate.JewelMoveInfoList[i]);
                    _m_dStateDate.JewelMoveInfoList.Remove(_m_dStateDate.JewelMoveInfoList[i]);
                }
            }
            _showOver();
        }

        public void Exit()
        {
            if (_m_dStateDate != null)
            {
                // Only the round counters are cleared; TransformDict and PosList are kept for the
                // next round.
                _m_dStateDate.IsFinish = false;
                _m_dStateDate.JewelCount = 0;
                _m_dStateDate.Score = 0;
                _m_dStateDate.ExtraScore = 0;
                _m_dStateDate.GradeId = 0;
                _m_dStateDate.StartRotateTimeMs = 0;
            }
        }

        public void Update(float deltaTime)
        {
        }

        public int Check(float deltaTime, out object[] param)
        {
            param = null;
            if (_m_bIsClose)
            {
                // NONE is returned only after the popup chain has set _m_bIsClose; until then the
                // machine stays in END.
                return EMakeBraceletState.NONE;
            }
            return EMakeBraceletState.END;
        }

        #endregion

        /// <summary>
        /// 显示制作结束提示
        /// </summary>
        private void _showOver()
        {
            if (_m_dStateDate == null)
            {
                return;
            }
            Action rewardAction = _showResult;
            string desc = null;
            // Fewer than 15 jewels gives the finish text, and 15 or more gives the perfect text:
            // 14 shows finish, 15 shows perfect.
            if (_m_dStateDate.JewelCount < 15)
            {
                desc = WCGSingleton<TextTranslate>.instance.getLanguage("#1_intimacy_activity_make_bracelet_finish");
            }
            else
            {
                desc = WCGSingleton<TextTranslate>.instance.getLanguage("#1_intimacy_activity_make_bracelet_perfect");
            }
            List<object> paramList = new List<object>();
            paramList.Add(desc);
            paramList.Add(rewardAction);
            //打开界面
            NPGUIQueueMgr.instance.AddNode(new NPGGUICustomWndQueueNode("gui/act/intimacy.unity3d", "win_intimacy_game_bracelet_over", EALUIWndLayer.EPOPUP, paramList));
        }

        /// <summary>
        /// 显示制作结果
        /// </summary>
        private void _showResult()
        {
            // With an unknown grade no further popup opens and the game closes directly.
            JewelScoreGradeRefObj gradeRef = HotfixRefdataCoreMgr.instance.jewelScoreGradeCore.getRef(_m_dStateDate.GradeId);
            if (gradeRef == null)
            {
                _m_bIsClose = true;
                return;
            }
            // showTitle is handed to the reward popup as its last entry. It opens the unlock popup
            // with this grade's title only when the component's last grade has a non-empty title;
            // otherwise it sets the close flag at once.
            Action showTitle = () => {
                if (ModelUtil.intimacyComponent.lastGradeRef != null && !string.IsNullOrEmpty(ModelUtil.intimacyComponent.lastGradeRef.title))
                {
                    //恭喜解锁
                    Action callback = () => {
                        // Runs when the unlock popup invokes its callback, which lets Check leave
                        // END.
                        _m_bIsClose = true;
                    };
                    List<object> param = new List<object>();
                    param.Add(gradeRef.title);
                    param.Add(callback);
                    NPGUIQueueMgr.instance.AddNode(new NPGGUICustomWndQueueNode("gui/act/intimacy.unity3d", "win_congratulations_unlock", EALUIWndLayer.EPOPUP, param));
                }
                else
                {
                    _m_bIsClose = true;
                }
            };
            ConsortRefObj consortRef = null;
            if (HotfixAccountSettingMgr.instance.hotfixAccountSetting != null)
            {
                consortRef = GRefdataCoreMgr.instance.consortRefCore.getRef(HotfixAccountSettingMgr.instance.hotfixAccountSetting.intimacyActivitySelectConsortId, true);
            }
            string availableDesc = consortRef == null ? "" : WCGSingleton<TextTranslate>.instance.getLanguage("#1_intimacy_activity_get_necklace_remind", consortRef.transName);
            // The extra-score text is filled with this round's jewel count and extra score.
            string extraDesc = WCGSingleton<TextTranslate>.instance.getLanguage("#1_intimacy_activity_extra_score_grade", _m_dStateDate.JewelCount, _m_dStateDate.ExtraScore);
            List<object> paramList = new List<object>();
            // Entry order for the reward popup: bracelet icon, score, extra-score text, grade,
            // reminder text, showTitle callback.
            paramList.Add(NPGCommon.getItemTexIcon(gradeRef.bracelet));
            paramList.Add(_m_dStateDate.Score);
            paramList.Add(extraDesc);
            paramList.Add(gradeRef.grade);
            paramList.Add(availableDesc);
            paramList.Add(showTitle);
            NPGUIQueueMgr.instance.AddNode(new NPGGUICustomWndQueueNode("gui/act/intimacy.unity3d", "win_intimacy_reward_score_grade", EALUIWndLayer.EPOPUP, paramList));
        }
    }
}

using ALPackage;
using UnityEngine;

namespace FENTEDOR.Hotfix;

public partial class GUIWndArcheryGame
{
    /// <summary>
    /// Draws the reward-stage entry. Inside a reward stage the reward-stage nodes show and the
    /// normal-stage nodes and the entry hide; in a normal stage it is the other way round. The
    /// entry is lit (its text in its own colour, its animation at the end) while a reward stage
    /// waits or is being played, and greyed (animation at the start) otherwise.
    /// </summary>
    private void _showRewardStage()
    {
        if (base.wnd == null)
        {
            return;
        }
        bool isInRewardStage = ModelUtil.archeryComponent.isEnterRewardStage();
        bool hasRewardStage = ModelUtil.archeryComponent.rewardStageIdList.Count > 0 || ModelUtil.archeryComponent.playingRewardStageInstanceId > 0;
        ALUGUICommon.setGameObjEnable(normalStageShow, !isInRewardStage);
        ALUGUICommon.setGameObjEnable(rewardStageShow, isInRewardStage);
        ALUGUICommon.setGameObjEnable(goRewardStage, !isInRewardStage);
        Color grayColor = new Color(0.5f, 0.5f, 0.5f, 1f);
        if (rwardstageBtnContent != null)
        {
            rwardstageBtnContent.color = hasRewardStage ? _m_origColor : grayColor;
        }
        if (rewardStageGrayCtrl != null)
        {
            rewardStageGrayCtrl.color = hasRewardStage ? Color.white : grayColor;
        }
        if (rewardstagegrayctrl != null)
        {
            foreach (var image in rewardstagegrayctrl)
            {
                if (image != null)
                {
                    image.color = hasRewardStage ? Color.white : grayColor;
                }
            }
        }
        if (hasRewardStage)
        {
            _setRewardStageBtnAnimEnd();
        }
        else
        {
            _setRewardStageBtnAnimBegin();
        }
    }
}

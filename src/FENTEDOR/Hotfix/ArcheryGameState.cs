/*
 * Plain int constants, rather than an enum, name the archery minigame's states; values run 0 to 8,
 * and SkillArrowFly takes 8 even though it follows SkillTakeAim, which is 3.
 */
using UnityEngine;

namespace FENTEDOR.Hotfix
{
    public class ArcheryGameState
    {
        public const int None = 0;      // 未初始化
        public const int Init = 1;      // 初始化中
        public const int Ready = 2;     // 准备(等待操作)
        public const int SkillTakeAim = 3;      // 技能瞄准
        public const int TakeAim = 4;   // 瞄准(射门中)    
        public const int ArrowFly = 5;  // 箭矢飞行
        public const int ArrowHit = 6;  // 射门结束
        public const int Quit = 7;      // 退出玩法
        public const int SkillArrowFly = 8;     // 技能箭矢飞行
    }
}

/*
 * Nests the archery skill enum in a static class, so code names it
 * ArcheryCommon.E_ArcherySkillLogicType.
 */
namespace FENTEDOR.Hotfix
{
    public static class ArcheryCommon
    {
        /// <summary>
        /// 技能逻辑类型, 值为技能id
        /// </summary>
        public enum E_ArcherySkillLogicType
        {
            UNFALLING_SHOOTING = 1,
            FORZEN_ALL = 2,
        }
    }
}

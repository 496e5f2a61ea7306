/*
 * Holds the sound ids that hotfix code plays, as enum members with explicit numbers.
 */
namespace FENTEDOR.Hotfix
{
    public static class HotfixCommonMsgUtil
    {
        /// <summary>
        /// 热更中播放的音效id
        /// </summary>
        public enum CommonAudioId
        {
            Activity_Archery_Forzen = 6110,
        }
    }
}

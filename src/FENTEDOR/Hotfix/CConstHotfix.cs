/*
 * Gives the crystal puzzle component short event names; each is a const alias of a HotfixMsgType
 * value, so its number is copied into callers when they compile.
 */
namespace FENTEDOR.Hotfix
{
    /// <summary>
    /// Crystal puzzle event ids sent by ActivityPuzzleCrystalComponent; the numbers are the crystal
    /// block of HotfixMsgType (puzzle id + 11000).
    /// </summary>
    public static class CConstHotfix
    {
        /// <summary>
        /// Several aliases don't share their target's wording (SELECT_BUFF is ON_BUFF_CHOOSE,
        /// INIT_DONE is ON_ACTIVITY_INIT, GAIN_BOX_TIMER is FREE_TIME_DONE), so searching for only
        /// one of the names misses senders or listeners.
        /// </summary>
        public const int MSG_PUZZLE_ROLL_ONE = HotfixMsgType.CRYSTAL_PUZZLE_RET_ROLL_ONE; // 15001
        public const int MSG_PUZZLE_ROLL_TEN = HotfixMsgType.CRYSTAL_PUZZLE_RET_ROLL_TEN; // 15002
        public const int MSG_PUZZLE_ON_REVEAL_CUBE = HotfixMsgType.CRYSTAL_PUZZLE_ON_CUBE_CHG; // 15004
        public const int MSG_PUZZLE_ON_GAIN_BUFF = HotfixMsgType.CRYSTAL_PUZZLE_ON_BUFF_CHG; // 15005
        public const int MSG_PUZZLE_ON_TREASURE_BOX_GAIN = HotfixMsgType.CRYSTAL_PUZZLE_ON_BOX_CHG; // 15006
        public const int MSG_PUZZLE_ON_LINE_BOX_UPDATE = HotfixMsgType.CRYSTAL_PUZZLE_ON_LINE_CHG; // 15007
        public const int MSG_PUZZLE_ON_MAP_RESET = HotfixMsgType.CRYSTAL_PUZZLE_ON_MAP_REST; // 15008
        public const int MSG_PUZZLE_FREE_DICE_CHG = HotfixMsgType.CRYSTAL_PUZZLE_ON_FREE_CHG; // 15009
        public const int MSG_PUZZLE_SELECT_BUFF = HotfixMsgType.CRYSTAL_PUZZLE_ON_BUFF_CHOOSE; // 15013
        public const int MSG_PUZZLE_SEND_FRIEND_HELP = HotfixMsgType.CRYSTAL_PUZZLE_RET_BOX_HELP_SUC; // 15016
        public const int MSG_PUZZLE_GAIN_BOX_TIMER = HotfixMsgType.CRYSTAL_PUZZLE_FREE_TIME_DONE; // 15018
        public const int MSG_PUZZLE_ON_MAP_CLEAN = HotfixMsgType.CRYSTAL_PUZZLE_ON_MAP_CLEAN_CHG; // 15020
        public const int MSG_PUZZLE_RET_TAKE_MAP_CLEAN_REWARD = HotfixMsgType.CRYSTAL_PUZZLE_RET_MAP_CLEAN_REWARD; // 15021
        /// <summary>
        /// The trailing numbers run from 15001 to 15023 with gaps, and only these ids get a short
        /// name here.
        /// </summary>
        public const int MSG_PUZZLE_INIT_DONE = HotfixMsgType.CRYSTAL_PUZZLE_ON_ACTIVITY_INIT; // 15023
    }
}

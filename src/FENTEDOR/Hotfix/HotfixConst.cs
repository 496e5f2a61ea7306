/*
 * Holds compile-time constants shared by the hotfix code: a server version number, physics layers
 * and masks for the archery game, skill, audio and effect ids, red-tip ids grouped by activity,
 * activity ids, GameObject names and item ids. Because they are const, each value is copied into
 * every assembly that uses it at compile time, so a changed value only takes effect there after
 * that assembly is rebuilt. The masks follow from the layers: 16777216 is 1 << 24, the ground
 * layer, and 50331648 is (1 << 24) | (1 << 25), the ground and unit layers.
 */
namespace FENTEDOR.Hotfix;

public static class HotfixConst
{
    //新的服务器版本号 适配新的功能
    public const int NEW_SERVER_VERSION_0_9_40_200 = 94200;

    /// <summary>
    ///射箭地面的层级 
    /// </summary>
    public const int Layer_Archery_Ground = 24;

    /// <summary>
    ///射箭单位的层级 
    /// </summary>
    public const int Layer_Archery_Unit = 25;

    /// <summary>
    ///箭层级 
    /// </summary>
    public const int Layer_Archery_Arrow = 26;

    /// <summary>
    /// 瞄准摄像机，检测射线用遮罩：地形id  
    /// </summary>
    public const int Mask_archery_take_aim_raycast_ground = 16777216;

    /// <summary>
    /// 射中箭检测遮罩：场景物体层过滤 
    /// </summary>
    public const int Mask_archery_arrow_mask_scene = 50331648;

    //技能id 不失准射击 ,动态信息栏恒定显示（0技能剩余次数的时候显示灰色 ）
    public const long ARCHERY_SKILL_UNFAILING_SHOOT_ID = 1L;

    //技能id 冰冻   会把动态信息栏置灰（技能时间持续中不消耗动态栏恒定的坑位）
    public const long ARCHERY_SKILL_FREEZE_ID = 2L;

    //射箭的音效id
    public const long ARCHERY_AUDIO_ID_ARROW_FIRE = 6100L;

    //箭矢命中目标的音效id
    public const long ARCHERY_AUDIO_ID_ARROW_HIT = 6101L;

    //冰冻技能触发的音效id
    public const long ARCHERY_AUDIO_ID_SKILL_FROZEN = 6110L;

    //箭矢射击地面击中的特效 12800
    public const long ARCHERY_SFX_ARROW_HIT = 12800L;

    //箭矢命中房间物体的特效 12801
    public const long ARCHERY_SFX_STORE_ROOM = 12801L;

    //冰冻技能触发的特效
    public const long ARCHERY_SFX_SKILL_FROZEN = 12810L;

    /// <summary>
    /// 奖励阶段，倒计时状态值 
    /// </summary>
    public const byte ARCHERY_REWARD_STAGE_COUNTDOWN = 50;

    //射箭玩法
    public const long RED_TIP_ARCHERY_ENTRANCE = 27000L; //玩法入口
    /// <summary>
    /// The archery red-tip ids are consecutive, from 27000 for the entrance through 27005 for the
    /// rank entry.
    /// </summary>
    public const long RED_TIP_ARCHERY_GAME = 27001L; // 进入了游戏时候的层级
    public const long RED_TIP_ARCHERY_GAME_NORMAL_ARROW_FULL = 27002L; //进入游戏之后，点击普通箭头按钮，生效普通箭头满箭
    public const long RED_TIP_ARCHERY_GAME_HAS_REWARD_STAGE = 27003L; //进入游戏之后，点击领奖阶段按钮，生效普通箭矢的红点
    public const long RED_TIP_ARCHERY_TEAM = 27004L; //层级红点，调兵遣将的红点入口
    public const long RED_TIP_ARCHERY_RANK = 27005L; //层级红点，排行榜的红点入口

    /// <summary>
    /// Intimacy ids come from two ranges, 100xx/102xx and 220xx, so the ids of one feature are not
    /// contiguous.
    /// </summary>
    public const long RED_TIP_INTIMACY_ENTRANCE = 10053L; //亲密度入口
    public const long RED_TIP_INTIMACY_ACHIEVEMENT = 10054L; //亲密度成就级红点
    public const long RED_TIP_INTIMACY_BRACELET_BUTTON = 22000L; //亲密度手链按钮红点
    public const long RED_TIP_INTIMACY_NECKLACE_BUTTON = 22001L; //亲密度项链按钮红点
    public const long RED_TIP_INTIMACY_GOTOMAKE_BUTTON = 10206L; //亲密度去制作按钮红点
    /// <summary>
    /// This is a separate id from 10206, although its note reads the same; both are go-to-make
    /// button red tips.
    /// </summary>
    public const long RED_TIP_INTIMACY_GOTOMAKE_BUTTON_2 = 10208L; //亲密度去制作按钮红点
    public const long RED_TIP_INTIMACY_SCORE_STORE = 22035L; //积分商店红点

    public const long RED_TIP_TAME_HORSE_ACHIEVEMENT = 10060L; //驯服小马成就级红点

    /// <summary>
    /// Mountain ids span 10125–10127, 22010–22015 and 22032, and the entrance id 10059 sits apart
    /// from all of them.
    /// </summary>
    public const long RED_TIP_MOUNTAIN_ENTRANCE = 10059L; //登山入口
    public const long RED_TIP_MOUNTAIN_ACHIEVEMENT = 10127L; //登山项链成就级红点
    public const long RED_TIP_MOUNTAIN_RANK_REWARD = 10126L; //登山 排行榜可领取奖励后，成就级红点
    public const long RED_TIP_MOUNTAIN_BOX = 10125L; //登山项链入口红点
    public const long RED_TIP_MOUNTAIN_TIME_LIMIT_USE = 22010L; //登山 里程任务进行中可使用
    public const long RED_TIP_MOUNTAIN_DOING = 22013L; //登山 有里程任务进行中
    public const long RED_TIP_MOUNTAIN_GAIN_ITEM = 22014L; //可以获得里程碑物品
    public const long RED_TIP_MOUNTAIN_HAS_TOTEM = 22032L; //登山 信仰图腾
    public const long RED_TIP_MOUNTAIN_HAS_NIMAGAN = 22011L; //登山 游戏里锁定的尼玛干
    public const long RED_TIP_MOUNTAIN_SHOP_NEW_LOCK = 22015L; //商店新解锁的引导

    /// <summary>
    /// Ramadan ids are contiguous, from 10136 for the entrance through 10143 for the shop button.
    /// </summary>
    public const long RED_TIP_RAMADAN = 10136L; //斋月入口
    public const long RED_TIP_RAMADAN_FOOD = 10137L; //斋月食材层级
    public const long RED_TIP_RAMADAN_TASK = 10138L; //斋月任务层级
    public const long RED_TIP_RAMADAN_ONLINE = 10139L; //斋月在线奖励层级
    public const long RED_TIP_RAMADAN_FRUIT = 10140L; //斋月种荔枝层级
    public const long RED_TIP_RAMADAN_FRUIT_POWER = 10141L; //斋月荔枝型按钮
    public const long RED_TIP_RAMADAN_FRUIT_PLAT = 10142L; //荔枝平台积分按钮
    public const long RED_TIP_RAMADAN_FRUIT_SHOP = 10143L; //荔枝商店按钮

    public const long RED_TIP_FRUIT_NO_KEEPSAKE = 10185L; //自动挂机显示没有纪念品的时候
    public const long RED_TIP_FRUIT_HAS_KEEPSAKE_LOCK = 10186L; //游戏里有锁定纪念品的时候下单紧急处理

    /// <summary>
    /// The puzzle main id 24000 shares the 24xxx range with the crystal puzzle ids, while the other
    /// puzzle ids lie in 10167–10173 and at 10209.
    /// </summary>
    public const long RED_TIP_PUZZLE_MAIN = 24000L; //最主要的主图层级
    public const long RED_TIP_PUZZLE_HELP = 10167L; //主图帮手红点
    public const long RED_TIP_PUZZLE_PAGE = 10168L; // 主图打开小图界面
    public const long RED_TIP_PUZZLE_ACHIEVEMENT = 10169L; // 主图成就级
    public const long RED_TIP_PUZZLE_FREE = 10170L; // 主图免费礼包
    public const long RED_TIP_PUZZLE_VIP_EXP = 10171L; // 主图vip加速礼包
    public const long RED_TIP_PUZZLE_LINE_REWARD = 10172L; // 主图连线礼包
    public const long RED_TIP_PUZZLE_BOX = 10173L; // 主图未领取奖励的房间
    public const long RED_TIP_PUZZLE_FREE_RECEIVE = 10209L; //免费领取层级
    public const long RED_TIP_PUZZLE_MAP_DONE_REWARD = 24008L; //地图完成礼包层级

    //红点逻辑！！！配置出入口时间区间。
    public const long RED_TIP_CRYSTAL_PUZZLE_PAGE = 24001L; // 主图打开小图界面
    public const long RED_TIP_CRYSTAL_PUZZLE_ACHIEVEMENT = 24002L; // 主图成就级
    public const long RED_TIP_CRYSTAL_PUZZLE_FREE = 24003L; // 主图免费礼包
    public const long RED_TIP_CRYSTAL_PUZZLE_LINE_REWARD = 24005L; // 主图连线礼包
    public const long RED_TIP_CRYSTAL_PUZZLE_BOX = 24006L; // 主图未领取奖励的房间
    public const long RED_TIP_CRYSTAL_PUZZLE_FREE_RECEIVE = 24007L; //免费领取红点层级
    /// <summary>
    /// It is declared last but numbered 24004. The crystal ids together cover 24001–24007, and
    /// 24008 is the plain puzzle map-done id.
    /// </summary>
    public const long RED_TIP_CRYSTAL_PUZZLE_MAP_DONE_REWARD = 24004L; //地图完成礼包层级

    /// <summary>
    /// 活动 id 
    /// </summary>
    public const long MOUNTAIN_ACTIVITY_ID = 1010;
    /// <summary>
    /// Activity ids are typed long but written as int literals. 1010–1040 rise in steps of ten,
    /// while puzzle and archery use 990 and 950.
    /// </summary>
    public const long INTIMACY_ACTIVITY_ID = 1020;
    public const long TAME_HORSE_ACTIVITY_ID = 1030;
    public const long PUZZLE_ACTIVITY_ID = 990; //拼图活动 
    public const long PUZZLE_ACTIVITY_CRYSTAL_ID = 1040; //地图挑战水晶活动
    public const long ARCHERY_ACTIVITY_ID = 950; //邱比特之箭
    public const long RAMADAN_ACTIVITY_ID = 1000; //斋月活动 id
    /// <summary>
    /// Food, task and fruit use the small consecutive ids 12–14, and the limit-gift ids 15 and 16
    /// below continue the sequence.
    /// </summary>
    public const long FOOD_ACTIVITY_ID = 12; //食材活动 id
    public const long TASK_ACTIVITY_ID = 13; //任务活动 id
    public const long FRUITS_ACTIVITY_ID = 14; //果树活动 id

    public const long LIMIT_GIFT_ACTIVITY_ID = 15; //限时定制礼包活动 id
    public const long LIMIT_GIFT_ONLINE_REWARD = 16; //限时定制活动，在线时长奖励礼包

    //新活动驯服小马显示入口红点
    public const long RED_TAME_HORSE_UNUSE_ITEM = 10200L; //未使用道具层级 
    /// <summary>
    /// Tame-horse red-tip ids run 10200–10204 but skip 10202.
    /// </summary>
    public const long RED_TAME_HORSE_GET_NEW_ITEM = 10201L; //获得新道具 
    public const long RED_TAME_HORSE_SHOP_ITEM_UNLOCK = 10203L; //商店道具解锁
    public const long RED_TAME_HORSE_SHOP_REFRESH = 10204L; //刷新商品

    /// <summary>
    /// 日版下挂的特效
    /// </summary>
    public const string JEWEL_CIRCLE_GO_NAME = "image_jewel";
    public const string SPECIAL_SFX_PARENT_GO_NAME = "go_special_sfx_parent";

    /// <summary>
    /// These are item ids for the food and fruit activities. 2001 lies outside the range of the
    /// ticket ids 100 and 200.
    /// </summary>
    public const long FOOD_ACTIVITY_TICKET_ID = 200L;
    public const long FRUIT_ENERGY_LAZY = 2001L;
    public const long FRUIT_MONEY_TICKET_ID = 100L;
}

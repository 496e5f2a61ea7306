/*
 * Defines integer message-type ids for hotfix features, grouped in numeric bands: intimacy at
 * 1001, mountain at 2001, horse taming at 3001, puzzle at 4001, food at 5001, tasks at 6001, fruit
 * at 7001, timed gifts at 8001, Ramadan at 9001, crystal puzzle at 15001, archery at 16001 and
 * archery teams at 1209005. The class holds only const ints and sends nothing itself. C# copies
 * const values into referencing code at compile time, so a renumbered id reaches other assemblies
 * only after they are rebuilt.
 */
using FENTEDOR;
using System;
using UnityEngine;
using DG.Tweening;
using Object = UnityEngine.Object;
using Hotfix.GS2GC;

public class HotfixMsgType{
   /// <summary>
   /// Uses -1, which lies outside every feature band, so it cannot collide with any real id.
   /// </summary>
   public const int NONE = -1;
   /// <summary>
   /// Has the same value as NONE, so any comparison against -1 matches both names; choose a value
   /// outside the bands if this event must be told apart from NONE.
   /// </summary>
   public const int MountainDataRefresh = -1;//Mountain Data Refresh
   /// <summary>
   /// Intimacy ids run from 1001 to 1013 with 1004 left unassigned; a new entry should take an
   /// unused number, because two names sharing an int cannot be distinguished.
   /// </summary>
   public const int Intimacy_Update_Make_Bracelet = 1001; 
   public const int Intimacy_Add_Bracelete = 1002; 
   public const int Intimacy_Remove_Bracelete = 1003; 
   public const int Intimacy_Add_Reward_List = 1005; 
   public const int Intimacy_Remove_Reward_List = 1006; 
   public const int Intimacy_Update_Romantic = 1007; 
   public const int Intimacy_Get_Necklace = 1008; 
   public const int Intimacy_Make_Bracelet_Result = 1009;//root打造手镯动画
   public const int Intimacy_Get_Jewel_Show_List = 1010; 
   public const int Intimacy_Make_Bracelet_Result_Manual = 1011;//点手动激活打造手镯动画
   public const int Intimacy_Give_Bracelet = 1012;//送手镯
   public const int Intimacy_Give_Necklace = 1013;//送项链
   /// <summary>
   /// Mountain ids run without gaps from 2001 to 2013, so the next free mountain id is 2014.
   /// </summary>
   public const int Mountain_Ret_Place_Pole = 2001; 
   public const int Mountain_Ret_Sacrify_Pole = 2002; 
   public const int Mountain_Pole_Section = 2003; 
   public const int Mountain_Pole_Update = 2004; 
   public const int Mountain_Faith_upd = 2005; 
   public const int Mountain_Gif_upd = 2006; 
   public const int Mountain_Ret_Sacrify_Totem = 2007; 
   public const int Mountain_Ret_Reward_Suc = 2008; 
   public const int Mountain_Ret_Round_Start = 2009; 
   public const int Mountain_Get_Totem = 2010; 
   public const int Mountain_Dispatch_Hero_update = 2011; 
   public const int Mountain_Dispatch_Hero_Ret = 2012; 
   public const int Mountain_Ret_End_Pole = 2013;
   /// <summary>
   /// Horse-taming ids run from 3001 to 3006 with no gaps.
   /// </summary>
   public const int TameHorse_On_Horse_List_Sync = 3001; 
   public const int TameHorse_On_Horse_List_Chg = 3002; 
   public const int TameHorse_On_Get_Gain_Record = 3003;
   public const int TameHorse_On_Ret_Catch_Horse_Result = 3004;
   public const int TameHorse_On_Ret_Batch_Catch_Horse_Result = 3005;
   public const int TameHorse_Record_Data_Bar_Click = 3006;
   /// <summary>
   /// Puzzle ids run from 4001 to 4023 with no gaps; the crystal puzzle band reuses the same last
   /// digits, so 4001 pairs with 15001 and 4023 with 15023.
   /// </summary>
   public const int PUZZLE_RET_ROLL_ONE = 4001;
   public const int PUZZLE_RET_ROLL_TEN = 4002;
   public const int PUZZLE_ON_VIP_SCORE_CHG = 4003;
   public const int PUZZLE_ON_CUBE_CHG = 4004;
   public const int PUZZLE_ON_BUFF_CHG = 4005;
   public const int PUZZLE_ON_BOX_CHG = 4006;
   public const int PUZZLE_ON_LINE_CHG = 4007;
   public const int PUZZLE_ON_MAP_REST = 4008;
   public const int PUZZLE_ON_FREE_CHG = 4009;
   public const int PUZZLE_ON_HELP_CHG = 4010;
   public const int PUZZLE_ON_MARQUEE = 4011;
   public const int PUZZLE_ENTER_GAME = 4012;
   public const int PUZZLE_ON_BUFF_CHOOSE = 4013;
   public const int PUZZLE_RET_VIP_EXCHANG = 4014;
   public const int PUZZLE_RET_LOG = 4015;
   public const int PUZZLE_RET_BOX_HELP_SUC = 4016;
   public const int PUZZLE_GAIN_BOX_TIP = 4017;
   public const int PUZZLE_FREE_TIME_DONE=4018;
   public const int PUZZLE_LINE_REWARD_SHOW = 4019;
   public const int PUZZLE_ON_MAP_CLEAN_CHG = 4020;
   public const int PUZZLE_RET_MAP_CLEAN_REWARD = 4021;
   public const int PUZZLE_EVENT_SFX_SHOW = 4022;
   public const int PUZZLE_ON_ACTIVITY_INIT = 4023;
   /// <summary>
   /// The 5001–5007 band mixes GENERAL_FOOD_ and GENERAL_GOOD_ prefixes, but all seven values share
   /// the 5000 range.
   /// </summary>
   public const int GENERAL_FOOD_RET_CHOOSE_FOOD = 5001;
   public const int GENERAL_FOOD_RET_ENTER_ROOM = 5002;
   public const int GENERAL_FOOD_RET_TAKE_REWARD = 5003;
   public const int GENERAL_GOOD_ON_TICKET_CHGED = 5004;
   public const int GENERAL_GOOD_ON_CHOOSE_FOOD_CHGED = 5005;
   public const int GENERAL_GOOD_ON_BLESSED_FOOD_CHGED = 5006;
   public const int GENERAL_GOOD_ON_RESET = 5007;
   /// <summary>
   /// Task ids run from 6001 to 6005.
   /// </summary>
   public const int GENERAL_TASK_RET_ONE_TASK = 6001;
   public const int GENERAL_TASK_RET_STEP_TASK = 6002;
   public const int GENERAL_TASK_ON_ACTIVITY_SCORE_CHG = 6003;
   public const int GENERAL_TASK_ON_STEP_REWARD_CHG = 6004;
   public const int GENERAL_TASK_ON_TASK_INFP_CHG = 6005;
   /// <summary>
   /// Fruit ids run from 7001 to 7014; CUT_FRUIT_CONSORT_EXCHANGE_RET at 7012 carries a different
   /// prefix but still falls inside this band.
   /// </summary>
   public const int GENERAL_FRUIT_RET_HIT = 7001;
   public const int GENERAL_FRUIT_RET_EXCHANGE_PLATE = 7002;
   public const int GENERAL_FRUIT_ON_FRUIT_INFO_CHG = 7003;
   public const int GENERAL_FRUIT_ON_FRUIT_PLATE_NEW = 7004;
   public const int GENERAL_FRUIT_ON_FRUIT_PLATE_EXCHANGE_CHG = 7005;
   public const int GENERAL_FRUIT_ON_FRUIT_PLATE_CHG = 7006;
   public const int GENERAL_FRUIT_ON_MONEY_CHG = 7007;
   public const int GENERAL_FRUIT_ON_SHOP_LIST_RET = 7008;
   public const int GENERAL_FRUIT_ON_SHOP_BUY_RET = 7009;
   public const int GENERAL_FRUIT_ON_SHOP_SELL_RET = 7010;
   public const int GENERAL_FRUIT_ON_FRIEND_SCORE_CHG = 7011;
   public const int CUT_FRUIT_CONSORT_EXCHANGE_RET = 7012;
   public const int GENERAL_FRUIT_INIT_RET = 7013;
   public const int GENERAL_FRUIT_ON_EXCHANGE_PLATE_COUNT_CHG=7014;
   /// <summary>
   /// Timed-gift ids run from 8001 to 8003.
   /// </summary>
   public const int GENERAL_ON_TIME_GIFT_REWARD_RET = 8001;
   public const int GENERAL_ON_TIME_GIFT_REWARD_RESET = 8002;
   public const int GENERAL_ON_TIME_GIFT_REWARD_UPDATE = 8003;
   public const int GENERAL_RAMADAN_REFRESH_TAB = 9001;//ramadan refresh tab buf
   /// <summary>
   /// Each crystal puzzle id equals its puzzle counterpart plus 11000, for example ROLL_ONE 4001
   /// becomes 15001. Entries with no crystal equivalent leave holes at 15003, 15010, 15011, 15014
   /// and 15015, matching puzzle 4003, 4010, 4011, 4014 and 4015. New crystal entries should keep
   /// the same offset.
   /// </summary>
   public const int CRYSTAL_PUZZLE_RET_ROLL_ONE = 15001;
   public const int CRYSTAL_PUZZLE_RET_ROLL_TEN = 15002;
   public const int CRYSTAL_PUZZLE_ON_CUBE_CHG = 15004;
   public const int CRYSTAL_PUZZLE_ON_BUFF_CHG = 15005;
   public const int CRYSTAL_PUZZLE_ON_BOX_CHG = 15006;
   public const int CRYSTAL_PUZZLE_ON_LINE_CHG = 15007;
   public const int CRYSTAL_PUZZLE_ON_MAP_REST = 15008;
   public const int CRYSTAL_PUZZLE_ON_FREE_CHG = 15009;
   public const int CRYSTAL_PUZZLE_ENTER_GAME = 15012;
   public const int CRYSTAL_PUZZLE_ON_BUFF_CHOOSE = 15013;
   public const int CRYSTAL_PUZZLE_RET_BOX_HELP_SUC = 15016;
   public const int CRYSTAL_PUZZLE_GAIN_BOX_TIP = 15017;
   public const int CRYSTAL_PUZZLE_FREE_TIME_DONE=15018;
   public const int CRYSTAL_PUZZLE_LINE_REWARD_SHOW = 15019;
   public const int CRYSTAL_PUZZLE_ON_MAP_CLEAN_CHG = 15020;
   public const int CRYSTAL_PUZZLE_RET_MAP_CLEAN_REWARD = 15021;
   public const int CRYSTAL_PUZZLE_EVENT_SFX_SHOW = 15022;
   public const int CRYSTAL_PUZZLE_ON_ACTIVITY_INIT = 15023;

	/// <summary>
	/// Archery ids are split into two groups: 16001–16006 cover shooting actions, and 16101–16119
	/// cover target, stage, skill and reward changes.
	/// </summary>
	public const int ARCHERY_SHOOTING_START = 16001;//请求攻击
	public const int ARCHERY_SHOOTING_DONE = 16002;//完成射击
	public const int ARCHERY_SIGHT_CANCEL = 16003;//取消瞄准
	public const int ARCHERY_INVALID_SHOOTING = 16004;//无效射击
	public const int ARCHERY_CONFIRM_SHOOTING = 16005;//确认使用
	public const int ARCHERY_UN_USE_SHOOTING = 16006;//放弃使用

	/// <summary>
	/// This second archery group runs from 16101 to 16119 with no gaps.
	/// </summary>
	public const int ARCHERY_TARGET_ADD =  16101;//显示目标
	public const int ARCHERY_TARGET_REMOVE = 16102;//移除目标
	public const int ARCHERY_SKILL_CHG = 16103;//技能变更
	public const int ARCHERY_STEP_CHG = 16104;//阶段变更
	public const int ARCHERY_ADD_REWARD_STAGE = 16105;//增加buf阶段
	public const int ARCHERY_REWARD_STAGE_ARROW_CHG = 16106;//箭矢变更
	public const int ARCHERY_TARGET_CHG = 16107;//变更显示靶子
	public const int ARCHERY_TARGET_RET = 16108;//靶子应返回
	public const int ARCHERY_SPOILS_CHG = 16109;//战利品变化
	public const int ARCHERY_START_STAGE = 16110;//请求开始阶段
	public const int ARCHERY_DRAW_SPOILS_REWARD = 16111;//领取战利品
	public const int ARCHERY_RET_RANK_SCORE = 16112;//返回航海积分
	public const int ARCHERY_TARGET_FIRE_FLY_TIPS = 16113;//射击目标(火漆)飞行提示框
	public const int ARCHERY_ACTIVATE_SKILL = 16114;//激活技能事件
	public const int ARCHERY_END_ACTIVATE_SKILL = 16115;//终止激活技能
	public const int ARCHERY_TARGET_HIT_POS_TIP = 16116;//命中位置提示
	public const int ARCHERY_TARGET_HIT_PERFECT_TIP = 16117;//完美命中提示
	public const int ARCHERY_GAIN_REWARD_ITEM = 16118;//获得奖励道具
	public const int ARCHERY_SKILL_SELECT_ENEMY_CHG = 16119;//技能改变选定目标

	/// <summary>
	/// Archery team ids use seven digits starting 1209. Numbers below 1209050 cover responses
	/// (1209005–1209018, not contiguous), and numbers from 1209050 up cover pushed changes; 1209060
	/// is skipped.
	/// </summary>
	public const int ARCHERY_RET_PASS_APPLY             =1209005;//通过申请
	public const int ARCHERY_RET_REFUSE_APPLY           =1209006;//拒绝申请
	public const int ARCHERY_RET_DISSOVE_TEAM           =1209008;//解散队伍
	public const int ARCHERY_RET_TEAM_BASE_LIST         =1209014;//返回 队伍基础信息 列表
	public const int ARCHERY_RET_TEAM_INFO_LIST         =1209015;//返回 队伍信息 列表
	public const int ARCHERY_RET_PLAYER_JOIN_LIST       =1209017;//返回 玩家已加入队伍列表
	public const int ARCHERY_RET_TEAM_MEMBER_LIST       =1209018;//返回 队伍成员列表

	/// <summary>
	/// The pushed-change group runs from 1209050 to 1209064 and has no entry at 1209060.
	/// </summary>
	public const int ARCHERY_ON_JOIN_TEAM               =1209050;//加入队伍
	public const int ARCHERY_ON_ADD_APPLY_TEAMID        =1209051;//新增玩家申请记录
	public const int ARCHERY_ON_REMOVE_APPLY_TEAMID     =1209052;//删除玩家申请记录
	public const int ARCHERY_ON_ADD_MEMBER              =1209053;//增加队伍成员
	public const int ARCHERY_ON_REMOVE_MEMBER           =1209054;//退出队伍
	public const int ARCHERY_ON_ADD_TEAM_APPLY          =1209055;//新增申请
	public const int ARCHERY_ON_REMOVE_TEAM_APPLY       =1209056;//去除申请
	public const int ARCHERY_ON_REMOVE_TEAM             =1209057;//删除队伍
	public const int ARCHERY_ON_REMIND_DISSOLVED_MSG    =1209058;//提示解散队伍
	public const int ARCHERY_ON_REMIND_BY_KICKED_MSG    =1209059;//提示被踢出队伍
	public const int ARCHERY_ON_ADD_TARGET				=1209061;//添加目标
	public const int ARCHERY_ON_REMOVE_TARGET			=1209062;//删除目标
	public const int ARCHERY_ON_SKILL_CHG               =1209063;//技能变更成功
	public const int ARCHERY_ON_TEAM_INFO_CHG           =1209064;//队伍信息变更
}

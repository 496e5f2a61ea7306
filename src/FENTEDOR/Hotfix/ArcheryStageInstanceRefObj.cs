/*
 * Holds one row of the archery_stage_instance table: _parseFromString copies each named column
 * into a public field through the base class's typed getters, which give 0 or false when a column
 * is missing or its cell is empty. The row's id is its _refId, the value that list lookups by id
 * compare against.
 */
namespace FENTEDOR.Hotfix
{
	/// <summary>
	/// 关卡实例
	/// </summary>
	public class ArcheryStageInstanceRefObj : BasicCSVRefdata
	{
		public long id;           //关卡实例id
		public bool is_reward_stage;//是否为酬劳关卡
		public long scene_id;     //场景
        public int khan_speed;    //配速
		public int refresh_enemy_time;//怪物刷新时间
		public int enemy_num_max;			//怪物上限数量
		public int enemy_num_min;			//怪物下限数量	
		public int not_hit_base_score;     //不中基本分数
		public string reward_level_refresh_law;     //关卡出现酬劳关卡的定律
        public int special_arrow_num;//关卡还有多少个特殊箭
		public int stage_add_damage; //关卡伤害加成
		public long enemy_score;       //怪物分数
		public override long _refId { get { return id; } }

		protected override void _parseFromString( string _line )
		{
			id = getLong( "id" );
			is_reward_stage = getBool( "is_reward_stage" );
			scene_id = getLong( "scene_id" );
            khan_speed = getInt("khan_speed");
			refresh_enemy_time = getInt("refresh_enemy_time");
			enemy_num_max = getInt("enemy_num_max");
			enemy_num_min = getInt("enemy_num_min");
			not_hit_base_score = getInt("not_hit_base_score");
			reward_level_refresh_law = getString("reward_level_refresh_law");
            special_arrow_num = getInt("special_arrow_num");
			stage_add_damage = getInt("stage_add_damage");
			enemy_score = getLong("enemy_score");
		}

		/// <summary>
		/// These are static, so a list loader for this table has to be built with them passed in;
		/// both stage tables name the same bundle path and differ only in object name.
		/// </summary>
		public static string assetPath { get { return "refdata/game_refdata.unity3d";}}
		public static string objName{ get { return "archery_stage_instance"; } }
	}
}

/*
 * Holds one row of the archery_stage table, filled column by column through the base class's typed
 * getters.
 */
namespace FENTEDOR.Hotfix
{
	/// <summary>
	/// 关卡
	/// </summary>
	public class ArcheryStageRefObj : BasicCSVRefdata
	{
		public long level;           //关卡
		public int level_up_score; //达到该关卡分数
		public long spoils;   //通关战利品
		public long normal_stage_ins_id;//关卡实例
		public long reward_stage_ins_id;//酬劳关卡实例
		public long box;//宝箱
		public string name;//关卡名称
		/// <summary>
		/// The level column doubles as the lookup key, so getRef(3) on a list of these returns the
		/// first row whose level cell is 3.
		/// </summary>
		public override long _refId { get { return level; } }

		protected override void _parseFromString( string _line )
		{
			level = getLong( "level" );
			level_up_score = getInt( "level_up_score" );
			spoils = getLong( "spoils" );
			normal_stage_ins_id = getLong( "normal_stage_ins_id" );
			reward_stage_ins_id = getLong( "reward_stage_ins_id" );
			box = getLong("box");
			name = getString("name");

		}

		public static string assetPath { get { return "refdata/game_refdata.unity3d";}}
		public static string objName{ get { return "archery_stage"; } }
	}
}

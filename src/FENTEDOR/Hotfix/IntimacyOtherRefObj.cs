/*
 * Holds the intimacy_other settings as fields on one object. Its parse takes no line argument and
 * sets values on this instance directly; HotfixRefdataCoreMgr keeps that instance as
 * intimacyGeneralCore.
 */
using ALPackage;
using UnityEngine;

namespace FENTEDOR.Hotfix {
	public class IntimacyOtherRefObj : CSVRefGeneralCore {
		public long bracelet_jewel_count; // 0
		public string romantic_standard_add_item_type = "CHARM"; // 加亲密度的相关标准道具的类别 0
		public string romantic_standard_add_intimacy = "1:5;2:10"; // 标准道具加亲密度的数量(key:阶段，value：每个标准道具加亲密度的值) 0
		public int romantic_standard_add_intimacy_per = 1000; // 标准道具换算成亲密度的倍率 0
		public long give_gift_need_romantic;
		public long romantic_reward_id;
		public long bracelet_gift_like_very_score;
		public long necklace_gift_like_very_score;
		public IntimacyOtherRefObj(RefdataResCore _resCore, string _assetPath, string _objName) 	: base(_resCore, _assetPath, _objName){}

		/// <summary>
		/// Six fields come from the table. romantic_standard_add_intimacy and
		/// romantic_standard_add_intimacy_per are not read here, so they keep their initializer
		/// values "1:5;2:10" and 1000.
		/// </summary>
		protected override void _parseFromString() {
			bracelet_jewel_count = getLong("bracelet_jewel_count", true);
			give_gift_need_romantic = getLong("give_gift_need_romantic",true);
			romantic_reward_id = getLong("romantic_reward_id",true);
			bracelet_gift_like_very_score = getLong("bracelet_gift_like_very_score",true);
			necklace_gift_like_very_score = getLong("necklace_gift_like_very_score",true);
			// Only this column is read without the second true argument that the other getters
			// pass.
			romantic_standard_add_item_type =  getString("romantic_standard_add_item_type");
		}
		static public string assetPath { get {		return "refdata/game_refdata.unity3d";}}
		static public string objName { get {		return "intimacy_other";}}
	}
}

/*
 * Reads a general_task_step_reward row keyed by id, with a hiding flag, an activity score and a
 * reward list. It also derives an icon from that list on request.
 */
using System.Collections.Generic;

namespace FENTEDOR.Hotfix {
	public class GeneralTaskStepRewardRefObj : BasicCSVRefdata {
		public long id;
		public bool is_hiding;
		public int activity_score;
		public List<CommonCostItem> reward_item_list;

		public override long _refId {
			get { return id; }
		}

		protected override void _parseFromString(string _line) {
			id = getLong("id", true);
			is_hiding = getBool("is_hiding", true);
			activity_score = getInt("activity_score", true);
			reward_item_list = CommonCostItem.readList(getString("reward_item_list", true));
		}

		public GSpriteIndex getIcon() {
			// A missing or empty reward list yields no icon. Otherwise only the first reward's
			// item picks it, so reordering the list changes the icon.
			if ((null == reward_item_list) || (reward_item_list.Count == 0)) { return null; }

			return NPGCommon.getItemIcon(reward_item_list[0].item);
		}

		static public string assetPath { get { 						return "refdata/game_refdata.unity3d"; } }
		static public string objName { get {						return "general_task_step_reward"; } }
	}
}

/*
 * Reads an intimacy_consort_dlg row keyed by id into a type string and a dialogue text. ToString
 * formats all three plus the key.
 */
namespace FENTEDOR.Hotfix {
	public class IntimacyConsortDlgObj : BasicCSVRefdata {
		public long id;
		public string type;
		public string dlg;

		public override long _refId {
			get { return id; }
		}

		protected override void _parseFromString(string _line) {
			id = getLong("id", true);
			type = getString("type", true);
			dlg = getString("dlg", true);
		}

		static public string assetPath { get {		return "refdata/game_refdata.unity3d";}}
		static public string objName { get {		return "intimacy_consort_dlg";}}
		/// <summary>
		/// For id 5, type "a" and dlg "hi" this yields "id: 5, type: a, dlg: hi, _refId: 5".
		/// </summary>
		public override string ToString() {
			return string.Format("{0}: {1}, {2}: {3}, {4}: {5}, {6}: {7}",
				"id", id, 
				"type", type, 
				"dlg", dlg, 
				"_refId", _refId);
		}
	}
}

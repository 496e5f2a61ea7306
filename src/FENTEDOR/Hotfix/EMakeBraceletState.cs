namespace FENTEDOR.Hotfix
{
	/// <summary>
	/// Integer constants, not an enum, naming the states of bracelet making.
	/// </summary>
	public class EMakeBraceletState
	{
		public const int NONE = 0;
		public const int NORMAL = 1;
		public const int MOVE = 2;
		public const int SWITCH = 3;
		public const int FREE = 4;
		public const int END = 5;
		// After a move round: waiting for the next tap, which is the normal state.
		public const int CLICK = NORMAL;
	}
}

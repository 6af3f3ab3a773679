/*
 * Club enums for attacker order, join policy and mission state, plus IMission, which exposes an
 * ID, a condition, a receive byte, a state and a refresh call.
 */
namespace Club
{
	public enum AttackerType
	{
		None = -1,
		First,
		Second,
		Max
	}

	public enum JoinType
	{
		Signup,
		Auto,
		Reject,
		Max,
		/// <summary>
		/// All is 100, set well apart from Signup 0 through Max 3, so it does not coincide with any
		/// policy value.
		/// </summary>
		All = 100
	}

	public enum MissionState
	{
		Reward,
		Doing,
		Complete
	}

	public interface IMission
	{
		int uID { get; set; }

		int condition { get; set; }

		byte btRecv { get; set; }

		MissionState state { get; set; }

		bool isRecv { get; }

		bool isVaild { get; }

		bool Setting();

		void RefreshState(bool isRecv);
	}
}

using System.Collections.Generic;

namespace Net
{
	/// <summary>
	/// Result of a staff upgrade: the state before, the state after, and any extra stats gained.
	/// </summary>
	public class ResultStaffUpgrade
	{
		#region var
		public StaffBase					prevBase;							// 이전 상태
		public StaffBase					currBase;							// 진화 결과물

		/// <summary>
		/// Starts as an empty list, so readers can loop over it without a null check.
		/// </summary>
		public List<PlayerAddStat>			lstAddStatType = new List<PlayerAddStat>();	// 추가 스탯

		#endregion
	}
}

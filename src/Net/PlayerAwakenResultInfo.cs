namespace Net
{
	/// <summary>
	/// Result of a player awakening, including the material card used and the points gained.
	/// </summary>
	public class PlayerAwakenResultInfo
	{
		#region var
		public PlayerBase									prevBase;				// 각성 이전 Base
		public PlayerBase									currBase;				// 각성 이후 Base
		public PlayerBase									materialBase;			// 각성 재료로 사용된 PlayerBase

		public bool											isProtect;				// 보호도구 사용 여부
		public bool											isSuccess;				// 각성 성공 여부

		public int											obtainEnchantPoint;		// 강화도구 획득 포인트
		#endregion

		#region property
		/// <summary>
		/// Valid only when all three bases are set.
		/// </summary>
		public bool											isValid					{ get { return (prevBase != null && currBase != null && materialBase != null) ? true : false; } }
		/// <summary>
		/// Returns false when there is no current base, rather than throwing.
		/// </summary>
		public bool											isPitcher				{ get { return (currBase != null) ? currBase.isPitcher : false; } }
		#endregion
	}
}

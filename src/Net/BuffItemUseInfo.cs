namespace Net
{
	/// <summary>
	/// Outcome of using a buff item, including remaining money and the state at game end.
	/// </summary>
	public class BuffItemUseInfo
	{
		#region var
		public int											nBuffItemID;			// 버프 없이 아이템 소모된 결과.

		public long											lRemainGold;			// 사용한 게임머니
		public long											lRemainCash;			// 사용한 캐쉬

		public byte											btPlayInning;			// 게임 종료 이닝
		/// <summary>
		/// 0 means normal, 1 means limit break, 2 means awakening. This is for client display.
		/// </summary>
		public byte											btPlayType;				// 게임 플레이 타입(클라표기, 0: 일반, 1: 한계 돌파, 2: 각성)
		public byte											btPlayRosterNum;		// 마지막 타석에 선 로스터의 asc번호

		#endregion
	}
}

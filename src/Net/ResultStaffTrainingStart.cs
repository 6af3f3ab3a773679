namespace Net
{
	/// <summary>
	/// Result of starting a staff training session.
	/// </summary>
	public class ResultStaffTrainingStart
	{
		#region var
		/// <summary>
		/// Indices for protected slots continue after the normal ones. For example, with 3 normal
		/// slots, 0..2 are normal and 3 onward are protected.
		/// </summary>
		public int											slotIndex;				// 해당 프로토콜에서 쓰는 슬롯번호가.. 보호슬롯.. 이 붙은 번호입니다;;
																					//				- staffSlot.small = 0..n 일반슬롯
																					//				- staffSlot.great = n..i 보호슬롯
		public StaffBase									startBase;				// 트레이닝 시작 Base
		public StaffProtectData								protectData;
		#endregion
	}
}

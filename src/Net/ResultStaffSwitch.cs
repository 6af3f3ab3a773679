/*
 * Holds a staff member's state before and after a switch; isValid is true only when both are set.
 */
namespace Net
{
	public class ResultStaffSwitch
	{
		#region var
		public StaffBase					prevBase;							// 이전 상태
		public StaffBase					currBase;							// 교체 결과

		#endregion

		#region property
		public bool isValid													{ 
			get { return (prevBase != null && currBase != null) ? true : false; } }

		#endregion
	}
}

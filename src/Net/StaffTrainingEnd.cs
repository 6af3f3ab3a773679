namespace Net
{
	/// <summary>A staff training that ended: the slot and the staff before and after.</summary>
	public class StaffTrainingEnd
	{
		public int slotIndex;
		public StaffBase prevBase;
		public StaffBase currBase;
	}
}

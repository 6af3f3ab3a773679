/// <summary>
/// Shared-instance class with only an empty constructor and no state.
/// </summary>
public class StaffSlotManager : Singleton<StaffSlotManager>
{
	public StaffSlotManager()
	{
	}
}

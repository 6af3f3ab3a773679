/// <summary>
/// First codes of AppMove.Action (see AppMove.Initialize) that event links name.
/// </summary>
public static class EventCategory
{
	public const int Staff = 200;	// TeamManage: its second codes 50..54 are the staff screens
}

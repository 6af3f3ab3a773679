/// <summary>
/// The kind of a message box, which picks its title look.
/// </summary>
public enum NotiType
{
	Notification = 0,
	Question,
	Alert,
}

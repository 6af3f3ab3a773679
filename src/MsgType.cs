/// <summary>
/// The buttons of a message box.
/// </summary>
public enum MsgType
{
	Ok = 0,
	OkCancel,
}

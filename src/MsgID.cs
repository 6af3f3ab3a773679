/// <summary>The button a message box was closed with.</summary>
public enum MsgID
{
	Ok = 0,
	Cancel = 1,
}

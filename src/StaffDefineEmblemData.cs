/// <summary>Row of the staff emblem definitions.</summary>
public class StaffDefineEmblemData
{
	public int uID;
	public string emblemIcon = string.Empty;
}

/// <summary>Row of the staff position definitions: name, icon, silhouette and colour of a position.</summary>
public class StaffDefinePositionData
{
	public int position;
	public int nameID;
	public string iconName = string.Empty;
	public string shihouetteName = string.Empty;
	public int widgetColorID;
}

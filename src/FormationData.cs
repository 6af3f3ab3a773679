/// <summary>A defense formation the user can pick: its group, map icon and name.</summary>
public class FormationData
{
	public int		group_ID;
	public string	mapIcon = "";
	public int		formNameID;
}

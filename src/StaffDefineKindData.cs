/// <summary>Row of the staff kind definitions: the kind's name and card art.</summary>
public class StaffDefineKindData
{
	public int kind;
	public int nameID;
	public string yearIcon = string.Empty;
	public string mainImg_F = string.Empty;
	public string mainImg_B = string.Empty;
	public string mainImg_S = string.Empty;
	public string coverImg_L = string.Empty;
	public string coverImg_S = string.Empty;
	public string topBarImg_L = string.Empty;
	public string topBarImg_S = string.Empty;
	public string effectPrefabBG_L = string.Empty;
	public string effectPrefabBG_S = string.Empty;
}

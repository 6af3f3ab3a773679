/// <summary>Row of PlayerDefinePartsItemTBL: one body or equipment part mesh.</summary>
public class PartsItemData
{
	public int uID;
	public PlayerEquipParts eType;
	public string szMesh = string.Empty;
}

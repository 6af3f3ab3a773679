/// <summary>Row of PlayerPartsTBL: how a player's model is dressed and which routine it plays.</summary>
public class PlayerPartsData
{
	public int uID;
	public int nBodyType;
	public int nScaleUID;
	public int[] nAtkEquip = new int[0];	// default parts of the batting model, one a slot
	public int[] nDefEquip = new int[0];	// and of the fielding model
	public int nPantsType;
	public int nCapType;
	public string szNameTexture = string.Empty;
	public bool isGladiatorHelmet;
	public int routineID;
	public bool isRoutine { get { return 0 < routineID; } }
}

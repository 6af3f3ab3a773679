/// <summary>
/// Row of ManageUniformSpecTBL: a team uniform, the home and away uniforms it dresses the team in,
/// and the buff it gives (a condition step or a stat bonus of Value).
/// </summary>
public class UniformBuffData
{
	/// <summary>The rosters that wear a uniform item, as the item's nEquipSlot bit flag (bit = roster number).</summary>
	public enum SlotType
	{
		None = 0,
		A = 1 << Roster.defRosterNo,
		B = 1 << Roster.maxRosterNo,
		All = A | B,
	}

	public int UniqueID;
	public int ItemID;
	public int NameID;
	public int HomeUniformID;
	public int AwayUniformID;
	public bool isCondition;
	public int Value;

	public string GetName() { return Manage.Utility.GetString(NameID); }
}

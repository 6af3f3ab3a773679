using System.Collections.Generic;

/// <summary>
/// What a staff skill effect does in a match: its type and value, and the team (1 both, 2 own,
/// 3 other), position and hand it applies to.
/// </summary>
public class StaffSkillEffectTBL : Singleton<StaffSkillEffectTBL>, ITable
{
	private Dictionary<int, StaffSkillEffectData> dicData = new Dictionary<int, StaffSkillEffectData>();

	public override string ToString()
	{
		return string.Format("StaffSkillEffectTBL({0})", dicData.Count);
	}

	public bool Initialize()
	{
		return LoadData("TBL", "StaffSkillEffectTBL");
	}

	public void Destroy()
	{
		dicData.Clear();
	}

	/// <summary>
	/// Columns: effect uID, effect type (StaffSkillEffectType), value, team, position, hand, buff type
	/// (StaffSkillBuffType).
	/// </summary>
	bool LoadData(string path, string file)
	{
		TableReader reader = new TableReader();
		if (!reader.Open(path, file, false))
			return false;

		string[] cells;
		while (reader.ReadLine(out cells))
		{
			StaffSkillEffectData data = new StaffSkillEffectData();
			int i = 0;
			data.uniqueID = int.Parse(cells[i++]);
			data.effectType = (StaffSkillEffectType)int.Parse(cells[i++]);
			data.effectValue = int.Parse(cells[i++]);
			data.adjustTeam = int.Parse(cells[i++]);
			data.adjustPosition = int.Parse(cells[i++]);
			data.adjustHand = int.Parse(cells[i++]);
			data.buffType = (StaffSkillBuffType)int.Parse(cells[i++]);
			dicData[data.uniqueID] = data;
		}
		reader.Close();
		return true;
	}

	/// <summary>
	/// Null for an unknown effect (the skill then skips it).
	/// </summary>
	public static StaffSkillEffectData GetData(int uID)
	{
		StaffSkillEffectData data = null;
		Inst.dicData.TryGetValue(uID, out data);
		return data;
	}
}

using System.Collections.Generic;

/// <summary>
/// Skill points and skill slots of a staff card of one position, kind and grade.
/// </summary>
public class StaffSkillData
{
	public int position;
	public int kind;
	public int grade;
	public int actionPoint;
	public int skillSlotCount;
}

/// <summary>
/// Staff skill points by position, kind and grade.
/// </summary>
public class StaffSkillTBL : Singleton<StaffSkillTBL>, ITable
{
	private Dictionary<long, StaffSkillData> dicData = new Dictionary<long, StaffSkillData>();

	public override string ToString()
	{
		return string.Format("StaffSkillTBL({0})", dicData.Count);
	}

	public bool Initialize()
	{
		return LoadData("TBL", "StaffSkillTBL");
	}

	public void Destroy()
	{
		dicData.Clear();
	}

	static long MakeKey(int position, int kind, int grade)
	{
		return ((long)position << 32) | ((long)kind << 16) | (long)grade;
	}

	/// <summary>
	/// Columns: position, kind, grade, action point, skill slots.
	/// </summary>
	bool LoadData(string path, string file)
	{
		TableReader reader = new TableReader();
		if (!reader.Open(path, file, false))
			return false;

		string[] cells;
		while (reader.ReadLine(out cells))
		{
			StaffSkillData data = new StaffSkillData();
			int i = 0;
			data.position = int.Parse(cells[i++]);
			data.kind = int.Parse(cells[i++]);
			data.grade = int.Parse(cells[i++]);
			data.actionPoint = int.Parse(cells[i++]);
			data.skillSlotCount = int.Parse(cells[i++]);
			dicData[MakeKey(data.position, data.kind, data.grade)] = data;
		}
		reader.Close();
		return true;
	}

	/// <summary>
	/// Null when there is no row (the card then has no skill points).
	/// </summary>
	public static StaffSkillData GetData(int position, int kind, int grade)
	{
		StaffSkillData data = null;
		Inst.dicData.TryGetValue(MakeKey(position, kind, grade), out data);
		return data;
	}
}

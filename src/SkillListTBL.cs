using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A player skill: name, explanation, grade, icon, and when it fires in a match (situation 1
/// never on defence, 2 never on attack; terms type and value).
/// </summary>
public class SkillData
{
	public int				uniqueID;
	public int				nameID;
	public int				skillExplainID;
	public int				skillGrade;
	public string			skillIconName;
	public int				skillSituation;
	public SkillTermsType	termsType;
	public int				termsValue;
}

/// <summary>
/// Player skills, keyed by skill uID.
/// </summary>
public class SkillListTBL : Singleton<SkillListTBL>, ITable
{
	private Dictionary<int, SkillData> dicData = new Dictionary<int, SkillData>();

	public override string ToString()
	{
		return string.Format("SkillListTBL({0})", dicData.Count);
	}

	public bool Initialize()
	{
		return LoadData("TBL", "SkillListTBL");
	}

	public void Destroy()
	{
		dicData.Clear();
	}

	/// <summary>
	/// Columns: uID, name string, explanation string, grade, icon, situation, terms type, terms
	/// value.
	/// </summary>
	bool LoadData(string path, string file)
	{
		TableReader reader = new TableReader();
		if (!reader.Open(path, file, false))
			return false;

		string[] cells;
		while (reader.ReadLine(out cells))
		{
			SkillData data = new SkillData();
			int i = 0;
			data.uniqueID = int.Parse(cells[i++]);
			data.nameID = int.Parse(cells[i++]);
			data.skillExplainID = int.Parse(cells[i++]);
			data.skillGrade = int.Parse(cells[i++]);
			data.skillIconName = cells[i++];
			data.skillSituation = int.Parse(cells[i++]);
			data.termsType = (SkillTermsType)int.Parse(cells[i++]);
			data.termsValue = int.Parse(cells[i++]);
			dicData.Add(data.uniqueID, data);
		}
		reader.Close();
		return true;
	}

	/// <summary>
	/// Null for an unknown skill (the skill lists probe IDs in a row and stop at a gap).
	/// </summary>
	public static SkillData GetData(int uID)
	{
		SkillData data = null;
		Inst.dicData.TryGetValue(uID, out data);
		return data;
	}
}

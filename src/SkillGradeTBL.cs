using System.Collections.Generic;

/// <summary>
/// How a skill grade is shown: its name and icon.
/// </summary>
public class SkillGradeData
{
	public int		grade;
	public string	gradeName;
	public string	gradeIcon;
}

/// <summary>
/// Skill grades, keyed by grade.
/// </summary>
public class SkillGradeTBL : Singleton<SkillGradeTBL>, ITable
{
	private Dictionary<int, SkillGradeData> dicData = new Dictionary<int, SkillGradeData>();

	public override string ToString()
	{
		return string.Format("SkillGradeTBL({0})", dicData.Count);
	}

	public bool Initialize()
	{
		return LoadData("TBL", "SkillGradeTBL");
	}

	public void Destroy()
	{
		dicData.Clear();
	}

	/// <summary>
	/// Columns: grade, name, icon.
	/// </summary>
	bool LoadData(string path, string file)
	{
		TableReader reader = new TableReader();
		if (!reader.Open(path, file, false))
			return false;

		string[] cells;
		while (reader.ReadLine(out cells))
		{
			SkillGradeData data = new SkillGradeData();
			data.grade = int.Parse(cells[0]);
			data.gradeName = cells[1];
			data.gradeIcon = cells[2];
			dicData[data.grade] = data;
		}
		reader.Close();
		return true;
	}

	/// <summary>
	/// Null for grade 0 (no skill) or an unknown grade.
	/// </summary>
	public static SkillGradeData GetData(int grade)
	{
		SkillGradeData data = null;
		Inst.dicData.TryGetValue(grade, out data);
		return data;
	}
}

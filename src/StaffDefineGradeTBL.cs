using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Staff grades: the icons of each grade.
/// </summary>
public class StaffDefineGradeTBL : Singleton<StaffDefineGradeTBL>, ITable
{
	private Dictionary<long, StaffDefineGradeData> dicData = new Dictionary<long, StaffDefineGradeData>();

	public override string ToString()
	{
		return string.Format("StaffDefineGradeTBL({0})", dicData.Count);
	}

	public bool Initialize()
	{
		return LoadData("TBL", "StaffDefineGradeTBL");
	}

	public void Destroy()
	{
		dicData.Clear();
	}

	/// <summary>
	/// Columns: grade, short name string, grade sprite (1), grade icon, main icon S/L, deco icon S/L, effect main icon S/L, effect deco icon S/L.
	/// </summary>
	bool LoadData(string path, string file)
	{
		TableReader reader = new TableReader();
		if (!reader.Open(path, file, false))
			return false;

		string[] cells;
		while (reader.ReadLine(out cells))
		{
			StaffDefineGradeData data = new StaffDefineGradeData();
			int i = 0;
			data.grade = int.Parse(cells[i++]);
			data.shortNameID = int.Parse(cells[i++]);
			data.isGradeSprite = int.Parse(cells[i++]) == 1;
			data.gradeIconName = cells[i++];
			data.mainIcon_S = cells[i++];
			data.mainIcon_L = cells[i++];
			data.decoIcon_S = cells[i++];
			data.decoIcon_L = cells[i++];
			data.effectMainIcon_S = cells[i++];
			data.effectMainIcon_L = cells[i++];
			data.effectDecoIcon_S = cells[i++];
			data.effectDecoIcon_L = cells[i++];
			dicData[data.grade] = data;
		}
		reader.Close();
		return true;
	}

	/// <summary>
	/// Null (logged) when there is no row.
	/// </summary>
	public static StaffDefineGradeData GetData(int grade)
	{
		StaffDefineGradeData data = null;
		if (!Inst.dicData.TryGetValue(grade, out data))
			Debug.LogErrorFormat("[TBL] {0} : data({1}) is not exists!", Inst.ToString(), grade);
		return data;
	}
}

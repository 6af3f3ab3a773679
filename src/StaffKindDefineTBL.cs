using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// What a staff card of a position and kind may do.
/// </summary>
public class StaffKindDefineTBL : Singleton<StaffKindDefineTBL>, ITable
{
	private Dictionary<long, StaffKindDefineData> dicData = new Dictionary<long, StaffKindDefineData>();

	public override string ToString()
	{
		return string.Format("StaffKindDefineTBL({0})", dicData.Count);
	}

	public bool Initialize()
	{
		return LoadData("TBL", "StaffKindDefineTBL");
	}

	public void Destroy()
	{
		dicData.Clear();
	}

	/// <summary>
	/// Columns: position, kind, ability condition, transcend (1), transcend material (1), training (1), upgrade (1), exp-up material (1).
	/// </summary>
	bool LoadData(string path, string file)
	{
		TableReader reader = new TableReader();
		if (!reader.Open(path, file, false))
			return false;

		string[] cells;
		while (reader.ReadLine(out cells))
		{
			StaffKindDefineData data = new StaffKindDefineData();
			int i = 0;
			data.position = int.Parse(cells[i++]);
			data.kind = int.Parse(cells[i++]);
			data.condition = (AbilityCondition)int.Parse(cells[i++]);
			data.isTranscent = int.Parse(cells[i++]) == 1;
			data.isTranscentMtrl = int.Parse(cells[i++]) == 1;
			data.isTraining = int.Parse(cells[i++]) == 1;
			data.isUpgrade = int.Parse(cells[i++]) == 1;
			data.isExpupeMtrl = int.Parse(cells[i++]) == 1;
			dicData[((long)data.position << 32) | ((long)data.kind << 16)] = data;
		}
		reader.Close();
		return true;
	}

	/// <summary>
	/// Null (logged) when there is no row.
	/// </summary>
	public static StaffKindDefineData GetData(int position, int kind)
	{
		StaffKindDefineData data = null;
		if (!Inst.dicData.TryGetValue(((long)position << 32) | ((long)kind << 16), out data))
			Debug.LogErrorFormat("[TBL] {0} : data({1}) is not exists!", Inst.ToString(), ((long)position << 32) | ((long)kind << 16));
		return data;
	}
}

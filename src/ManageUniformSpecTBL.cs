using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Team uniform specs (UniformBuffData), keyed by spec ID (an item's effect value).
/// </summary>
public class ManageUniformSpecTBL : Singleton<ManageUniformSpecTBL>, ITable
{
	private Dictionary<int, UniformBuffData> dicData = new Dictionary<int, UniformBuffData>();

	public override string ToString()
	{
		return string.Format("ManageUniformSpecTBL({0})", dicData.Count);
	}

	public bool Initialize()
	{
		return LoadData("TBL", "ManageUniformSpecTBL");
	}

	public void Destroy()
	{
		dicData.Clear();
	}

	/// <summary>
	/// Columns: spec ID, item ID, name string, home uniform, away uniform, condition buff (1),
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
			UniformBuffData data = new UniformBuffData();
			int i = 0;
			data.UniqueID = int.Parse(cells[i++]);
			data.ItemID = int.Parse(cells[i++]);
			data.NameID = int.Parse(cells[i++]);
			data.HomeUniformID = int.Parse(cells[i++]);
			data.AwayUniformID = int.Parse(cells[i++]);
			data.isCondition = int.Parse(cells[i++]) == 1;
			data.Value = int.Parse(cells[i++]);
			dicData.Add(data.UniqueID, data);
		}
		reader.Close();
		return true;
	}

	/// <summary>
	/// Null for spec 0 or an unknown spec.
	/// </summary>
	public static UniformBuffData GetBuffInfo(int specID)
	{
		UniformBuffData data = null;
		if (specID != 0 && !Inst.dicData.TryGetValue(specID, out data))
			Debug.LogErrorFormat("[TBL] {0} : spec({1}) is not exists!", Inst.ToString(), specID);
		return data;
	}
}

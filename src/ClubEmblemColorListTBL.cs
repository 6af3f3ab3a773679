using System.Collections.Generic;

/// <summary>
/// The background colour IDs each club emblem icon allows.
/// </summary>
public class ClubEmblemColorListTBL : Singleton<ClubEmblemColorListTBL>, ITable
{
	private Dictionary<int, ClubEmblemColorListData> dicData = new Dictionary<int, ClubEmblemColorListData>();

	public override string ToString()
	{
		return string.Format("ClubEmblemColorListTBL({0})", dicData.Count);
	}

	public bool Initialize()
	{
		return LoadData("TBL", "ClubEmblemColorListTBL");
	}

	public void Destroy()
	{
		dicData.Clear();
	}

	/// <summary>
	/// Columns: icon uID, then one colour ID a column.
	/// </summary>
	bool LoadData(string path, string file)
	{
		TableReader reader = new TableReader();
		if (!reader.Open(path, file, false))
			return false;

		string[] cells;
		while (reader.ReadLine(out cells))
		{
			ClubEmblemColorListData data = new ClubEmblemColorListData();
			for (int i = 1; i < cells.Length; ++i)
			{
				if (!string.IsNullOrEmpty(cells[i]))
					data.Add(int.Parse(cells[i]));
			}
			dicData[int.Parse(cells[0])] = data;
		}
		reader.Close();
		return true;
	}

	/// <summary>
	/// Null for an icon without a list.
	/// </summary>
	public static ClubEmblemColorListData GetList(int iconID)
	{
		ClubEmblemColorListData data = null;
		Inst.dicData.TryGetValue(iconID, out data);
		return data;
	}
}

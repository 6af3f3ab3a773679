using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// One image guide: the pages (texture names) its box shows in order.
/// </summary>
public class CommonImageGuideData
{
	public int uID;
	public List<string> lstImageName = new List<string>();
}

public class CommonImageGuideTBL : Singleton<CommonImageGuideTBL>, ITable
{
	private Dictionary<int, CommonImageGuideData> dicData = new Dictionary<int, CommonImageGuideData>();

	public override string ToString()
	{
		return string.Format("CommonImageGuideTBL({0})", dicData.Count);
	}

	public bool Initialize()
	{
		return LoadData("TBL", "CommonImageGuideTBL");
	}

	public void Destroy()
	{
		dicData.Clear();
	}

	/// <summary>
	/// Columns: uID, then one image name a column; empty cells are skipped.
	/// </summary>
	bool LoadData(string path, string file)
	{
		TableReader reader = new TableReader();
		if (!reader.Open(path, file, false))
			return false;

		string[] cells;
		while (reader.ReadLine(out cells))
		{
			CommonImageGuideData data = new CommonImageGuideData();
			data.uID = int.Parse(cells[0]);
			for (int i = 1; i < cells.Length; ++i)
			{
				if (!string.IsNullOrEmpty(cells[i]))
					data.lstImageName.Add(cells[i]);
			}
			dicData.Add(data.uID, data);
		}
		reader.Close();
		return true;
	}

	public static CommonImageGuideData GetData(int uID)
	{
		CommonImageGuideData data = null;
		if (!Inst.dicData.TryGetValue(uID, out data))
			Debug.LogErrorFormat("[TBL] {0} : data({1}) is not exists!", Inst.ToString(), uID);
		return data;
	}
}

using System.Collections.Generic;
using UnityEngine;

public class CommonMailTypeData
{
	public int mailType;
	public int nameStringID;
	public int logType;
	public int popup;
}

/// <summary>
/// Per mail type: the name string shown in the mail box, the log type sent when it is received
/// and whether a review popup follows it.
/// </summary>
public class CommonMailTypeTBL : Singleton<CommonMailTypeTBL>, ITable
{
	private Dictionary<int, CommonMailTypeData> dicData = new Dictionary<int, CommonMailTypeData>();

	public override string ToString()
	{
		return string.Format("CommonMailTypeTBL({0})", dicData.Count);
	}

	public bool Initialize()
	{
		return LoadData("TBL", "CommonMailTypeTBL");
	}

	public void Destroy()
	{
		dicData.Clear();
	}

	/// <summary>
	/// Columns: mail type, name string ID, log type, popup.
	/// </summary>
	bool LoadData(string path, string file)
	{
		TableReader reader = new TableReader();
		if (!reader.Open(path, file, false))
			return false;

		string[] cells;
		while (reader.ReadLine(out cells))
		{
			CommonMailTypeData data = new CommonMailTypeData();
			int i = 0;
			data.mailType = int.Parse(cells[i++]);
			data.nameStringID = int.Parse(cells[i++]);
			data.logType = int.Parse(cells[i++]);
			data.popup = int.Parse(cells[i++]);
			dicData.Add(data.mailType, data);
		}
		reader.Close();
		return true;
	}

	static CommonMailTypeData Find(int mailType)
	{
		CommonMailTypeData data = null;
		if (!Inst.dicData.TryGetValue(mailType, out data))
			Debug.LogErrorFormat("[TBL] {0} : data({1}) is not exists!", Inst.ToString(), mailType);
		return data;
	}

	public static string GetMailTypeName(int mailType)
	{
		CommonMailTypeData data = Find(mailType);
		return data != null ? AppString.GetString(data.nameStringID) : string.Empty;
	}

	public static int GetMailLogType(int mailType)
	{
		CommonMailTypeData data = Find(mailType);
		return data != null ? data.logType : 0;
	}

	public static int GetMailPopup(int mailType)
	{
		CommonMailTypeData data = Find(mailType);
		return data != null ? data.popup : 0;
	}
}

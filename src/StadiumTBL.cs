using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// One stadium: its name, prefab and sky resources, boards and lens flares.
/// </summary>
public class StadiumData
{
	public int		uID;
	public string	name;
	public string	szInitial;
	public string	resource;
	public bool		isDome;
	public bool		isUsed;
	public string	displayPath;
	public string	timePath;
	public string	HRFlashPath;
	public string	HRFirePath;
	public StadiumLensFlareData lensFlareData = new StadiumLensFlareData();
}

/// <summary>
/// Stadiums, keyed by uID.
/// </summary>
public class StadiumTBL : Singleton<StadiumTBL>, ITable
{
	private Dictionary<int, StadiumData> dicData = new Dictionary<int, StadiumData>();

	public override string ToString()
	{
		return string.Format("StadiumTBL({0})", dicData.Count);
	}

	public bool Initialize()
	{
		return LoadData("TBL", "StadiumTBL");
	}

	public void Destroy()
	{
		dicData.Clear();
	}

	/// <summary>
	/// Columns: uID, name, initial, prefab resource, dome (1), used (1), display path, time path,
	/// HR flash path, HR fire path, day flare, night flare, flare change inning. "0" is no path.
	/// </summary>
	bool LoadData(string path, string file)
	{
		TableReader reader = new TableReader();
		if (!reader.Open(path, file, false))
			return false;

		string[] cells;
		while (reader.ReadLine(out cells))
		{
			StadiumData data = new StadiumData();
			int i = 0;
			data.uID = int.Parse(cells[i++]);
			data.name = cells[i++];
			data.szInitial = cells[i++];
			data.resource = cells[i++];
			data.isDome = int.Parse(cells[i++]) == 1;
			data.isUsed = int.Parse(cells[i++]) == 1;
			data.displayPath = cells[i++];
			data.timePath = cells[i++];
			data.HRFlashPath = cells[i++];
			data.HRFirePath = cells[i++];
			data.lensFlareData.path_day = cells[i++];
			data.lensFlareData.path_night = cells[i++];
			data.lensFlareData.changeInning = int.Parse(cells[i++]);
			dicData.Add(data.uID, data);
		}
		reader.Close();
		return true;
	}

	public static StadiumData GetData(int uID)
	{
		StadiumData data = null;
		if (!Inst.dicData.TryGetValue(uID, out data))
			Debug.LogErrorFormat("[TBL] {0} : data({1}) is not exists!", Inst.ToString(), uID);
		return data;
	}

	public static Dictionary<int, StadiumData> GetDicData()
	{
		return Inst.dicData;
	}
}

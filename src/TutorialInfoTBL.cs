using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// One tutorial: its kind, title string and completion reward.
/// </summary>
public class TutorialInfoData
{
	public TutorialInfoTBL.TYPE	type;
	public int					Title;
	public int					RewardItem;
	public int					RewardItemValue;
}

/// <summary>
/// The tutorials the game offers (option screen list, completion IDs from the server).
/// </summary>
public class TutorialInfoTBL : Singleton<TutorialInfoTBL>, ITable
{
	/// <summary>
	/// The values are the tutorial IDs the server reports as complete.
	/// </summary>
	public enum TYPE
	{
		NONE		= 0,
		InGame		= 1,
		Roaster		= 2,
		Enchant		= 3,
		Training	= 4,
	}

	private List<TutorialInfoData> lstData = new List<TutorialInfoData>();

	public override string ToString()
	{
		return string.Format("TutorialInfoTBL({0})", lstData.Count);
	}

	public bool Initialize()
	{
		return LoadData("TBL", "TutorialInfoTBL");
	}

	public void Destroy()
	{
		lstData.Clear();
	}

	/// <summary>
	/// Columns: type, title string ID, reward item, reward count.
	/// </summary>
	bool LoadData(string path, string file)
	{
		TableReader reader = new TableReader();
		if (!reader.Open(path, file, false))
			return false;

		string[] cells;
		while (reader.ReadLine(out cells))
		{
			TutorialInfoData data = new TutorialInfoData();
			int i = 0;
			data.type = (TYPE)int.Parse(cells[i++]);
			data.Title = int.Parse(cells[i++]);
			data.RewardItem = int.Parse(cells[i++]);
			data.RewardItemValue = int.Parse(cells[i++]);
			lstData.Add(data);
		}
		reader.Close();
		return true;
	}

	public static List<TutorialInfoData> GetData()
	{
		return Inst.lstData;
	}

	public static TutorialInfoData GetData(TYPE type)
	{
		TutorialInfoData data = Inst.lstData.Find(d => d.type == type);
		if (data == null)
			Debug.LogErrorFormat("[TBL] {0} : type({1}) is not exists!", Inst.ToString(), type);
		return data;
	}
}

using System.Collections.Generic;

/// <summary>
/// A buff a club can buy for an occupy war match: what it adds and what it costs.
/// </summary>
public class ClubOccupyBuffData
{
	public int					uID;
	public ClubOccupyBuffType	type;
	public int					nameID;
	public int					buffEffType;
	public int					buffValue;
	public int					buffEffValue;
	public bool					isCashUse;
	public int					goldValue;
	public int					cashValue;
}

/// <summary>
/// Occupy war buffs, keyed by uID; the uID of a row is its ClubOccupyBuffType.
/// </summary>
public class ClubOccupyBuffTBL : Singleton<ClubOccupyBuffTBL>, ITable
{
	private List<ClubOccupyBuffData> lstData = new List<ClubOccupyBuffData>();

	public int length { get { return lstData.Count; } }

	public override string ToString()
	{
		return string.Format("ClubOccupyBuffTBL({0})", lstData.Count);
	}

	public bool Initialize()
	{
		return LoadData("TBL", "ClubOccupyBuffTBL");
	}

	public void Destroy()
	{
		lstData.Clear();
	}

	/// <summary>
	/// Columns: uID (= type), name string, effect type, value, effect value, cash use (1),
	/// gold cost, cash cost.
	/// </summary>
	bool LoadData(string path, string file)
	{
		TableReader reader = new TableReader();
		if (!reader.Open(path, file, false))
			return false;

		string[] cells;
		while (reader.ReadLine(out cells))
		{
			ClubOccupyBuffData data = new ClubOccupyBuffData();
			int i = 0;
			data.uID = int.Parse(cells[i++]);
			data.type = (ClubOccupyBuffType)data.uID;
			data.nameID = int.Parse(cells[i++]);
			data.buffEffType = int.Parse(cells[i++]);
			data.buffValue = int.Parse(cells[i++]);
			data.buffEffValue = int.Parse(cells[i++]);
			data.isCashUse = int.Parse(cells[i++]) == 1;
			data.goldValue = int.Parse(cells[i++]);
			data.cashValue = int.Parse(cells[i++]);
			lstData.Add(data);
		}
		reader.Close();
		return true;
	}

	public static List<ClubOccupyBuffData> GetList()
	{
		return Inst.lstData;
	}

	public static ClubOccupyBuffData GetData(int uID)
	{
		return Inst.lstData.Find(d => d.uID == uID);
	}

	public static ClubOccupyBuffData GetData(ClubOccupyBuffType type)
	{
		return Inst.lstData.Find(d => d.type == type);
	}
}

using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// One stadium of the occupy war: the stadium it stands for, its home team, names, texture and
/// the name strings of its fields.
/// </summary>
public class ClubOccupyInfoData
{
	public int		uID;
	public int		stadiumID;
	public int		teamID;
	public int		stadiumNameID;
	public int		stadiumShortNameID;
	public int		stadiumDescID;
	public string	stadiumResc;
	public int[]	fieldNameID;
}

/// <summary>
/// Occupy war stadiums, keyed by uID (the occupy stadium ID). defID is the first row's uID;
/// fieldCount the most fields a stadium has.
/// </summary>
public class ClubOccupyInfoTBL : Singleton<ClubOccupyInfoTBL>, ITable
{
	private List<ClubOccupyInfoData> lstData = new List<ClubOccupyInfoData>();

	public int defID { get { return (0 < lstData.Count) ? lstData[0].uID : 0; } }
	public int fieldCount { get; private set; }

	public override string ToString()
	{
		return string.Format("ClubOccupyInfoTBL({0})", lstData.Count);
	}

	public bool Initialize()
	{
		return LoadData("TBL", "ClubOccupyInfoTBL");
	}

	public void Destroy()
	{
		lstData.Clear();
		fieldCount = 0;
	}

	/// <summary>
	/// Columns: uID, stadium ID, team ID, name string, short name string, description string, texture, then one field
	/// name string a column.
	/// </summary>
	bool LoadData(string path, string file)
	{
		TableReader reader = new TableReader();
		if (!reader.Open(path, file, false))
			return false;

		string[] cells;
		while (reader.ReadLine(out cells))
		{
			ClubOccupyInfoData data = new ClubOccupyInfoData();
			int i = 0;
			data.uID = int.Parse(cells[i++]);
			data.stadiumID = int.Parse(cells[i++]);
			data.teamID = int.Parse(cells[i++]);
			data.stadiumNameID = int.Parse(cells[i++]);
			data.stadiumShortNameID = int.Parse(cells[i++]);
			data.stadiumDescID = int.Parse(cells[i++]);
			data.stadiumResc = cells[i++];
			data.fieldNameID = new int[cells.Length - i];
			for (int f = 0; f < data.fieldNameID.Length; ++f)
				data.fieldNameID[f] = int.Parse(cells[i++]);
			fieldCount = Mathf.Max(fieldCount, data.fieldNameID.Length);
			lstData.Add(data);
		}
		reader.Close();
		return true;
	}

	public static List<ClubOccupyInfoData> GetList()
	{
		return Inst.lstData;
	}

	public static ClubOccupyInfoData GetData(int uID)
	{
		return Inst.lstData.Find(d => d.uID == uID);
	}

	public static ClubOccupyInfoData GetDataFromStadiumID(int stadiumID)
	{
		return Inst.lstData.Find(d => d.stadiumID == stadiumID);
	}
}

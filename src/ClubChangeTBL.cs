/*
 * Loads club exchange rows from ClubChangeTBL into a list, each a uID with gold and diamond
 * amounts, and finds one by uID. The amounts are parsed with the invariant culture, so a decimal
 * point is read the same way under every device locale.
 */
using System.Collections.Generic;

public class ClubChangeData
{
	public int uID;					// 선물의 UID
	public float GoldCount;			// 일반재화
	public float DiaCount;			// 프리미엄 재화
}

public class ClubChangeTBL : Singleton<ClubChangeTBL>, ITable
{
	private List<ClubChangeData> lstData;
	
	public ClubChangeTBL()
	{
		lstData = new List<ClubChangeData>();
	}
	
	public override string ToString()
	{
		return string.Format("ClubChangeTBL{0}", lstData.Count);
	}
	
	public bool Initialize()
	{
		return LoadData("TBL", "ClubChangeTBL");
	}
	
	public void Destroy()
	{
		lstData.Clear();
	}
	
	bool LoadData(string path, string file)
	{
		TableReader T = new TableReader();
		
		if (!T.Open(path, file, false))
			return false;
		
		while (T.ReadLine(out string[] data))
		{
			ClubChangeData tblData = new ClubChangeData();
			int index 			   = 0;
			
			tblData.uID 		   = int.Parse	(data[index++]);
			tblData.GoldCount 	   = float.Parse(data[index++], System.Globalization.CultureInfo.InvariantCulture);
			tblData.DiaCount 	   = float.Parse(data[index++], System.Globalization.CultureInfo.InvariantCulture);
			
			lstData.Add(tblData);
		}
		
		T.Close();
		
		return true;
	}
	
	/// <summary>
	/// Linear scan that returns the first row with the uID, or null when none matches.
	/// </summary>
	public static ClubChangeData GetChangeData(int uID)
	{
		foreach (ClubChangeData data in Inst.lstData)
		{
			if (data.uID == uID)
			{
				return data;
			}
		}
		return null;
	}
}

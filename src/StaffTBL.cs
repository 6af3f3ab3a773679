/*
 * Loads staff rows from the TBL table named after the class into a dictionary keyed by staffID,
 * then serves them through static lookups on the singleton instance Inst. Initialize must run
 * before any getter, because GetData, GetCount and GetStaffNO all read the dictionary that
 * LoadData fills. Destroy empties the dictionary so a later Initialize can reload without
 * colliding keys. Each row becomes one StaffData whose fields take the columns in order.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 엑셀파일 <StaffTBL>을 읽어온 데이터 클래스
/// 
/// TBL/StaffTBL.csv
/// </summary>
public class StaffData
{
	public int staffID;
	public int staffNO;
	public int position;
	public int kind;
	public int emblemID;
	public int year;
	public int teamNO;
	public int teamID;
	public string photoPath;
	public int nameID;
    public int nIsStat;
    public int nIsSkill;
    public int nIsDeck;
    public int fixedSkillID;
    /// <summary>
    /// Resolved through Manage.Utility.GetString on every read rather than stored, so it gives
    /// whatever string nameID maps to at call time.
    /// </summary>
    public string name { get { return Manage.Utility.GetString(nameID); } }
    /// <summary>
    /// Any nonzero nIsSkill counts as true, not just 1.
    /// </summary>
    public bool isSkill { get { return 0 != nIsSkill; } }
}

/// <summary>
/// 엑셀파일 <StaffTBL>을 읽어서 Dictionary로 가지고 있는 클래스
/// 
/// TBL/StaffTBL.csv
/// </summary>
public class StaffTBL : Singleton<StaffTBL>, ITable
{
	private Dictionary<int, StaffData> dicData;

	public StaffTBL()
	{
		dicData = new Dictionary<int, StaffData>();
	}

    public override string ToString()
    {
        return string.Format("{0}({1})", GetType().Name, dicData.Count);
    }

	public bool Initialize()
	{
		return LoadData("TBL", GetType().Name);
	}

	public void Destroy()
	{
		dicData.Clear();
	}

	private bool LoadData(string path, string file)
	{
		TableReader reader = new TableReader();
		// A table that cannot be opened yields false and leaves the dictionary as it was.
		if (false == reader.Open(path, file)) { return false; }

		string[] token;
		while (reader.ReadLine(out token))
		{
			StaffData data = new StaffData();

			int idx = 0;
            {
                // Columns are consumed strictly left to right through idx, so this order must
                // match the file; int.Parse throws on a non-numeric cell and aborts the load.
                data.staffID        = int.Parse(token[idx++]);
                data.staffNO        = int.Parse(token[idx++]);
                data.position       = int.Parse(token[idx++]);
                data.kind           = int.Parse(token[idx++]);
                data.emblemID       = int.Parse(token[idx++]);
                data.year           = int.Parse(token[idx++]);
                data.teamNO         = int.Parse(token[idx++]);
                data.teamID         = int.Parse(token[idx++]);
                data.photoPath      = token[idx++];
                data.nameID         = int.Parse(token[idx++]);

				data.nIsStat        = int.Parse(token[idx++]);
				data.nIsSkill       = int.Parse(token[idx++]);
				data.nIsDeck        = int.Parse(token[idx++]);

                data.fixedSkillID   = int.Parse(token[idx++]);
			}

            // Dictionary.Add throws on a repeated staffID, so each ID must appear once and the
            // dictionary must be empty when loading starts.
            dicData.Add(data.staffID, data);
        }

		reader.Close();
		return true;
	}

    public static int GetCount()
    {
        return Inst.dicData.Count;
    }

    public static StaffData GetData(int staffID)
    {
        StaffData data = null;
        // A missing ID is logged as an error and returns null, so callers must check for null.
        if (false == Inst.dicData.TryGetValue(staffID, out data))
        {
            Debug.LogErrorFormat("[TBL] {0} : Staff({1}) is not exists!", Inst.ToString(), staffID);
        }
        return data;
    }

	public static Dictionary<int, StaffData> GetStaffDataList()
	{
		// Returns the live dictionary itself, so any change a caller makes alters the table for
		// every other user.
		return Inst.dicData;
	}

	public static int GetStaffNO( int StaffID )
	{
		StaffData pData = GetData(StaffID);
		// Falls back to 0 when the ID is absent, after GetData has already logged the error.
		return pData == null ? 0 : pData.staffNO;
	}
}

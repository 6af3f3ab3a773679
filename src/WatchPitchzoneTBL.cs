/*
 * Loads rows that map a Match.StateType name to an integer setting. A row whose first column is
 * not a defined state name is logged and skipped, and loading continues. The public GetData takes
 * the first row for a state, writes its value into the ref argument and reports whether one was
 * found.
 */
using System.Collections.Generic;
using System;

public class WatchPitchZoneData
{
    public Match.StateType type;
	public int activeType;
}

public class WatchPitchzoneTBL : Singleton<WatchPitchzoneTBL>, ITable 
{
	List<WatchPitchZoneData> lstData;

    public WatchPitchzoneTBL() 
	{
        // 28 is only the initial capacity; the list still grows beyond it.
        lstData = new List<WatchPitchZoneData>(28);
    }
    
    public string ToString() 
	{
        return System.String.Format("{0}({1})", GetType(), lstData.Count);
    }

    public bool Initialize() 
	{
        return LoadData("TBL", "WatchPitchzoneTBL");
    }

    public void Destroy() 
	{
    }

    bool LoadData(string path, string file) 
	{
        TableReader tr = new TableReader();
        if (tr.Open(path, file) == false) return false;


        string[] str;
        while (tr.ReadLine(out str)) 
		{
			if (AddData(str[0], Int32.Parse(str[1])) == false)
			{
				UnityEngine.Debug.LogErrorFormat("[TBL] {0} : data({1}) add failed!", ToString(), str[0]);
			}
        }

        tr.Close();
        return true;
    }

	bool AddData(string type, int value)
	{
		// With a string argument, Enum.IsDefined matches member names exactly, including case, so
		// a numeric string does not match.
		if (Enum.IsDefined(typeof(Match.StateType), type) == false)
		{
			return false;
		}

        WatchPitchZoneData data = new WatchPitchZoneData();
        data.type = (Match.StateType)Enum.Parse(typeof(Match.StateType), type);
		data.activeType = value;
        lstData.Add(data);
		return true;
	}

    /// <summary>
    /// Returns the first row for the state, so a later duplicate row is never reached.
    /// </summary>
    bool GetData(Match.StateType type, ref WatchPitchZoneData data) 
	{
        foreach (WatchPitchZoneData iter in lstData) 
		{
            if (iter.type == type) 
			{
                data = iter;
                return true;
            }
        }

        return false;
    }

    /// <summary>
    /// On failure, isActive is left unchanged and false is returned after logging.
    /// </summary>
    public static bool GetData(Match.StateType type, ref int isActive) 
	{
        WatchPitchZoneData data = null;
        if (Singleton<WatchPitchzoneTBL>.Inst.GetData(type, ref data) == false) 
		{
			UnityEngine.Debug.LogErrorFormat("[TBL] {0} : data({1}) find failed!", Singleton<WatchPitchzoneTBL>.Inst.ToString(), type);
			return false;
		}

		isActive = data.activeType;
		return true;
    }
}

/*
 * Loads stat display bands (ID, inclusive min and max, color ID) into a dictionary keyed by ID.
 * GetData returns the band whose range contains a value, or null when none does. Destroy clears
 * this table and also calls Destroy on the SeasonScheduleTBL singleton, so releasing this table
 * releases that one at the same moment. Initialize must run before lookups.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.Security.Cryptography;

public class PlayerStatShowData
{
    public int uID;
    public int min;
    public int max;
    public int colorID;
}
public class PlayerStatShowTBL : Singleton<PlayerStatShowTBL>, ITable
{
    private Dictionary<int, PlayerStatShowData> dicData = null;

    #region 생성자 / 소멸자

    public PlayerStatShowTBL()
    {
        dicData = new Dictionary<int, PlayerStatShowData>();   
    }

    public override string ToString()
    {
        return string.Format("{0}({1})", this.GetType().ToString(), dicData.Count);
    }

    #endregion

    #region public MemberFunctions (Initialize / Destroy)

    public bool Initialize()
    {
        return LoadData("TBL", "PlayerStatShowTBL");
    }

    public void Destroy()
    {
        dicData.Clear();
		//임시추가
		Singleton<SeasonScheduleTBL>.Inst.Destroy();
    }
    #endregion //public MemberFunctions (Initialize / Destroy)

    #region private MemberFunctions (LoadData)

    private bool LoadData(string path, string file)
    {
        TableReader tableReader = new TableReader();
        if (tableReader.Open(path, file) == false)
            return false;

        string[] szLines;
        while (tableReader.ReadLine(out szLines) == true)
        {
            PlayerStatShowData info = new PlayerStatShowData();
            int nColumn = 0;
            
            info.uID      = int.Parse(szLines[nColumn++]);
            info.min      = int.Parse(szLines[nColumn++]);
            info.max      = int.Parse(szLines[nColumn++]);
            info.colorID  = int.Parse(szLines[nColumn++]);

            // A repeated uID makes Dictionary.Add throw, which ends the load with an exception
            // instead of a false return.
            dicData.Add(info.uID, info);
        }

        tableReader.Close();

        return true;
    }

	#endregion //private MemberFunctions (LoadData)

	#region public MemberFunctions

	/// <summary>
	/// Returns the first band, in dictionary enumeration order, with min ≤ value ≤ max. For
	/// example, 65 matches a 60–69 band. A value outside every band yields null, with no error
	/// logged.
	/// </summary>
	public static PlayerStatShowData GetData(int overall)
    {
        foreach(KeyValuePair<int, PlayerStatShowData> _pair in Singleton<PlayerStatShowTBL>.Inst.dicData)
        {
            if(_pair.Value.min <= overall && overall <= _pair.Value.max)
            {
                return _pair.Value;
            }
        }

        return null;
    }
    #endregion //public MemberFunctions
}

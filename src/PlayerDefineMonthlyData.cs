/*
 * Holds one display entry per monthly type: a type ID plus strings for two icons, a tag and a font
 * color. The entries are loaded from the PlayerDefineMonthlyTBL table into a dictionary keyed by
 * type ID. After Initialize, GetData looks an entry up by exact ID. When the ID is absent it logs
 * an error and returns null.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.Security.Cryptography;

public class PlayerDefineMonthlyData
{
    public int typeID;
    public string szIconSmall;
    public string szIconLarge;
    public string szMonthlyTag;
    public string szFontColor;
}
public class PlayerDefineMonthlyTBL : Singleton<PlayerDefineMonthlyTBL>, ITable
{
    private Dictionary<int, PlayerDefineMonthlyData> dicData = null;

    #region 생성자 / 소멸자

    public PlayerDefineMonthlyTBL()
    {
        dicData = new Dictionary<int, PlayerDefineMonthlyData>();
    }

    public override string ToString()
    {
        return string.Format("{0}({1})", this.GetType().ToString(), dicData.Count);
    }

    #endregion

    #region public MemberFunctions (Initialize / Destroy)

    public bool Initialize()
    {
        return LoadData("TBL", "PlayerDefineMonthlyTBL");
    }

    public void Destroy()
    {
        dicData.Clear();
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
            PlayerDefineMonthlyData info = new PlayerDefineMonthlyData();

            int nColumn = 0;
            
            info.typeID    = int.Parse(szLines[nColumn++]);
            // The second cell goes to szIconLarge and the third to szIconSmall, which is the
            // reverse of the field declaration order. String cells are stored as read, without
            // parsing.
            info.szIconLarge  = (szLines[nColumn++]);
            info.szIconSmall  = (szLines[nColumn++]);
            info.szMonthlyTag  = (szLines[nColumn++]);
            info.szFontColor = (szLines[nColumn++]);

            dicData.Add(info.typeID, info);
        }

        tableReader.Close();
        
        return true;
    }

	#endregion //private MemberFunctions (LoadData)

	#region public MemberFunctions

	/// <summary>
	/// TryGetValue leaves data null on a miss, so the logged error and the null return always come
	/// together.
	/// </summary>
	public static PlayerDefineMonthlyData GetData(int _monthlyID)
	{
		PlayerDefineMonthlyData data = null;
		if(!Singleton<PlayerDefineMonthlyTBL>.Inst.dicData.TryGetValue(_monthlyID, out data))
		{
			Debug.LogErrorFormat("[TBL] {0} : uID({1}) is not exists!", Singleton<PlayerDefineMonthlyTBL>.Inst.ToString(), _monthlyID);
		}

		return data;
	}

	#endregion //public MemberFunctions


}

/*
 * Groups player market entries under a key built from two type numbers, keeps each group's rows in
 * file order, and returns a whole group for a type pair. LoadData parses each row and passes it to
 * AddData. AddData reuses the previous row's list while the key is unchanged, and otherwise finds
 * or creates that group's list. A missing pair logs an error and returns null.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class RulePlayerMarketListData
{
    public int topType1;
    public int topType2;
    public int playerUID;
    public int topRank;

    public int uID { get { return MakeKey(topType1, topType2); } }

    /// <summary>
    /// Shifts type1 left by 24 bits and ORs in type2, so type1 2 and type2 5 give 33554437. Keys
    /// stay distinct only while type2 lies between 0 and 2^24 − 1.
    /// </summary>
    static public int MakeKey(int type1, int type2)
    {
        return (type1 << 24) | type2;
    }
}
public class RulePlayerMarketListTBL : Singleton<RulePlayerMarketListTBL>, ITable
{
    /// <summary> 상품 리스트, key는 RulePlayerMarketListData의 uID </summary>
    private Dictionary<int, List<RulePlayerMarketListData>> dicData = null;

    #region 생성자 / 소멸자

    public RulePlayerMarketListTBL()
    {
        dicData = new Dictionary<int, List<RulePlayerMarketListData>>(32);
    }

    public override string ToString()
    {
        return string.Format("{0}({1})", this.GetType().ToString(), dicData.Count);
    }

    #endregion

    #region public MemberFunctions (Initialize / Destroy)

    public bool Initialize()
    {
        return LoadData("TBL", "RulePlayerMarketListTBL");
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

        // These two carry the current group from one row to the next, so consecutive rows of one
        // group skip the dictionary lookup.
        int lastGroupID = 0;
        List<RulePlayerMarketListData> lstData = null;

        string[] szLines;
        while (tableReader.ReadLine(out szLines) == true)
        {
            RulePlayerMarketListData info = new RulePlayerMarketListData();

            int nColumn = 0;

            info.topType1 = int.Parse(szLines[nColumn++]);
            info.topType2 = int.Parse(szLines[nColumn++]);
            info.playerUID = int.Parse(szLines[nColumn++]);
            info.topRank = int.Parse(szLines[nColumn++]);

            AddData(info.uID, info, ref lastGroupID, ref lstData);
        }

        tableReader.Close();

        return true;
    }

    private void AddData(int groupID, RulePlayerMarketListData data, ref int lstID, ref List<RulePlayerMarketListData> lstData)
    {
        // On a key change the list is looked up before one is created, so rows of a group that are
        // not adjacent still join the same list.
        if (lstData == null || lstID != groupID)
        {
            if (!dicData.TryGetValue(groupID, out lstData))
            {
                lstData = new List<RulePlayerMarketListData>(10);
                dicData.Add(groupID, lstData);
            }
        }

        if (lstData != null)
        {
            lstID = groupID;
            lstData.Add(data);
        }
    }

    #endregion //private MemberFunctions (LoadData)

    #region public MemberFunctions

    /// <summary>
    /// Builds the key with the same MakeKey used for stored rows. The returned list is the table's
    /// own, not a copy.
    /// </summary>
    public static List<RulePlayerMarketListData> GetData(int topType1, int topType2)
	{
		List<RulePlayerMarketListData> data = null;

        int groupID = RulePlayerMarketListData.MakeKey(topType1, topType2);

		if(!Singleton<RulePlayerMarketListTBL>.Inst.dicData.TryGetValue(groupID, out data))
		{
			Debug.LogErrorFormat("[TBL] {0} : groupID({1}, {2}) is not exists!", Singleton<RulePlayerMarketListTBL>.Inst.ToString(), topType1, topType2);
		}

		return data;
	}

    #endregion //public MemberFunctions
}

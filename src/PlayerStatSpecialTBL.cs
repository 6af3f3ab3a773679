/*
 * Loads special-skill groups into a dictionary keyed by ID. Each row gives an ID, a skill group
 * number and a trailing run of skill IDs. GetData fetches a group by exact ID, and when the ID is
 * missing it logs an error and returns null.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.Security.Cryptography;

public class PlayerStatSpecialData
{
    public int uID;
    public int skillGroupNO;
    /// <summary>
    /// The capacity of 10 is only a starting size. Rows with more positive skill IDs still add
    /// every one of them.
    /// </summary>
    public List<int> skillIDs;               // 특수능력 리스트, 10개

    public PlayerStatSpecialData()
    {
        skillIDs      = new List<int>(10);
    }
}
public class PlayerStatSpecialTBL : Singleton<PlayerStatSpecialTBL>, ITable
{
    private Dictionary<int, PlayerStatSpecialData> dicData = null;

    #region 생성자 / 소멸자

    public PlayerStatSpecialTBL()
    {
        dicData = new Dictionary<int, PlayerStatSpecialData>();   
    }

    public override string ToString()
    {
        return string.Format("{0}({1})", this.GetType().ToString(), dicData.Count);
    }

    #endregion

    #region public MemberFunctions (Initialize / Destroy)

    public bool Initialize()
    {
        return LoadData("TBL", "PlayerStatSpecialTBL");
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
            PlayerStatSpecialData info = new PlayerStatSpecialData();

            int nColumn = 0;

            info.uID                = int.Parse(szLines[nColumn++]);
            // Column layout: cell 0 is the ID and cells 1–3 are skipped. Cell 4 is the group
            // number, cells 5–9 are passed over by the jump of five below, and every cell from 10
            // on is a skill ID.
            ++nColumn;              // 이름
            ++nColumn;              // 설명
            ++nColumn;
            info.skillGroupNO       = int.Parse(szLines[nColumn++]);
            nColumn+=5;

            // Reads to the end of the row, so the row's length decides how many skill cells there
            // are. A 14-cell row gives four candidates, and zero or negative IDs among them are
            // dropped.
            while (nColumn < szLines.Length)
            {
                int skillID = int.Parse(szLines[nColumn++]);
                if (0 < skillID)
                    info.skillIDs.Add(skillID);
            }

            dicData.Add(info.uID, info);
        }

        tableReader.Close();

        return true;
    }

	#endregion //private MemberFunctions (LoadData)

	#region public MemberFunctions

	public static PlayerStatSpecialData GetData(int uID)
	{
		PlayerStatSpecialData data = null;
		if(!Singleton<PlayerStatSpecialTBL>.Inst.dicData.TryGetValue(uID, out data))
		{
			Debug.LogErrorFormat("[TBL] {0} : ID({1}) is not exists!", Singleton<PlayerStatSpecialTBL>.Inst.ToString(), uID);
		}

		return data;
	}

    #endregion //public MemberFunctions
}

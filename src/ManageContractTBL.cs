/*
 * Loads contract rows from the TBL table and groups them by a key built from player kind and
 * enchant. Each group holds overall ranges, each with a cost. GetData builds the same key, finds
 * the group, then returns the first row whose inclusive overall range holds the given overall. A
 * missing group and an unmatched overall each log their own error and return null. The singleton
 * must be initialized first.
 */
using UnityEngine;
using System.Collections.Generic;

public class ManageContractData
{
    #region 변수
    public int playerKind;
    public int enchant;
    public int overallMin;
    public int overallMax;
    public int cost;
    #endregion // 변수

    #region 반환
    public int uniqueKey { get { return MakeKey(this.playerKind, this.enchant); } }

    public static int MakeKey(int kind, int enchant)
    {
        // Kind goes in the high bits and enchant in the low 16: kind 3 and enchant 5 give 3 *
        // 65536 + 5 = 196613. Keys stay distinct only while enchant is within 0 to 65535.
        return (kind << 16 | enchant);
    }
    #endregion // 반환
}

public class ManageContractTBL : Singleton<ManageContractTBL>, ITable
{
    #region 변수

    /// <summary>
    /// Each list keeps its rows in file order, which decides which range wins when ranges overlap.
    /// </summary>
    private Dictionary<int, List<ManageContractData>> dicData;

    #endregion // 변수

    #region 함수

    public ManageContractTBL()
    {
        this.dicData = new Dictionary<int, List<ManageContractData>>();
    }

    /// <summary>
    /// Counts keys, that is kind and enchant groups, not rows.
    /// </summary>
    public string ToString() { return string.Format("{0}({1})", typeof(ManageContractTBL).ToString(), this.dicData.Count); }

    #endregion // 함수

    #region ITable

    /// <summary> 초기화(Table 작업은 동기, 비동기 관계없이 Update문 밖에서 호출) </summary>
    public bool Initialize()
    {
        return LoadData("TBL", typeof(ManageContractTBL).Name);
    }

    public void Destroy() { this.dicData.Clear(); }

    #endregion // ITable

    #region 추가 함수

    private bool LoadData(string path, string file)
    {
        TableReader tableReader = new TableReader();
        if (!tableReader.Open(path, file, false))
        {
            return false;
        }

        // lstKey and lstData carry the current group between rows, so consecutive rows with the
        // same key skip the dictionary lookup.
        int lstKey = 0;
        List<ManageContractData> lstData = null;

        string[] elements;
        while (tableReader.ReadLine(out elements))
        {
            ManageContractData data = new ManageContractData();
            int Id = 0;
            data.playerKind = int.Parse(elements[Id++]);
            data.enchant = int.Parse(elements[Id++]);
            data.overallMin = int.Parse(elements[Id++]);
            data.overallMax = int.Parse(elements[Id++]);
            data.cost = int.Parse(elements[Id++]);
            AddData(data, ref lstKey, ref lstData);
        }

        tableReader.Close();

        return true;
    }

    private void AddData(ManageContractData data, ref int lstKey, ref List<ManageContractData> lstData)
    {
        // On a key change the dictionary is consulted first, so rows of one key that are not
        // adjacent in the file still end up in the same list.
        if (lstData == null || lstKey != data.uniqueKey)
        {
            lstKey = data.uniqueKey;

            if (!dicData.TryGetValue(lstKey, out lstData))
            {
                lstData = new List<ManageContractData>();
                dicData.Add(lstKey, lstData);
            }
        }
        lstData.Add(data);
    }

    #endregion // 추가 함수
    /// <summary>
    /// 계약 가능 오버롤 데이터를 반환
    /// </summary>
    /// <param name="playerKind"></param>
    /// <param name="enchant"></param>
    /// <param name="overall"></param>
    /// <returns></returns>
    public static ManageContractData GetData(int playerKind, int enchant, int overall)
    {
        int uniqueKey = ManageContractData.MakeKey(playerKind, enchant);

        List<ManageContractData> lstData = null;

        if (!Singleton<ManageContractTBL>.Inst.dicData.TryGetValue(uniqueKey, out lstData))
        {
            Debug.LogErrorFormat("[TBL] {0} : data({1},{2}) is not exists!", Singleton<ManageContractTBL>.Inst.ToString(), playerKind, enchant);
            return null;
        }

        for (int i = 0; i < lstData.Count; i++)
        {
            if (lstData[i].overallMin <= overall && overall <= lstData[i].overallMax)
                return lstData[i];
        }

        Debug.LogErrorFormat("[TBL] {0} : data({1},{2},{3}) is not exists!", Singleton<ManageContractTBL>.Inst.ToString(), playerKind, enchant, overall);

        return null;
    }
}

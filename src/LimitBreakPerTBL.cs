/*
 * Loads rows from the TBL table holding, per player kind, enchant and break level, a cost type, a
 * cost and a rate. GetData finds a row by exact match on kind, enchant and the break value plus
 * one. It returns that row, or logs an error and returns null. The singleton must be initialized
 * first, since TryData reads its list directly.
 */
using UnityEngine;
using System.Collections.Generic;

public class LimitBreakPerData
{
    #region 변수
    public int playerKind;
    public int enchantBase;
    public int breakBase;
    public int isBreak;
    public int cosType;
    /// <summary>
    /// Read with long.Parse, so costs beyond the int range load without overflow.
    /// </summary>
    public long cost;
    public int par;
    #endregion // 변수

    #region 반환
    /// <summary>
    /// 확률 반환
    /// </summary>
    /// <returns></returns>
    public float GetPersent()
    {
        // A par of 30000000 gives 0.3 * 100 = 30.
        return par / 100000000f * 100.0f;
    }
    #endregion // 반환
}

public class LimitBreakPerTBL : Singleton<LimitBreakPerTBL>, ITable
{
    #region 변수

    private List<LimitBreakPerData> lstData;

    #endregion // 변수

    #region 함수

    public LimitBreakPerTBL()
    {
        this.lstData = new List<LimitBreakPerData>();
    }

    public string ToString() { return string.Format("{0}({1})", typeof(LimitBreakPerTBL).ToString(), this.lstData.Count); }

    #endregion // 함수

    #region ITable

    /// <summary> 초기화(Table 작업은 동기, 비동기 관계없이 Update문 밖에서 호출) </summary>
    public bool Initialize()
    {
        return LoadData("TBL", typeof(LimitBreakPerTBL).Name);
    }

    public void Destroy() { this.lstData.Clear(); }

    #endregion // ITable

    #region 추가 함수

    private bool LoadData(string path, string file)
    {
        TableReader tableReader = new TableReader();
        if (!tableReader.Open(path, file, false))
        {
            return false;
        }

        string[] elements;
        while (tableReader.ReadLine(out elements))
        {
            LimitBreakPerData data = new LimitBreakPerData();
            int Id = 0;
            // Seven columns per row in this order; cost is the sixth and the only long.
            data.playerKind = int.Parse(elements[Id++]);
            data.enchantBase = int.Parse(elements[Id++]);
            data.breakBase = int.Parse(elements[Id++]);
            data.isBreak = int.Parse(elements[Id++]);
            data.cosType = int.Parse(elements[Id++]);
            data.cost = long.Parse(elements[Id++]);
            data.par = int.Parse(elements[Id++]);
            lstData.Add(data);
        }
        tableReader.Close();

        return true;
    }

    private bool TryData(int playerKind, int enchant, int breakValue, out LimitBreakPerData data)
    {
        for (int i = 0; i < lstData.Count; i++)
        {
            LimitBreakPerData temp = lstData[i];

            // All three keys must match exactly; the first such row in file order is used.
            if (temp.playerKind == playerKind && temp.enchantBase == enchant && temp.breakBase == breakValue)
            {
                data = temp;
                return true;
            }
        }

        data = null;
        return false;
    }
    #endregion // 추가 함수

    public static LimitBreakPerData GetData(int playerKind, int enchant, int breakValue)
    {
        LimitBreakPerData data = null;

        // The lookup uses a breakBase equal to breakValue + 1: asking for break 2 matches the row
        // with breakBase 3.
        if (Singleton<LimitBreakPerTBL>.Inst.TryData(playerKind, enchant, breakValue + 1, out data))
        {
            return data;
        }
        else
        {
            // The log shows kind and enchant but not the break value searched.
            Debug.LogErrorFormat("[TBL] {0} : data({1},{2}) is not exists!", Singleton<LimitBreakPerTBL>.Inst.ToString(), playerKind, enchant);
        }
        return data;
    }
}

/*
 * Loads rows of player kind, enchant range and added point from the TBL table into a list on the
 * singleton. Lookups return the first row whose kind matches and whose inclusive enchant range
 * holds the given value. Initialize must run before GetData, because GetData reads the singleton's
 * list as it stands and returns null when nothing matches.
 */
using UnityEngine;
using System.Collections.Generic;

public class LimitBreakEnchantPointData
{
    #region 변수
    public int playerKind;
    public int enchantMin;
    public int enchantMax;
    public int addPoint;

    #endregion // 변수

    #region 반환
    public bool IsSafety(int kind, int enchant)
    {
        // Both bounds are inclusive: a row with enchantMin 3 and enchantMax 5 accepts 3, 4 and 5
        // for a matching kind.
        return ((playerKind == kind && (enchantMin <= enchant && enchant <= enchantMax)) ? true : false);
    }
    /// <summary>
    /// 인챈트포인트 확률반환
    /// </summary>
    /// <returns></returns>
    public float GetPersent()
    {
        // An addPoint of 100000000 yields 100, so 25000000 gives 0.25 * 100 = 25.
        return addPoint / 100000000f * 100;
    }
    #endregion // 반환
}

public class LimitBreakEnchantPointTBL : Singleton<LimitBreakEnchantPointTBL>, ITable
{
    #region 변수

    private List<LimitBreakEnchantPointData> lstData;

    #endregion // 변수

    #region 함수

    public LimitBreakEnchantPointTBL()
    {
        this.lstData = new List<LimitBreakEnchantPointData>();
    }

    public string ToString() { return string.Format("{0}({1})", typeof(LimitBreakEnchantPointTBL).ToString(), this.lstData.Count); }

    #endregion // 함수

    #region ITable

    /// <summary> 초기화(Table 작업은 동기, 비동기 관계없이 Update문 밖에서 호출) </summary>
    public bool Initialize()
    {
        return LoadData("TBL", typeof(LimitBreakEnchantPointTBL).Name);
    }

    public void Destroy() { this.lstData.Clear(); }

    #endregion // ITable

    #region 추가 함수

    private bool LoadData(string path, string file)
    {
        TableReader tableReader = new TableReader();
        // A table that fails to open returns false with the list unchanged; a file with no rows
        // still returns true.
        if (!tableReader.Open(path, file, false))
        {
            return false;
        }

        string[] elements;
        while (tableReader.ReadLine(out elements))
        {
            LimitBreakEnchantPointData data = new LimitBreakEnchantPointData();
            int Id = 0;
            // Each row needs four integer columns in this order; int.Parse throws on a non-numeric
            // cell and a short row throws on the index.
            data.playerKind = int.Parse(elements[Id++]);
            data.enchantMin = int.Parse(elements[Id++]);
            data.enchantMax = int.Parse(elements[Id++]);
            data.addPoint = int.Parse(elements[Id++]);
            lstData.Add(data);
        }
        tableReader.Close();

        return true;
    }

    #endregion // 추가 함수
    /// <summary>
    /// 타입과 조합된 인챈트가 있는지 확인
    /// </summary>
    /// <param name="playerKind"></param>
    /// <param name="enchant"></param>
    /// <returns></returns>
    public static LimitBreakEnchantPointData GetData(int playerKind, int enchant)
    {
        // Rows are scanned in file order, so when ranges overlap the earliest row wins.
        foreach (LimitBreakEnchantPointData item in Singleton<LimitBreakEnchantPointTBL>.Inst.lstData)
        {
            if (item.IsSafety(playerKind, enchant))
                return item;
        }
        return null;
    }
}

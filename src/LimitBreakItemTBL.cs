/*
 * Loads rows holding, per player kind, an item ID, an item count and an added success rate from
 * the TBL table. It offers two lookups over the singleton's list: one by kind and item ID, one by
 * kind alone. Both scan in file order and return the first match or null, so the kind-only lookup
 * yields whichever row of that kind comes first in the file.
 */
using UnityEngine;
using System.Collections.Generic;

public class LimitBreakItemData
{
    #region 변수
    public int playerKind;
    public int itemID;
    public int itemCount;
    public int addSuccessPar;
    #endregion // 변수

    #region 반환
    /// <summary>
    /// 성공 확율 반환
    /// </summary>
    /// <returns></returns>
    public float GetPersent()
    {
        // An addSuccessPar of 100000000 yields 100, so 5000000 gives 0.05 * 100 = 5.
        return addSuccessPar / 100000000f * 100.0f;
    }
    #endregion // 반환
}

public class LimitBreakItemTBL : Singleton<LimitBreakItemTBL>, ITable
{
    #region 변수
    private List<LimitBreakItemData> lstData;
    #endregion // 변수

    #region 함수

    public LimitBreakItemTBL()
    {
        this.lstData = new List<LimitBreakItemData>();
    }

    public string ToString() { return string.Format("{0}({1})", typeof(LimitBreakItemTBL).ToString(), this.lstData.Count); }

    #endregion // 함수

    #region ITable

    /// <summary> 초기화(Table 작업은 동기, 비동기 관계없이 Update문 밖에서 호출) </summary>
    public bool Initialize()
    {
        return LoadData("TBL", typeof(LimitBreakItemTBL).Name);
    }

    public void Destroy() { this.lstData.Clear(); }

    #endregion // ITable

    #region 추가 함수

    private bool LoadData(string path, string file)
    {
        TableReader tableReader = new TableReader();
        // An open failure returns false; an empty table still returns true with no rows.
        if (!tableReader.Open(path, file, false))
        {
            return false;
        }

        string[] elements;
        while (tableReader.ReadLine(out elements))
        {
            LimitBreakItemData data = new LimitBreakItemData();
            int Id = 0;
            // Four integer columns per row in this order.
            data.playerKind = int.Parse(elements[Id++]);
            data.itemID = int.Parse(elements[Id++]);
            data.itemCount = int.Parse(elements[Id++]);
            data.addSuccessPar = int.Parse(elements[Id++]);
            this.lstData.Add(data);
        }
        tableReader.Close();

        return true;
    }

    #endregion // 추가 함수
    /// <summary>
    /// 아이템에 각성물품 작용 확률 데이터를 가짐
    /// </summary>
    /// <param name="playerKind"></param>
    /// <param name="itemId"></param>
    /// <returns></returns>
    public static LimitBreakItemData GetData(int playerKind, int itemId)
    {
        foreach (LimitBreakItemData item in Singleton<LimitBreakItemTBL>.Inst.lstData)
        {
            // Both kind and item ID must match exactly; no range is involved.
            if (playerKind == item.playerKind && itemId == item.itemID)
                return item;
        }
        return null;
    }
    /// <summary>
    /// 프로모터 아이템 종류에 맞는 데이터를 가짐
    /// </summary>
    static public LimitBreakItemData GetData(int playerKind)
    {
        foreach (LimitBreakItemData item in Singleton<LimitBreakItemTBL>.Inst.lstData)
        {
            // Ignores item ID, so a kind with several item rows resolves to its first row.
            if (playerKind == item.playerKind)
                return item;
        }
        return null;
    }

}

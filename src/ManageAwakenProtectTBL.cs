/*
 * Loads rows of per player kind price ranges, each with a gold cost and a cash cost, from the TBL
 * table. GetData returns the first row of the kind whose inclusive price range holds the price.
 * GetCashCost reduces that to the cash cost, giving 0 when no row matches. The singleton must be
 * initialized before either lookup.
 */
using UnityEngine;
using System.Collections.Generic;

public class AwakenProtectData
{
    #region 변수
    public int playerKind;
    /// <summary>
    /// The price bounds are long and read with long.Parse, while the two costs are int.
    /// </summary>
    public long priceMin;
    public long priceMax;
    public int glodCost;
    public int cashCost;
    #endregion // 변수
}

public class ManageAwakenProtectTBL : Singleton<ManageAwakenProtectTBL>, ITable
{
    #region 변수

    private List<AwakenProtectData> lstData;

    #endregion // 변수

    #region 함수

    public ManageAwakenProtectTBL()
    {
        this.lstData = new List<AwakenProtectData>();
    }

    public string ToString() { return string.Format("{0}({1})", typeof(ManageAwakenProtectTBL).ToString(), this.lstData.Count); }

    #endregion // 함수

    #region ITable

    /// <summary> 초기화(Table 작업은 동기, 비동기 관계없이 Update문 밖에서 호출) </summary>
    public bool Initialize()
    {
        return LoadData("TBL", typeof(ManageAwakenProtectTBL).Name);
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
            AwakenProtectData data = new AwakenProtectData();
            int Id = 0;
            // Five columns per row in this order: kind, min price, max price, gold cost, cash
            // cost.
            data.playerKind = int.Parse(elements[Id++]);
            data.priceMin = long.Parse(elements[Id++]);
            data.priceMax = long.Parse(elements[Id++]);
            data.glodCost = int.Parse(elements[Id++]);
            data.cashCost = int.Parse(elements[Id++]);
            lstData.Add(data);
        }
        tableReader.Close();

        return true;
    }

    #endregion // 추가 함수

    /// <summary>
    /// 종류와 조합된 가격에 속하는 데이터 반환
    /// </summary>
    /// <param name="kind"></param>
    /// <param name="price"></param>
    /// <returns></returns>
    public static AwakenProtectData GetData(int kind, long price)
    {
        foreach (AwakenProtectData item in Singleton<ManageAwakenProtectTBL>.Inst.lstData)
        {
            // Example: a row with range 1000 to 4999 matches price 1000 and 4999 but not 5000;
            // overlaps resolve to the earliest row.
            if (kind == item.playerKind && item.priceMin <= price && price <= item.priceMax)
                return item;
        }
        return null;
    }

    /// <summary>
    /// 종류와 조합된 가격에 속하는 캐쉬 비용 반환
    /// </summary>
    /// <param name="kind"></param>
    /// <param name="price"></param>
    /// <returns></returns>
    public static int GetCashCost(int kind, long price)
    {
        // 0 is the result when no row matches, which callers cannot tell from a row whose cash
        // cost is 0.
        int cash = 0;
        AwakenProtectData data = GetData(kind, price);
        if (data != null)
        {
            cash = data.cashCost;
        }
        return cash;
    }

}

/*
 * Loads every row of the lucky ball reward list from the TBL table and exposes the whole list.
 * Each row gives a slot number, reward type, item ID and count, probability value and type ID.
 * Initialize must run before GetList, or the list is empty.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class LuckyBallListData
{
    #region 변수
    /// <summary>
    /// 맵핑되는 슬롯의 번호
    /// </summary>
    public int slotNo;

    /// <summary>
    /// 보상 타입
    /// </summary>
    public Roulette.RewardType type;

    /// <summary>
    /// 아이템 ID
    /// </summary>
    public int itemID;

    /// <summary>
    /// 아이템 수량
    /// </summary>
    public int itemCount;

    /// <summary>
    /// 확률값
    /// </summary>
    public int probability;

    /// <summary>
    /// 타입 ID
    /// </summary>
    public int typeID;
    #endregion // 변수
}

public class LuckyBallListTBL : Singleton<LuckyBallListTBL>, ITable
{
    #region 변수
    private List<LuckyBallListData> lst;
    #endregion // 변수

    #region 함수

    public LuckyBallListTBL()
    {
        this.lst = new List<LuckyBallListData>();
    }

    public string ToString() { return string.Format("{0}({1})", typeof(LuckyBallListTBL).ToString(), this.lst.Count); }

    #endregion // 함수

    #region ITable

    /// <summary> 초기화(Table 작업은 동기, 비동기 관계없이 Update문 밖에서 호출) </summary>
    public bool Initialize()
    {
        return LoadData("TBL", typeof(LuckyBallListTBL).Name);
    }

    public void Destroy() { this.lst.Clear(); }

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
            LuckyBallListData data = new LuckyBallListData();
            int Id = 0;
            // Six columns per row in this order; a short row or a non-numeric cell throws.
            data.slotNo = int.Parse(elements[Id++]);
            // The integer is cast to the reward type without a range check, so an unknown code
            // loads as an unnamed enum value.
            data.type = (Roulette.RewardType)int.Parse(elements[Id++]);
            data.itemID = int.Parse(elements[Id++]);
            data.itemCount = int.Parse(elements[Id++]);
            data.probability = int.Parse(elements[Id++]);
            data.typeID = int.Parse(elements[Id++]);
            this.lst.Add(data);
        }
        tableReader.Close();

        return true;
    }

    #endregion // 추가 함수

    public static List<LuckyBallListData> GetList()
    {
        // Returns the table's own list, not a copy, so a caller that adds or removes entries
        // changes the loaded table, and Destroy's Clear empties any list a caller holds.
        return Singleton<LuckyBallListTBL>.Inst.lst;
    }
}

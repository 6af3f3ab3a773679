/*
 * Loads, per player kind and break level, a small list of typed property values from the TBL
 * table. GetData finds one row by exact kind and break level and logs an error when none exists.
 * The row's own GetData then picks the first property of a requested kind. CalData gathers every
 * row of a player kind into a new list in file order, and Initialize must have filled the
 * singleton's list before any of these are called.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class LimitBreakProperty
{
    #region 변수
    public int propertymKind;
    public int propertymValue;
    #endregion // 변수

    #region 반환
    /// <summary>
    /// Casts the stored integer without checking, so a value outside None, Level and Condition
    /// yields an unnamed enum value.
    /// </summary>
    public PropertyKind kind { get { return (PropertyKind)this.propertymKind; } }
    #endregion // 반환

    /// <summary>
    /// Besides naming property kinds, Condition's numeric value 2 sets how many property pairs
    /// LoadData reads per row, so adding or reordering members changes the row layout.
    /// </summary>
    public enum PropertyKind
    {
        None,
        Level,
        Condition,
    }
}

public class LimitBreakPropertyData
{
    public int playerKind;
    public int breakBase;
    public List<LimitBreakProperty> property;

    public LimitBreakPropertyData()
    {
        this.property = new List<LimitBreakProperty>();
    }

    public LimitBreakProperty GetData(LimitBreakProperty.PropertyKind type)
    {
        // A null or empty list returns null; otherwise the first property with a matching kind
        // wins, so duplicate kinds in a row hide all but the first.
        if (property != null && 0 < property.Count)
        {
            foreach (LimitBreakProperty data in property)
            {
                if (data.kind == type)
                    return data;
            }
        }

        return null;
    }
}

public class LimitBreakPropertyTBL : Singleton<LimitBreakPropertyTBL>, ITable
{
    #region 변수

    private List<LimitBreakPropertyData> lstData;

    #endregion // 변수

    #region 함수

    public LimitBreakPropertyTBL()
    {
        this.lstData = new List<LimitBreakPropertyData>();
    }

    public string ToString() { return string.Format("{0}({1})", typeof(LimitBreakPropertyTBL).ToString(), this.lstData.Count); }

    #endregion // 함수

    #region ITable

    /// <summary> 초기화(Table 작업은 동기, 비동기 관계없이 Update문 밖에서 호출) </summary>
    public bool Initialize()
    {
        return LoadData("TBL", typeof(LimitBreakPropertyTBL).Name);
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
            LimitBreakPropertyData data = new LimitBreakPropertyData();
            int Id = 0;
            data.playerKind = int.Parse(elements[Id++]);
            data.breakBase = int.Parse(elements[Id++]);

            // (int)Condition is 2, so each row holds two kind/value pairs after the two key
            // columns: six integer cells in all.
            for (int i = 0; i < (int)LimitBreakProperty.PropertyKind.Condition; ++i)
            {
                LimitBreakProperty temp = new LimitBreakProperty();
                temp.propertymKind = int.Parse(elements[Id++]);
                temp.propertymValue = int.Parse(elements[Id++]);
                data.property.Add(temp);
            }

            lstData.Add(data);
        }
        tableReader.Close();

        return true;
    }

    private bool TryData(int playerKind, int enchantValue, out LimitBreakPropertyData data)
    {
        for (int i = 0; i < lstData.Count; i++)
        {
            LimitBreakPropertyData temp = lstData[i];

            // The parameter named enchantValue is compared to breakBase, and GetData passes its
            // break value here.
            if (temp.playerKind == playerKind && temp.breakBase == enchantValue)
            {
                data = temp;
                return true;
            }
        }

        data = null;
        return false;
    }

    #endregion // 추가 함수

    public static LimitBreakPropertyData GetData(int playerKind, int breakValue)
    {
        LimitBreakPropertyData data = null;

        if (Singleton<LimitBreakPropertyTBL>.Inst.TryData(playerKind, breakValue, out data))
        {
            return data;
        }
        else
        {
            Debug.LogErrorFormat("[TBL] {0} : data({1},{2}) is not exists!", Singleton<LimitBreakPropertyTBL>.Inst.ToString(), playerKind, breakValue);
        }

        return data;
    }

    public static List<LimitBreakPropertyData> CalData(int PlayerKind)
    {
        // Always a fresh list, empty when the kind has no rows; the row objects in it are the
        // table's own.
        List<LimitBreakPropertyData> temp = new List<LimitBreakPropertyData>();

        for (int i = 0; i < Singleton<LimitBreakPropertyTBL>.Inst.lstData.Count; ++i)
        {
            if(Singleton<LimitBreakPropertyTBL>.Inst.lstData[i].playerKind == PlayerKind)
            {
                temp.Add(Singleton<LimitBreakPropertyTBL>.Inst.lstData[i]);
            }
        }

        return temp;
    }
}

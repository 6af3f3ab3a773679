/*
 * Loads packages into a list in file order; each has an ID, a package count and up to ten item
 * pairs of ID and count. GetData finds a package by exact ID with a linear search. A package that
 * is not found comes back as null, with no log. Initialize must run first.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class PackageDetailsItem
{
    public int uID;
    public long itemCount;

    public PackageDetailsItem()
    {
        this.uID = 0;
        this.itemCount = 0;
    }
}

public class RulePackageData
{
    public int uID;
    public int packageCount;
    public List<PackageDetailsItem> lstDetailsItem;

    /// <summary>
    /// max sets only the starting capacity of the item list and places no limit on how many items
    /// are added.
    /// </summary>
    public RulePackageData(int max = 10)
    {
        this.uID = 0;
        this.packageCount = 0;
        this.lstDetailsItem = new List<PackageDetailsItem>(max);
    }
}

public class RulePackageTBL : Singleton<RulePackageTBL>, ITable
{
    private List<RulePackageData> lstData = null;
    /// <summary>
    /// Caps how many item pairs are read per row, and sizes each package's item list.
    /// </summary>
    private int ITEM_MAX = 10;

    #region 생성자 / 소멸자

    public RulePackageTBL()
    {
        lstData = new List<RulePackageData>();
    }

    public override string ToString()
    {
        return string.Format("{0}({1})", this.GetType().ToString(), lstData.Count);
    }

    #endregion

    #region public MemberFunctions (Initialize / Destroy)

    public bool Initialize()
    {
        return LoadData("TBL", "RulePackageTBL");
    }

    public void Destroy()
    {
        lstData.Clear();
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
            RulePackageData info = new RulePackageData(ITEM_MAX);

            int nColumn = 0;

            info.uID            = int.Parse(szLines[nColumn++]);
            // Column 1 holds a description and is skipped, so the row layout is ID, description,
            // count, then the item pairs.
            nColumn++; //Desc
            info.packageCount   = int.Parse(szLines[nColumn++]);

            for (int i = 0; i < ITEM_MAX; ++i)
            {
                // The item ID cell is checked without advancing, so a zero ID ends this row's
                // pairs. For example, cells 100, 3, 0 give one item with ID 100 and count 3, and
                // the cells after the zero are never read.
                if (int.Parse(szLines[nColumn] ) == 0)
                    break;
                PackageDetailsItem item = new PackageDetailsItem();
                item.uID = int.Parse(szLines[nColumn++]);
                item.itemCount = long.Parse(szLines[nColumn++]);
                info.lstDetailsItem.Add(item);
            }

            lstData.Add(info);
        }

        tableReader.Close();

        return true;
    }

	#endregion //private MemberFunctions (LoadData)

	#region public MemberFunctions

    /// <summary>
    /// Returns the first row with a matching uID, so later rows that reuse a uID are never
    /// returned.
    /// </summary>
    private bool TryGetData(int uID, out RulePackageData data )
	{
        for(int i = 0; i < lstData.Count; ++i)
        {
            if (lstData[i].uID == uID)
            {
                data = lstData[i];
                return true;
            }
        }
        data = null;

        return false;
	}

	public static RulePackageData GetData(int uID)
	{
        RulePackageData data = null;
        if (!Singleton<RulePackageTBL>.Inst.TryGetData(uID, out data))
        {
            // RulePackage는 데이터 갯수가 (현재) 너무 적어서 필터링이 될 수 없어서 검색이 실패할 수 있음
            // RulePackage 데이터를 찾을 수 없는 경우, null을 리턴하고 있으니, 실패해도 패스하는 식으로 처리
        }

        return data;
    }

    #endregion //public MemberFunctions
}

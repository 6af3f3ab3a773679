/*
 * Loads record-value bands into a list in file order: inclusive long min and max, a unit value and
 * a string ID. GetData returns the first band that contains a given record value. A value with no
 * band is logged as an error and returns null.
 */
using UnityEngine;
using System.Collections.Generic;

public class RecordUnitData
{
    public long min;
    public long max;
    public int unitValue;
    public int stringID;
}
public class RecordUnitDefineTBL : Singleton<RecordUnitDefineTBL>, ITable
{
    private List<RecordUnitData> lstData = null;

    #region 생성자 / 소멸자

    public RecordUnitDefineTBL()
    {
        lstData = new List<RecordUnitData>();   
    }

    public override string ToString()
    {
        // Formats the list object itself rather than its count. List's ToString gives its type
        // name, so the error text in GetData shows that name instead of a number of rows.
        return string.Format("{0}", lstData.ToString());
    }

    #endregion

    #region public MemberFunctions (Initialize / Destroy)

    public bool Initialize()
    {
        return LoadData("TBL", "RecordUnitDefineTBL");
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
            RecordUnitData info = new RecordUnitData();

            int nColumn = 0;

            info.min              = long.Parse(szLines[nColumn++]);
            info.max              = long.Parse(szLines[nColumn++]);
            info.unitValue        = int.Parse(szLines[nColumn++]);
            info.stringID         = int.Parse(szLines[nColumn++]);

            lstData.Add(info);
        }

        tableReader.Close();

        return true;
    }

	#endregion //private MemberFunctions (LoadData)

	#region public MemberFunctions

	public static RecordUnitData GetData(int recVal)
	{
        // The int argument is widened to long for both comparisons. With a band of 1000 to 999999,
        // a record of 5000 returns that band.
        foreach(RecordUnitData data in Singleton<RecordUnitDefineTBL>.Inst.lstData)
        {
            if(data.min <= recVal && recVal <= data.max)
            {
                return data;
            }
        }

		Debug.LogErrorFormat("[TBL] {0} : RecordUnitDefine({1}) is not exists!", Singleton<RecordUnitDefineTBL>.Inst.ToString(), recVal);
		return null;
    }

    #endregion //public MemberFunctions
}

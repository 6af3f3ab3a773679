/*
 * Loads rows into a flat list in file order. Each row has a type, a warning point, a walkout point
 * and ten further point columns. Lookups scan that list linearly.
 */
using System.Collections.Generic;

public class VersusUserManageData
{
	public int type;
    public int warning_point;
    public int walkout_point;
    /// <summary>
    /// Always ten slots, filled from ten consecutive columns by the loop in LoadData.
    /// </summary>
    public int[] point = new int[10];
}

public class VersusUserManageTBL : Singleton<VersusUserManageTBL>, ITable
{
	List<VersusUserManageData> lstData;

	public VersusUserManageTBL()
	{
		lstData = new List<VersusUserManageData>();
	}


	public string ToString()
	{
		return System.String.Format("{0}({1})", GetType(), lstData.Count);
	}

	public bool Initialize()
	{
		return LoadData("TBL", "VersusUserManageTBL");
	}

	public void Destroy()
	{
		lstData.Clear();
	}

	//===============================================
	bool LoadData(string path, string file)
	{
		TableReader tr = new TableReader();
		if (tr.Open(path, file) == false) return false;

		string[] str;
		while (tr.ReadLine(out str))
		{
			VersusUserManageData data = new VersusUserManageData();

			int i = 0;
			data.type	= System.Int32.Parse(str[i++]);
            data.warning_point = System.Int32.Parse(str[i++]);
            data.walkout_point = System.Int32.Parse(str[i++]);
            for (int j = 0; j < 10; j++)
            {
                data.point[j] = System.Int32.Parse(str[i++]);	
            }

			lstData.Add(data);
		}

		tr.Close();
		return true;
	}

	public static VersusUserManageData GetData(int type)
	{
		// An empty table gives null. Otherwise the first row with a matching type is returned.
		if(null == Singleton<VersusUserManageTBL>.Inst.lstData || 0 >= Singleton<VersusUserManageTBL>.Inst.lstData.Count)
            return null;

        foreach (VersusUserManageData data in Singleton<VersusUserManageTBL>.Inst.lstData)
        {
            if (data.type == type)
            {
                return data;
            }
        }

        return null;
	}

    /// <summary>
    /// Returns true if any row's walkout_point is at most point. For example, with rows of 10 and
    /// 30 and a point of 15, the first row already gives true. An empty table gives false.
    /// </summary>
    public static bool GetPenaltyByPoint(int point)
    {
        if (null == Singleton<VersusUserManageTBL>.Inst.lstData || 0 >= Singleton<VersusUserManageTBL>.Inst.lstData.Count)
            return false;

        foreach (VersusUserManageData data in Singleton<VersusUserManageTBL>.Inst.lstData)
        {
            if (data.walkout_point <= point)
            {
                return true;
            }
        }

        return false;
    }
}

/*
 * Holds camera slow-motion settings read from the CameraSlowMotionTBL table and looks them up by
 * CameraSlowMotionKind. Initialize loads every line into a list, GetSlowMontionData then scans
 * that list, and Destroy empties it.
 */
using System.Collections.Generic;
using UnityEngine;

public class CameraSlowMotionData
{
	public  int id;
	public  string name;
	public  int type;
	public  CameraSlowMotionKind kind;
	public  float timeScale;
	public  float delayTime;
	public  float playTime;
	public  float delayTime_End;
}

public class CameraSlowMotionTBL : Singleton<CameraSlowMotionTBL>, ITable
{
	private List<CameraSlowMotionData> dataList;

    public CameraSlowMotionTBL()
    {
		dataList = new List<CameraSlowMotionData>();
    }

    public override string ToString()
    {
        return string.Format("CameraSlowMotionTBL({0})", dataList.Count);
    }

    public bool Initialize()
    {
        return LoadData("TBL", "CameraSlowMotionTBL");
    }

    public void Destroy()
    {
		if (null != dataList)
		{
			dataList.Clear();
		}
    }

    /// <summary>
    /// Columns are read in the order id, name, type and kind, then four floats; kind is stored by
    /// casting its integer column to the enum. The floats use the invariant culture, so "0.5"
    /// parses as one half even on devices whose locale uses a decimal comma.
    /// </summary>
    bool LoadData(string path, string file)
    {
        TableReader T = new TableReader();

        if (!T.Open(path, file, false))
            return false;

        while (T.ReadLine(out string[] data))
        {
			CameraSlowMotionData tblData = new CameraSlowMotionData();
            int index 					 = 0;

			tblData.id 					 = int.Parse(data[index++]);
			tblData.name 				 = data[index++];
			tblData.type 				 = int.Parse(data[index++]);
			tblData.kind 				 = (CameraSlowMotionKind)int.Parse(data[index++]);
			tblData.timeScale 			 = float.Parse(data[index++], System.Globalization.CultureInfo.InvariantCulture);
			tblData.delayTime 			 = float.Parse(data[index++], System.Globalization.CultureInfo.InvariantCulture);
			tblData.playTime 			 = float.Parse(data[index++], System.Globalization.CultureInfo.InvariantCulture);
			tblData.delayTime_End 		 = float.Parse(data[index++], System.Globalization.CultureInfo.InvariantCulture);

			dataList.Add(tblData);
        }

        T.Close();

        return true;
    }

	/// <summary>
	/// Returns the first row whose kind matches, so a later row with the same kind is never
	/// returned; null comes back when nothing matches.
	/// </summary>
	public CameraSlowMotionData GetSlowMontionData(CameraSlowMotionKind kind)
	{
		foreach (CameraSlowMotionData slow in dataList)
		{
			if (kind == slow.kind)
			{
				return slow;
			}
		}
		return null;
	}
}

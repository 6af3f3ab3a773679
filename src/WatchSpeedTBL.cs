/*
 * Loads speed bands, each with a color value, into a list in file order. GetData returns the color
 * of the first band whose inclusive range holds the speed.
 */
using System.Collections.Generic;

public class WatchSpeedData
{
	public int uID;
    public int minSpeed;
    public int maxSpeed;
	public int color;
}

public class WatchSpeedTBL : Singleton<WatchSpeedTBL>, ITable 
{
	public System.Collections.Generic.List<WatchSpeedData> lstData { get; private set; }

    public WatchSpeedTBL() 
	{
        lstData = new List<WatchSpeedData>();
    }

    public string ToString() 
	{
        return System.String.Format("{0}({1})", GetType(), lstData.Count);
    }

    public bool Initialize() 
	{
        return LoadData("TBL", "WatchSpeedTBL");
    }

    public void Destroy() 
	{
        lstData.Clear();
    }

    bool LoadData(string path, string file) 
	{
        TableReader tr = new TableReader();
        if (tr.Open(path, file) == false) return false;


        string[] str;
        while (tr.ReadLine(out str)) 
		{
            WatchSpeedData data = new WatchSpeedData();

            int i = 0;
            data.uID = System.Int32.Parse(str[i++]);
            data.minSpeed = System.Int32.Parse(str[i++]);
            data.maxSpeed = System.Int32.Parse(str[i++]);
			data.color = System.Int32.Parse(str[i++]);

            lstData.Add(data);
        }

        tr.Close();
        return true;
    }

    public static int GetData(int speed) 
	{
        foreach (WatchSpeedData d in Singleton<WatchSpeedTBL>.Inst.lstData) 
		{
            // Both ends of the band are inclusive; for example, with a band of 100..120 and color
            // 3, a speed of 120 gives 3. Where bands overlap, the earlier row wins.
            if (d.minSpeed <= speed && d.maxSpeed >= speed) 
			{
                return d.color;
            }
        }
		// A speed that falls in no band gives 0.
		return 0;
    }
}

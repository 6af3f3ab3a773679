/*
 * Loads per-stadium blend colors, one record per stadium and graphics level, into a dictionary
 * keyed by MakeKey. ReadData reads the stadium ID, level and color count each from its own line,
 * then that many lines of object name, material name and day, sunset and night RGBA bytes.
 * LoadData repeats this until ReadData reports end of data or a cut-short record.
 */
using UnityEngine;
using System.Collections.Generic;

public class StadiumColor
{
	public int stadiumID;
	public int graphic;
	public int colorCount;
	public List<BlendColor> colorData;

	public bool isValid { get { return (0 < stadiumID) ? true : false; } }
	public int uniqueKey { get { return MakeKey(stadiumID, graphic); } }

	public static int MakeKey(int sID, int gLevel)
	{
		// The level occupies the low 8 bits, e.g. stadium 3 at level 2 gives 768 | 2 = 770; levels
		// above 255 would spill into the ID bits.
		return (sID << 8) | gLevel;
	}
};

public class StadiumOptionColorTBL : Singleton<StadiumOptionColorTBL>, ITable
{
	private Dictionary<int, StadiumColor> dicData;

	public StadiumOptionColorTBL()
	{
		dicData = new Dictionary<int, StadiumColor>();
	}

	public new string ToString()
	{
		return string.Format("StadiumOptionColorTBL({0})", dicData.Count);
	}

	public bool Initialize()
	{
		return LoadData("TBL", "StadiumOptionColorTBL");
	}

	public void Destroy()
	{
		dicData.Clear();
	}

	private bool LoadData(string path, string file)
	{
		TableReader tr = new TableReader();
		if (false == tr.Open(path, file, false))
			return false;

		StadiumColor data = null;
		while( ReadData(tr, out data) )
		{
			// End of data (null) and a record with a stadium ID of 0 or less both stop loading as
			// success, so records after such an entry are never read.
			if (null != data && data.isValid)
			{
				dicData.Add(data.uniqueKey, data);
			}
			else
			{
				tr.Close();
				return true;
			}
		}

		tr.Close();
		// Reached only when ReadData hit a record cut short, which counts as failure.
		return false;
	}

	bool ReadData(TableReader tr, out StadiumColor data)
	{
		string sz = null;
		if (!tr.ReadLine(out sz))
		{
			data = null;
			// No line left where a record would start means a clean end of data.
			return true;
		}

		data = new StadiumColor();
		data.stadiumID = int.Parse(sz);

		if (!tr.ReadLine(out sz))
			return false;
		data.graphic = int.Parse(sz);

		if (!tr.ReadLine(out sz))
			return false;
		data.colorCount = int.Parse(sz);

		data.colorData = new List<BlendColor>(data.colorCount);
		string[] line = null;

		for (int i = 0; i < data.colorCount; i++)
		{
			if( !tr.ReadLine(out line) )
				return false;

			BlendColor colorData = new BlendColor();

			int j = 0;
			colorData.szGo = line[j++];
			colorData.szMtrl = line[j++];
			// byte.Parse rejects any value outside 0–255.
			colorData.day = new Color32(byte.Parse(line[j++]), byte.Parse(line[j++]), byte.Parse(line[j++]), byte.Parse(line[j++]));
			colorData.sunset = new Color32(byte.Parse(line[j++]), byte.Parse(line[j++]), byte.Parse(line[j++]), byte.Parse(line[j++]));
			colorData.night = new Color32(byte.Parse(line[j++]), byte.Parse(line[j++]), byte.Parse(line[j++]), byte.Parse(line[j++]));

			data.colorData.Add(colorData);
		}

		return true;
	}

	public static StadiumColor GetData(int stadiumID, int graphicLevel)
	{
		if (null == Singleton<StadiumOptionColorTBL>.Inst.dicData || 0 == Singleton<StadiumOptionColorTBL>.Inst.dicData.Count)
			return null;

		StadiumColor tgt = null;
		if (false == Singleton<StadiumOptionColorTBL>.Inst.dicData.TryGetValue(StadiumColor.MakeKey(stadiumID, graphicLevel), out tgt))
		{
			Debug.LogErrorFormat("[TBL] {0} : stadium({1}) level({2}) is not exists!", Singleton<StadiumOptionColorTBL>.Inst.ToString(), stadiumID, graphicLevel);
		}

		return tgt;
	}

	public static Dictionary<int, StadiumColor> GetDicData()
	{
		// Returns the table's own dictionary, so changes made by the caller alter the loaded data.
		return Singleton<StadiumOptionColorTBL>.Inst.dicData;
	}

}

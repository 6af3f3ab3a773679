/*
 * Loads homerun distance bands, each a min and max distance with a point value, into a list in
 * file order. GetPoint returns the points of the first band that contains a distance, or 0 when no
 * band does.
 */
using UnityEngine;
using System.Collections.Generic;

public class HomerunDistancePointData
{
	public float	distMin;
	public float	distMax;
	public int		point;
}

public class HomerunDistancePointTBL : Singleton<HomerunDistancePointTBL>, ITable 
{
	List<HomerunDistancePointData> lstData = null;

	public	HomerunDistancePointTBL()
	{
		lstData		= new List<HomerunDistancePointData>();
	}

	public	override	string			ToString()
	{
		return string.Format("HomerunDistancePointTBL({0})", this.lstData.Count);
	}

	public	virtual		bool			Initialize()
	{
		string		path		= "TBL";
		string		file		= "HomerunDistancePointTBL";
		return LoadData(path, file);
	}

	public	virtual		void			Destroy()
	{
		this.lstData.Clear();
	}

	virtual protected	bool			LoadData(string path, string file)
	{
		TableReader tb = new TableReader();
		if (!tb.Open(path, file, false))
			return false;

		string[] field;
		while (tb.ReadLine(out field))
		{
			HomerunDistancePointData data		= new HomerunDistancePointData();
			int n								= 0;
			// Parsing with the invariant culture means "1.5" reads the same whatever the device
			// locale is.
			data.distMin						= float.Parse(field[n++], System.Globalization.CultureInfo.InvariantCulture);
			data.distMax						= float.Parse(field[n++], System.Globalization.CultureInfo.InvariantCulture);
			data.point							= int.Parse(field[n++]);
			this.lstData.Add(data);
		}
		tb.Close();
		return true;
	}

	static public		int			GetPoint(float distance)
	{
		foreach (HomerunDistancePointData data in Singleton<HomerunDistancePointTBL>.Inst.lstData)
		{
			// Both ends are inclusive and the first matching row wins. With bands 0–10 and 10–20,
			// a distance of exactly 10 gets the first band's points.
			if (data.distMin <= distance && data.distMax >= distance)
			{
				return data.point;
			}
		}
		return 0;
	}
}

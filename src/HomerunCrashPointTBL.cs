/*
 * Loads each homerun object's crash point into a dictionary keyed by objectID. GetData logs an
 * error and returns null when the ID is missing.
 */
using UnityEngine;
using System.Collections.Generic;

public class HomerunCrashPointData
{
	public int objectID;
	public int objectCrashPoint;
}

public class HomerunCrashPointTBL : Singleton<HomerunCrashPointTBL>, ITable 
{
	Dictionary<int, HomerunCrashPointData> dicData = null;

	public	HomerunCrashPointTBL()
	{
		dicData = new Dictionary<int, HomerunCrashPointData>();
	}

	public	override	string				ToString()
	{
		return string.Format("HomerunCrashPointTBL({0})", this.dicData.Count);
	}

	public	virtual		bool				Initialize()
	{
		string		path		= "TBL";
		string		file		= "HomerunCrashPointTBL";
		return LoadData(path, file);
	}

	public	virtual		void				Destroy()
	{
		this.dicData.Clear();
	}

	virtual protected	bool				LoadData(string path, string file)
	{
		TableReader tb = new TableReader();
		if (!tb.Open(path, file, false))
			return false;

		string[] field;
		while (tb.ReadLine(out field))
		{
			HomerunCrashPointData data		= new HomerunCrashPointData();
			int n							= 0;

			data.objectID					= int.Parse(field[n++]);
			data.objectCrashPoint			= int.Parse(field[n++]);

			// A duplicate objectID makes Dictionary.Add throw, which stops the load.
			this.dicData.Add(data.objectID, data);
		}
		tb.Close();
		return true;
	}

	static public		HomerunCrashPointData	GetData(int uID)
	{
		HomerunCrashPointData data = null;
		if (!Singleton<HomerunCrashPointTBL>.Inst.dicData.TryGetValue(uID, out data))
		{
			Debug.LogErrorFormat("[TBL] {0} : data({1}) is not exists!", Singleton<HomerunCrashPointTBL>.Inst.ToString(), uID);
		}
		return data;
	}
}

/*
 * Loads homerun buff item rows into a dictionary keyed by buffID. Each row holds a name string, an
 * icon path, money and cash costs, an effect value and a tooltip string. GetData logs an error and
 * returns null for an unknown ID.
 */
using UnityEngine;
using System.Collections.Generic;

public class HomerunBuffItemData
{
	public int	buffID;
	public int	buffNameStringID;

	//---------------------------------------------
	// Resource Path ex) Texture/ui/homerun/
	//---------------------------------------------
	public string buffIcon		= string.Empty;
	//---------------------------------------------
	public int	buffMoney;
	public int	buffCash;
	public int	buffEffect;
	public int	buffToolTipStringID;
}

public class HomerunBuffItemTBL : Singleton<HomerunBuffItemTBL>, ITable 
{
	Dictionary<int, HomerunBuffItemData> dicData = null;

	public	HomerunBuffItemTBL()
	{
		dicData		= new Dictionary<int, HomerunBuffItemData>();
	}

	public	override	string			ToString()
	{
		return string.Format("HomerunBuffItemTBL({0})", this.dicData.Count);
	}

	public	virtual		bool			Initialize()
	{
		string		path		= "TBL";
		string		file		= "HomerunBuffItemTBL";
		return LoadData(path, file);
	}

	public	virtual		void			Destroy()
	{
		this.dicData.Clear();
	}

	virtual protected	bool			LoadData(string path, string file)
	{
		TableReader tb = new TableReader();
		if (!tb.Open(path, file, false))
			return false;

		string[] field;
		while (tb.ReadLine(out field))
		{
			HomerunBuffItemData data		= new HomerunBuffItemData();
			int n							= 0;
			data.buffID						= int.Parse(field[n++]);
			data.buffNameStringID			= int.Parse(field[n++]);
			// The icon column is kept as raw text without parsing and replaces the string.Empty
			// default.
			data.buffIcon					= field[n++];
			data.buffMoney					= int.Parse(field[n++]);
			data.buffCash					= int.Parse(field[n++]);
			data.buffEffect					= int.Parse(field[n++]);
			data.buffToolTipStringID		= int.Parse(field[n++]);
			// A duplicate buffID makes Dictionary.Add throw, which stops the load.
			this.dicData.Add(data.buffID, data);
		}
		tb.Close();
		return true;
	}

	static public		HomerunBuffItemData		GetData(int uID)
	{
		HomerunBuffItemData data = null;
		// Here the error message names the missing key as a buff rather than as data.
		if (!Singleton<HomerunBuffItemTBL>.Inst.dicData.TryGetValue(uID, out data))
			Debug.LogErrorFormat("[TBL] {0} : buff({1}) is not exists!", Singleton<HomerunBuffItemTBL>.Inst.ToString(), uID);
		return data;
	}

}

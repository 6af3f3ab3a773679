/*
 * Loads one row per uID from the tuning value table. Each row has five value/k column pairs, and
 * only the smallest and largest positive values are kept. k is parsed, which still rejects
 * malformed text, and then discarded.
 */
using UnityEngine;
using System.Collections.Generic;

public class EquipTuningValueData
{
	public	int			uID;

	public	int			min			{ get; private set; }
	public	int			max			{ get; private set; }

	/// <summary>
	/// This is true when every positive value was the same. It is also true when none was positive,
	/// because both stay 0.
	/// </summary>
	public	bool		isEqurls	{ get { return this.min == this.max; } }
	/// <summary>
	/// This is false unless at least one positive value went through Set.
	/// </summary>
	public	bool		isValid		{ get { return 0 < this.min && 0 < this.max; } }

    public EquipTuningValueData()
    {
    }

    public	void		Set(int value)
    {
		if (0 < value)
        {
			// Zero means unset. For values 0, 30, 10, 30 and 0 the result is min 10 and max 30.
			this.min	= this.min == 0 || value < this.min ? value : this.min;
			this.max	= this.max == 0 || this.max < value ? value : this.max;
        }
    }
}

public class EquipTuningValueTBL : Singleton<EquipTuningValueTBL>, ITable 
{
	Dictionary<int, EquipTuningValueData>		dicData = null;

    public EquipTuningValueTBL()
    {
        this.dicData = new Dictionary<int, EquipTuningValueData>();
    }

	public	override string			ToString()
    {
        return string.Format("EquipTuningValueTBL({0})", this.dicData.Count);
    }

	public	virtual bool			Initialize()
	{
		string		path		= "TBL";
		string		file		= "EquipTuningValueTBL";
		return this.LoadData(path, file);
	}

	public	virtual void			Destroy()
    {
        this.dicData.Clear();
    }

	virtual protected bool			LoadData(string path, string file)
	{
		TableReader tb = new TableReader();
		if (!tb.Open(path, file, false))
			return false;

		string[] field;
		while (tb.ReadLine(out field))
		{
			EquipTuningValueData data	= new EquipTuningValueData();
			int n						= 0;
			int value					= 0;
			int k						= 0;

			data.uID					= int.Parse(field[n++]);

			for(int i=0; i<5; ++i)
			{
				value						= int.Parse(field[n++]);
				k							= int.Parse(field[n++]);
				data.Set(value);
			}

			// Dictionary.Add throws ArgumentException on a duplicate uID.
			this.dicData.Add(data.uID, data);
		}
		tb.Close();
		return true;
    }

    static public EquipTuningValueData GetData(int _uID)
    {
        EquipTuningValueData data = null;

		// An empty table returns null without logging. A missing uID in a loaded table logs an
		// error.
		if(Singleton<EquipTuningValueTBL>.Inst.dicData.Count <= 0)
		{
			return null;
		}

        if (!Singleton<EquipTuningValueTBL>.Inst.dicData.TryGetValue(_uID, out data))
            Debug.LogErrorFormat("[TBL] {0} : data({1}) is not exists!", Singleton<EquipTuningValueTBL>.Inst.ToString(), _uID);
        return data;
    }
}

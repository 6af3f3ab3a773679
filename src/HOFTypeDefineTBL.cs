/*
 * Loads the HOF type definitions into a dictionary keyed by Type. Each entry holds a name string
 * ID and an extended name string ID, and the whole dictionary is returned to callers.
 */
using UnityEngine;
using System.Collections.Generic;

public class HOFTypeDefineData
{
    public int Type;
    public int NameStringID;
    public int NameExStringID;
}

public class HOFTypeDefineTBL : Singleton<HOFTypeDefineTBL>, ITable 
{
    Dictionary<int, HOFTypeDefineData>		dicData = new Dictionary<int, HOFTypeDefineData>();

    public override string ToString()
    {
        return string.Format("HOFTypeDefineTBL({0})", this.dicData.Count);
    }

    public virtual bool	Initialize()
    {
        string	path	= "TBL";
        string	file	= "HOFTypeDefineTBL";
        return this.LoadData(path, file);
    }

    public virtual void	Destroy() { this.dicData.Clear(); }

    virtual protected bool	LoadData(string path, string file)
    {
        TableReader tb = new TableReader();
        if (!tb.Open(path, file, false))
            return false;

        string[] field;
        while (tb.ReadLine(out field))
        {
            HOFTypeDefineData data = new HOFTypeDefineData();
            int n = 0;
            data.Type				= int.Parse(field[n++]);
            // The second column is skipped and not stored.
            n++;
            data.NameStringID		= int.Parse(field[n++]);
            data.NameExStringID		= int.Parse(field[n++]);
            // A duplicate Type makes Dictionary.Add throw, which stops the load.
            this.dicData.Add(data.Type, data);
        }

        tb.Close();

        return true;
    }

    static public Dictionary<int, HOFTypeDefineData>		GetDataList()
    {
        // This returns the live dictionary rather than a copy, so changes a caller makes alter the
        // table itself.
        return Singleton<HOFTypeDefineTBL>.Inst.dicData;
    }
}

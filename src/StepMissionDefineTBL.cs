/*
 * Loads one definition row per step mission into a public dictionary keyed by nStepMissionID, and
 * serves rows by ID through GetData. Most columns are read as bytes, so each of those cells must
 * hold a value from 0 to 255. Initialize fills the table and Destroy clears it.
 */
using System.Collections.Generic;
using UnityEngine;

public class StepMissionDefineDate
{
    public int nStepMissionID;
    public byte btUserType;

    public int nameID;
	public int descID;
	
	public byte btEndDayLength;
    public byte btStartEnchant;
    public byte btStartLevel;
	public byte btRecharter;	
	public byte IsTrade; 	
	public byte IsStartEnable;
}

public class StepMissionDefineTBL : Singleton<StepMissionDefineTBL>, ITable
{
	/// <summary>
	/// Public, so other code can read or change entries directly and skip GetData's logging.
	/// </summary>
	public Dictionary<int, StepMissionDefineDate> noData;

	public StepMissionDefineTBL()
	{
		noData = new Dictionary<int, StepMissionDefineDate>();
	}

    public override string ToString()
    {
        return string.Format("{0}({1})", GetType().Name, noData.Count);
    }

	public bool Initialize()
	{
		return LoadData("TBL", GetType().Name);
	}

	public void Destroy()
	{
		noData.Clear();
	}

	private bool LoadData(string path, string file)
	{
		TableReader reader = new TableReader();
		if (false == reader.Open(path, file)) { return false; }

		string[] token;
		while (reader.ReadLine(out token))
		{
			int idx = 0;

            StepMissionDefineDate data = new StepMissionDefineDate();
            {
                data.nStepMissionID = int.Parse(token[idx++]);
				// byte.Parse throws on values outside 0 to 255 or on non-numeric text, which
				// aborts the load.
				data.btUserType = byte.Parse(token[idx++]);
				
				data.nameID = int.Parse(token[idx++]);
				data.descID = int.Parse(token[idx++]);

				data.btEndDayLength = byte.Parse(token[idx++]);
				
				data.btStartEnchant = byte.Parse(token[idx++]);
				data.btStartLevel = byte.Parse(token[idx++]);
				data.btRecharter = byte.Parse(token[idx++]);
				data.IsTrade = byte.Parse(token[idx++]);
				data.IsStartEnable = byte.Parse(token[idx++]);
            }

            // Each mission ID may appear only once; a repeat makes Add throw.
            noData.Add(data.nStepMissionID, data);
		}

		reader.Close();
		return true;
	}

	public static StepMissionDefineDate GetData(int uID)
	{
        StepMissionDefineDate data = null;
		if (false == Inst.noData.TryGetValue(uID, out data))
		{
			// An unknown ID logs an error and returns null.
			Debug.LogErrorFormat("[TBL] {0} : data({1}) is not exists!", Inst.ToString(), uID);
		}
		return data;
	}
}

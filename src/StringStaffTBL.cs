/*
 * Serves the staff string table from a shared instance. Initialize loads TBL/StringStaffTBL into a
 * private StringList, Destroy clears it, and the static GetData and GetString read it through
 * Inst. With logging off in that StringList, an unknown ID gives null from GetData and
 * string.Empty from GetString, both without an error message.
 */
using UnityEngine;
using System.Collections.Generic;

//====================================================================================================
// Summary   : 
//====================================================================================================
public class StringStaffTBL : Singleton<StringStaffTBL>, ITable
{
	//------------------------------------------------------------------------
	// List
	//------------------------------------------------------------------------
	private StringList lstString = new StringList("StringStaffTBL");


	//------------------------------------------------------------------------
	// Debug
	//------------------------------------------------------------------------
	public override string ToString()
	{
		return lstString.ToString();
	}


	//------------------------------------------------------------------------
	// Function
	//------------------------------------------------------------------------
	public bool Initialize()
	{
        return lstString.Load("TBL", "StringStaffTBL", false);
    }

	public void Destroy()
	{
		lstString.Clear();
	}

	public static StringData GetData(int stringID)
	{
		return Inst.lstString.GetData(stringID);
	}

    public static string GetString(int stringID, int contryType = (int)GameSetting.LANGUAGE.KOR)
	{
		return Inst.lstString.GetString(stringID, contryType);
	}
}

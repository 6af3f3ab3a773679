/*
 * Defines StringData, one row of per-language text indexed by the LANGUAGE enum, and StringTBL,
 * the shared instance that loads TBL/StringTBL into a StringList and serves text by ID. Only
 * GetString is exposed statically here; an unknown ID returns string.Empty without a log because
 * the list is built with logging off.
 */
using UnityEngine;

//====================================================================================================
// Summary   : 스트링 TBL
//====================================================================================================
public class StringData
{
    public int          stringID;
    /// <summary>
    /// Sized by LANGUAGE.ALL, so each enum value below ALL has a slot; slots whose cell was empty
    /// in the table stay null.
    /// </summary>
    public string[]     szString = new string[(int)GameSetting.LANGUAGE.ALL];

	public string GetString(int conuntryType = (int)GameSetting.LANGUAGE.KOR)
	{
		// No range check: an index outside 0 to ALL-1 throws IndexOutOfRangeException.
		return szString[conuntryType];
	}
}

public class StringTBL : Singleton<StringTBL>, ITable
{
	//------------------------------------------------------------------------
	// Variable
	//------------------------------------------------------------------------
	// 리스트
	private StringList lstString = new StringList("StringTBL");

	//------------------------------------------------------------------------
	// Debug
	//------------------------------------------------------------------------
	public override string ToString()
	{
		return lstString.ToString();
	}

	//------------------------------------------------------------------------
	// Interface
	//------------------------------------------------------------------------
	public bool Initialize()
	{
        return lstString.Load("TBL", "StringTBL", false);
    }

	public void Destroy()
	{
        lstString.Clear();
    }
    public static string GetString(int stringID, int contryType = (int)GameSetting.LANGUAGE.KOR)
	{
		return Inst.lstString.GetString(stringID, contryType);
	}
}

/*
 * Serves the player string table from a shared instance. Initialize loads TBL/StringPlayerTBL into
 * a private StringList, Destroy clears it, and the static GetData and GetString forward to that
 * list through Inst. Lookups made before Initialize find nothing, and because the list is built
 * with logging off, a missing ID quietly returns string.Empty.
 */
using UnityEngine;
using System.Collections.Generic;

//====================================================================================================
// Summary   : 
//====================================================================================================
public class StringPlayerTBL : Singleton<StringPlayerTBL>, ITable
{
    //------------------------------------------------------------------------
    // List
    //------------------------------------------------------------------------
    private StringList lstString = new StringList("StringPlayerTBL");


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
        return lstString.Load("TBL", "StringPlayerTBL", false);
    }

    public void Destroy()
    {
        lstString.Clear();
    }

    public static StringData GetData(int stringID)
    {
        // Returns null for an unknown ID and writes no log.
        return Inst.lstString.GetData(stringID);
    }

    public static string GetString(int stringID, int contryType = (int)GameSetting.LANGUAGE.KOR)
    {
        return Inst.lstString.GetString(stringID, contryType);
    }
}

/*
 * Resolves app text by ID. It looks in StringTBL first and, when that gives null or empty, falls
 * back to the local AppStringTBL list loaded by Initialize.
 */
using UnityEngine;

public class AppString : Singleton<AppString>
{
    StringList lstString = new StringList("AppStringTBL", false);

    // static interface method
    static public bool Initialize()
    {
        // Clears the list, then loads the table. A failed load is logged and reported as false.
        Singleton<AppString>.Inst.lstString.Clear();

        if (!Singleton<AppString>.Inst.lstString.Load("AppStringTBL", true))
        {
            Debug.LogError("[TBL] AppStringTBL load failed!");
            return false;
        }

        Debug.LogFormat("[TBL] Table load complete! : {0}", Singleton<AppString>.Inst.lstString.ToString());
        return true;
    }

    static public void Destroy()
    {
        Singleton<AppString>.Inst.lstString.Clear();
    }

    // get string
    static public string GetString(int stringID, int contryType = 0)
    {
        string retStr = StringTBL.GetString(stringID, contryType);
        if (string.IsNullOrEmpty(retStr))
        {
            retStr = Singleton<AppString>.Inst.lstString.GetString(stringID, contryType);
        }

        return retStr;
    }
    static public string GetPlayerString(int stringID, int contryType = 0)
    {
        // Player strings come only from StringPlayerTBL, with no fallback to the local list.
        return StringPlayerTBL.GetString(stringID, contryType);
    }
}

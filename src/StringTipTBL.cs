/*
 * Loads tip strings into a list, one StringTipData per row with a guide number and text per
 * language, and returns a random tip in a chosen language. GetRandomTip picks an index through
 * TryGetRandom and, when the list is empty, logs an error and returns string.Empty. Initialize
 * must run before any tip is requested.
 */
using UnityEngine;
using System.Collections.Generic;

//====================================================================================================
// Summary   : Tip 스트링 TBL
//====================================================================================================
public class StringTipData
{
    public int      guideNum;
    public string[] szString = new string[(int)GameSetting.LANGUAGE.ALL];
}

public class StringTipTBL : Singleton<StringTipTBL>, ITable
{
    //------------------------------------------------------------------------
    // Variable
    //------------------------------------------------------------------------
    // 리스트 변수
    private List<StringTipData> lstData;

    public StringTipTBL()
    {
        lstData = new List<StringTipData>();
    }

    //------------------------------------------------------------------------
    // Debug
    //------------------------------------------------------------------------
    public override string ToString()
    {
        return string.Format("StringTipTBL({0})", lstData.Count);
    }

    //------------------------------------------------------------------------
    // Function
    //------------------------------------------------------------------------
    public bool Initialize()
    {
        return LoadData("TBL", "StringTipTBL");
    }

    public void Destroy()
    {
        lstData.Clear();
    }

    bool LoadData(string path, string file)
    {
        TableReader tr = new TableReader();
        // Returns false only when the open fails; a non-numeric guide number makes int.Parse
        // throw.
        if (false == tr.Open(path, file))
            return false;

        string[] dataArray;
        while (tr.ReadLine(out dataArray))
        {
            StringTipData data = new StringTipData();
            int i = 0;

            // Column order here is number, Korean, English, Chinese, Spanish, Japanese, which
            // differs from StringList's order; text is stored as read, without newline
            // replacement.
            data.guideNum = int.Parse(dataArray[i++]);
            data.szString[(int)GameSetting.LANGUAGE.KOR] = dataArray[i++];
            data.szString[(int)GameSetting.LANGUAGE.ENG] = dataArray[i++];
            data.szString[(int)GameSetting.LANGUAGE.CHI] = dataArray[i++];
            data.szString[(int)GameSetting.LANGUAGE.SPA] = dataArray[i++];
            data.szString[(int)GameSetting.LANGUAGE.JPN] = dataArray[i++];
            lstData.Add(data);
        }
        tr.Close();
        return true;
    }

    private bool TryGetRandom(out StringTipData data)
    {
        // Random.Range with int arguments excludes the upper bound, so with 4 tips the index is 0
        // to 3; with no tips it returns 0, which fails the check below.
        int randIndex = UnityEngine.Random.Range(0, lstData.Count);
        if (randIndex < lstData.Count)
        {
            data = lstData[randIndex];
            return true;
        }

        data = null;
        return false;
    }

    public static string GetRandomTip(int countryType = 0)
    {
        StringTipData sData = null;
        if (Inst.TryGetRandom(out sData))
            return sData.szString[countryType];

        Debug.LogErrorFormat("[TBL] {0} : data({1},{2}) is not exists!", Inst.ToString(), "random", countryType);
        return string.Empty;
    }
}

/*
 * Loads a localized string table into a dictionary keyed by string ID and answers lookups by ID
 * and language. Load opens a TableReader and hands it to LoadData, which parses each row into a
 * StringData, cleans each language cell through SetReplaceName and adds the row to dicData.
 * GetData and GetString only read dicData, so they find nothing until Load has run, and Clear
 * empties it so it can be loaded again.
 */
using UnityEngine;
using System.Collections.Generic;

//====================================================================================================
// Summary   : 
//====================================================================================================
public class StringList
{
    //------------------------------------------------------------------------
    // Property
    //------------------------------------------------------------------------
    public string tblName { get; private set; }
    /// <summary>
    /// When true, GetString logs an error for a missing ID; the constructor defaults it to false,
    /// so misses are silent unless asked for.
    /// </summary>
    public bool logView { get; private set; }

    public Dictionary<int, StringData> dicData { get; private set; }


    //------------------------------------------------------------------------
    // Constructor
    //------------------------------------------------------------------------
    public StringList(string name, bool log = false)
    {
        tblName = name;
        logView = log;

        dicData = new Dictionary<int, StringData>();
    }
    

    //------------------------------------------------------------------------
    // Debug
    //------------------------------------------------------------------------
    public override string ToString()
    {
        return string.Format("{0}({1})", tblName, dicData.Count);
    }


    //------------------------------------------------------------------------
    // Function
    //------------------------------------------------------------------------
    public bool Load(string path, bool res)
    {
        var tr = new TableReader();
        // Load returns false only when the reader cannot open the table; once it opens, LoadData
        // always reports true.
        if (false == tr.Open(path, res))
            return false;

        return LoadData(tr);
    }

    public bool Load(string path, string file, bool res)
    {
        var tr = new TableReader();
        if (false == tr.Open(path, file, res))
            return false;

        return LoadData(tr);
    }

    public void Clear()
    {
        dicData.Clear();
    }

    bool LoadData(TableReader tr)
    {
        string[] dataArray;
        while (tr.ReadLine(out dataArray))
        {
            StringData data = new StringData();
            int i = 0;

            // Column order is fixed as ID, Korean, English, Spanish, Japanese, Chinese, so a row
            // needs at least six cells or indexing throws; a non-numeric ID makes int.Parse throw.
            data.stringID = int.Parse(dataArray[i++]);
            SetReplaceName(ref data, GameSetting.LANGUAGE.KOR, dataArray[i++]);
            SetReplaceName(ref data, GameSetting.LANGUAGE.ENG, dataArray[i++]);
            SetReplaceName(ref data, GameSetting.LANGUAGE.SPA, dataArray[i++]);
            SetReplaceName(ref data, GameSetting.LANGUAGE.JPN, dataArray[i++]);
            SetReplaceName(ref data, GameSetting.LANGUAGE.CHI, dataArray[i++]);

            // IDs must be unique; a repeated ID makes Dictionary.Add throw ArgumentException out
            // of Load.
            dicData.Add(data.stringID, data);
        }
        tr.Close();
        return true;
    }

    void SetReplaceName(ref StringData data, GameSetting.LANGUAGE type, string currName)
    {
        // An empty cell is skipped and that language's slot stays null, so GetString can return
        // null for an ID that exists.
        if (null != data && string.Empty != currName)
        {
            //<br>문자열을 유니코드 변환해서 [줄바꿈]형식으로 바꿈
            data.szString[(int)type] = currName.Replace(@"\n", System.Environment.NewLine);
            //, 문자열 다음 공백 제거 때문에 춘가
            data.szString[(int)type] = data.szString[(int)type].Replace("，", ", ");
        }
    }

    public StringData GetData(int stringID)
    {
        StringData data = null;
        if (true == dicData.TryGetValue(stringID, out data))
            return data;
        return null;
    }

    /// <summary>
    /// Unknown IDs yield string.Empty; the language index goes straight into the StringData array,
    /// so it must lie inside that array or the lookup throws.
    /// </summary>
    public string GetString(int stringID, int contryType = (int)GameSetting.LANGUAGE.KOR)
    {
        StringData data = null;
        if (true == dicData.TryGetValue(stringID, out data))
            return data.GetString(contryType);

        if (true == logView)
            Debug.LogErrorFormat("[TBL] {0} : data({1},{2}) is not exists!", this.ToString(), stringID, contryType);
        return string.Empty;
    }
}

/*
 * Loads guide page entries, each with an image name and five description strings, into a
 * dictionary keyed by page number and guide number packed into one integer. GetData rebuilds the
 * same key for a lookup and logs an error and returns null when the entry is absent. Initialize
 * must run first, and Destroy clears the entries.
 */
using System.Collections.Generic;
using UnityEngine;

public class StringGuideData
{
    public int pageNum;
    public int guideNum;
    public bool isActive;
    public string guideIMG;

    /// <summary>
    /// Each entry gets its own five-slot array.
    /// </summary>
    public string[] szDesc = new string[5];

    public int uniqueKey
    {
        get { return MakeKey(pageNum, guideNum); }
    }
    
    public static int MakeKey(int pageNum, int guideNum)
    {
        // Page is shifted 16 bits above guide with no masking: page 2 and guide 3 give 131075. A
        // guide number of 65536 or more spills into the page bits.
        return pageNum << 16 | guideNum;
    }
}

public class StringGuideTBL : Singleton<StringGuideTBL>, ITable
{
    private Dictionary<int, StringGuideData> dicData;

    public StringGuideTBL()
    {
        dicData = new Dictionary<int, StringGuideData>();
    }

    public override string ToString()
    {
        return string.Format("{0}({1})", GetType().Name, dicData.Count);
    }
    
    public bool Initialize()
    {
        return LoadData("TBL", GetType().Name);
    }

    public void Destroy()
    {
        dicData.Clear();
    }

    private bool LoadData(string path, string file)
    {
        TableReader reader = new TableReader();
        if (false == reader.Open(path, file)) { return false; }

        string[] token;
        while (reader.ReadLine(out token))
        {
            StringGuideData data = new StringGuideData();

            int idx = 0;
            {
                data.pageNum = int.Parse(token[idx++]);
                data.guideNum = int.Parse(token[idx++]);
                // Only positive values count as active; 0 or a negative value is inactive.
                data.isActive = 0 < int.Parse(token[idx++]) ? true : false;
                data.guideIMG = (token[idx++]);
                data.szDesc[0] = token[idx++];
                data.szDesc[1] = token[idx++];
                // The third description column goes to slot 4 and the next two go to slots 2 and
                // 3, so the array order differs from the column order.
                data.szDesc[4] = token[idx++];
                data.szDesc[2] = token[idx++];
                data.szDesc[3] = token[idx++];
            }

            // A repeated page and guide pair makes Add throw.
            dicData.Add(data.uniqueKey, data);
        }

        reader.Close();
        return true;
    }

    public static StringGuideData GetData(int pageNo, int guideNum)
    {        
        int key = StringGuideData.MakeKey(pageNo, guideNum);

        StringGuideData data = null;
        if (false == Inst.dicData.TryGetValue(key, out data))
        {
            Debug.LogErrorFormat("[TBL] {0} : data({1},{2}) is not exists!", Inst.ToString(), pageNo, guideNum);
        }
        return data;
    }
}

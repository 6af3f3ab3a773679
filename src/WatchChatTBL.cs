/*
 * Loads chat rows of id, name and text into a singleton. Each row is indexed by uID for GetData
 * and also kept in file order in lstChatIDs. The two list getters return that same list instance,
 * so any change a caller makes to it changes the table's contents.
 */
using System.Collections.Generic;

public class WatchChatData
{
	public int uID;
    public string name;
    public string text;
}

public class WatchChatTBL : Singleton<WatchChatTBL>, ITable {
	Dictionary<int, WatchChatData> dicData;

	public WatchChatTBL() {
		dicData = new Dictionary<int, WatchChatData>();
		lstChatIDs = new List<WatchChatData>();
	}

    public List<WatchChatData> lstChatIDs { get; private set; }

	public string ToString() {
		// The label is a fixed string rather than the type name.
		return System.String.Format("VersusChatTBL({0})", dicData.Count);
	}

	public bool Initialize() {
		return LoadData("TBL", "WatchChatTBL");
	}

	public void Destroy() {
		dicData.Clear();
		lstChatIDs.Clear();
	}

    bool LoadData(string path, string file)
    {
        TableReader tr = new TableReader();
        if (tr.Open(path, file) == false) return false;

        string[] str;
        while (tr.ReadLine(out str))
        {
            WatchChatData data = new WatchChatData();

            int i = 0;
            data.uID = System.Int32.Parse(str[i++]);
            data.name = str[i++];
            data.text = str[i++];

            // The dictionary add comes first, so a repeated uID throws before the row reaches
            // lstChatIDs.
            dicData.Add(data.uID, data);
            lstChatIDs.Add(data);
        }

        tr.Close();
        return true;
    }

    /// <summary>
    /// After logging, returns null when nID is not loaded.
    /// </summary>
    public static WatchChatData GetData(int nID)
    {
        WatchChatData data = null;
        if (Singleton<WatchChatTBL>.Inst.dicData.TryGetValue(nID, out data) == false)
        {
            UnityEngine.Debug.LogErrorFormat("[TBL] {0} : uID({1}) is not exists!", Singleton<WatchChatTBL>.Inst.ToString(), nID);
        }
        return data;
    }

	public static List<WatchChatData> GetAllChatID()
	{
		return Singleton<WatchChatTBL>.Inst.lstChatIDs;
	}
	
	public static List<WatchChatData> GetListDatas() 
	{
		return Singleton<WatchChatTBL>.Inst.lstChatIDs;
	}
}

/*
 * Loads monthly charge product rows from ChargeMonthTBL into a dictionary keyed by UID and serves
 * lookups through the static GetData. Initialize must run first, and Destroy clears the
 * dictionary.
 */
using System.Collections.Generic;

public class ChargeMonthData
{
    public int order;
    public int UID;
    public int itemName;
    public int desc;
    public string itemIcon = string.Empty;
}

public class ChargeMonthTBL : Singleton<ChargeMonthTBL>, ITable
{
    private Dictionary<int, ChargeMonthData> dicData;

    public ChargeMonthTBL()
    {
        dicData = new Dictionary<int, ChargeMonthData>();
    }

    public override string ToString()
    {
        return string.Format("ChargeMonthTBL({0})", dicData.Count);
    }

    public bool Initialize()
    {
        return LoadData("TBL", "ChargeMonthTBL");
    }

    public void Destroy()
    {
        dicData.Clear();
    }

    /// <summary>
    /// Columns are order, UID, itemName, desc and itemIcon. Dictionary.Add throws on a repeated
    /// UID, so each UID may appear on only one line.
    /// </summary>
    bool LoadData(string path, string file)
    {
        TableReader T = new TableReader();

        if (!T.Open(path, file, false))
            return false;

        while (T.ReadLine(out string[] data))
        {
            ChargeMonthData tblData = new ChargeMonthData();
            int index 				= 0;

            tblData.order 			= int.Parse(data[index++]);
            tblData.UID 			= int.Parse(data[index++]);
            tblData.itemName 		= int.Parse(data[index++]);
            tblData.desc 			= int.Parse(data[index++]);
            tblData.itemIcon 		= data[index++];

            dicData.Add(tblData.UID, tblData);
        }

        T.Close();

        return true;
    }

    /// <summary>
    /// UID로 상품 정보 조회
    /// </summary>
    public static ChargeMonthData GetData(int UID)
    {
        // On a miss TryGetValue leaves the out value null, so an unknown UID returns null instead
        // of throwing.
        ChargeMonthData tmpVariable = null;
        Inst.dicData.TryGetValue(UID, out tmpVariable);
        return tmpVariable;
    }
}

using System.Collections.Generic;
using UnityEngine;

/// <summary> 아이템 교환 테이블 데이터 </summary>
public class ItemExchangeTBLData
{
    /// <summary> 유니크 키 </summary>
    public int      nUID;
    /// <summary> 교환 카테고리(0: 스몰 아이템) </summary>
    public int      nExchangeCategory;
    /// <summary> 교환하는 아이템 유니크 </summary>
    public int      nExchangeItemUID;
    /// <summary> 재료 아이템 유니크 </summary>
    public int[]    nMaterialItemUID    = new int[3];
    /// <summary> 재료 아이템 개수 </summary>
    public int[]    nMaterialItemValue  = new int[3];
    /// <summary> 가격 구매 타입 (1=캐쉬 ,2=골드 , 3=포인트 ) </summary>
    public int      nMoneyType;
    /// <summary> 구매 가격 </summary>
    public int      nPrice;
    /// <summary> 최대 교환 횟수 (0이면무한) </summary>
    public int      nMax;
}

/// <summary> 아이템 교환 테이블 </summary>
public class ItemExchangeTBL : Singleton<ItemExchangeTBL>, ITable
{
    /// <summary>
    /// This is initialised at the field rather than in a constructor, and unlike the other tables
    /// it has no constructor.
    /// </summary>
    Dictionary<int, ItemExchangeTBLData>  dicData = new Dictionary<int, ItemExchangeTBLData>();

    public string ToString() { return string.Format("ItemExchangeTBL({0})", dicData.Count); }

    public bool Initialize()
    {
        return LoadData("TBL", "ItemExchangeTBL");
    }

    public void Destroy()
    {
        dicData.Clear();
    }
        
    bool LoadData(string path, string file)
    {
        TableReader reader = new TableReader();
        if (!reader.Open(path, file, false))
            return false;

        string[] lines;
        while (reader.ReadLine(out lines))
        {
            ItemExchangeTBLData data = new ItemExchangeTBLData();
            int index = 0;

            data.nUID               = int.Parse(lines[index++]);
            data.nExchangeCategory  = int.Parse(lines[index++]);
            data.nExchangeItemUID   = int.Parse(lines[index++]);
            // Material UID and count columns are interleaved in pairs, one pair per material slot,
            // and there are three slots. That makes 3 + 6 + 3 = 12 columns per row.
            for (int idx = 0; idx < data.nMaterialItemUID.Length; idx++)
            {
                data.nMaterialItemUID[idx] = int.Parse(lines[index++]);
                data.nMaterialItemValue[idx] = int.Parse(lines[index++]);
            }
            data.nMoneyType         = int.Parse(lines[index++]);
            data.nPrice             = int.Parse(lines[index++]);
            data.nMax               = int.Parse(lines[index++]);

            // A duplicate nUID throws during load.
            dicData.Add( data.nUID, data );
        }
        reader.Close();

        return true;
    }

    /// <summary> 전체 데이터 가져오기 </summary>
    public static Dictionary<int, ItemExchangeTBLData> GetData()
    {
        // This returns the live dictionary, so callers must not change it.
        return Singleton<ItemExchangeTBL>.Inst.dicData;
    }

    /// <summary> 특정 아이템 검색 </summary>
    public static ItemExchangeTBLData GetData(int uID)
    {
        ItemExchangeTBLData data = null;
        if (!Singleton<ItemExchangeTBL>.Inst.dicData.TryGetValue(uID, out data))
        {
            Debug.LogErrorFormat("[TBL] {0} : data({1}) is not exists!", Singleton<ItemExchangeTBL>.Inst.ToString(), uID);
        }
        // Returns null when the uID is missing, after logging an error.
        return data;
    }
}

/*
 * Loads rows that map an inclusive value range to five grade flags and to gold and cash costs. It
 * then answers range lookups: the raw row, the lowest and highest flagged grade as letters, and
 * the two costs. All three lookups scan the whole list and keep the last matching row, so when
 * ranges overlap the later row in the file wins.
 */
using UnityEngine;
using System.Collections.Generic;

public class itemMixGuaranteed
{
    public int minvalue;
    public int maxvalue;
    /// <summary>
    /// One flag per grade index 0 to 4, which convertGrade turns into C, B, A, S and SS.
    /// </summary>
    public bool[] grade = new bool[5];
    public int costGold;
    public int costCash;
}
public class ItemMixTBL : Singleton<ItemMixTBL>, ITable
{
    List<itemMixGuaranteed> listData;

    public ItemMixTBL()
    {
        listData = new List<itemMixGuaranteed>();
    }

    public string ToString() { return string.Format("ItemMixTBL({0})", listData.Count); }

    public bool Initialize()
    {
        return LoadData("TBL", "ItemMixTBL");
    }

    public void Destroy()
    {
        listData.Clear();
    }


    bool LoadData(string path, string file)
    {
        TableReader reader = new TableReader();
        if (!reader.Open(path, file, false))
            return false;

        string[] lines;
        while (reader.ReadLine(out lines))
        {
            itemMixGuaranteed data = new itemMixGuaranteed();
            int index = 0;

            data.minvalue = int.Parse(lines[index++]);
            data.maxvalue = int.Parse(lines[index++]);
            for(int i = 0; i < 5; i++)
            {
                // A flag is set only when the column's number is greater than 1, so both 0 and 1
                // leave it false.
                data.grade[i] = int.Parse(lines[index++]) > 1 ? true : false;
            }
            data.costGold = int.Parse(lines[index++]);
            data.costCash = int.Parse(lines[index++]);

            listData.Add(data);
        }
        reader.Close();

        return true;
    }

    public static itemMixGuaranteed GetData(int value)
    {
        itemMixGuaranteed data = null;
        // There is no break on a match: the loop runs to the end, and the method returns null if
        // no range contains value.
        for(int i = 0; i < Singleton<ItemMixTBL>.Inst.listData.Count; i++)
        {
            itemMixGuaranteed item = Singleton<ItemMixTBL>.Inst.listData[i];
            if(item.minvalue <= value && value <=  item.maxvalue)
            {
                data = item;
            }

        }
        return data;
    }

    public static void GetMixGuaranteed(int value , out string stMingrade , out string stMaxgrade)
    {
        int mingrade = 0 , maxgrade = 0;
        stMingrade = string.Empty;
        stMaxgrade = string.Empty;

        int length = Singleton<ItemMixTBL>.Inst.listData.Count;
        // With an empty table both outputs stay empty strings rather than grade letters.
        if(length == 0)
        {
            Debug.LogErrorFormat("[TBL] {0} : GetMixGuaranteed  is not exists!", Singleton<ItemMixTBL>.Inst.ToString());
            return ;
        }
        itemMixGuaranteed data = null;
        for(int i = 0; i < length; i++)
        {
            itemMixGuaranteed item = Singleton<ItemMixTBL>.Inst.listData[i];
            if(item.minvalue <= value && value <=  item.maxvalue)
            {
                data = item;
            }
        }
        if(data !=  null)
        {
            // The forward scan finds the lowest set flag and the backward scan the highest. Flags
            // [false, true, true, false, false] give mingrade 1 and maxgrade 2, shown as "B" and
            // "A".
            for(int i=0; i< data.grade.Length; i++ )
            {
                if(data.grade[i] == true )
                {
                    mingrade = i;
                    break;
                }
            }

            for(int j = data.grade.Length -1; j >= 0; j--)
            {
                if(data.grade[j] == true)
                {
                    maxgrade = j;
                    break;
                }
            }
        }else
        {
            Debug.LogErrorFormat("ERROR GetMixGuaranteed  VALUE :{0}", value);
        }

        // When no row matched or no flag is set, both grades remain 0 and come out as "C".
        stMingrade = Singleton<ItemMixTBL>.Inst.convertGrade(mingrade);
        stMaxgrade = Singleton<ItemMixTBL>.Inst.convertGrade(maxgrade);
        return ;
    }

    public static void GetMixCost( int value , out int costGold , out int costCash )
    {
        costGold = 0;
        costCash = 0;
        int length = Singleton<ItemMixTBL>.Inst.listData.Count;
        // Costs are zeroed before this check, so an empty table and an unmatched value both return
        // 0 gold and 0 cash after logging.
        if(length == 0)
        {
            costGold = 0;
            costCash = 0;
            Debug.LogErrorFormat("[TBL] {0} : GetMixGuaranteed  is not exists!", Singleton<ItemMixTBL>.Inst.ToString());
            return ;
        }
        itemMixGuaranteed data = null;
        for(int i = 0; i < length; i++)
        {
            itemMixGuaranteed item = Singleton<ItemMixTBL>.Inst.listData[i];
            if(item.minvalue <= value && value <=  item.maxvalue)
            {
                data = item;
            }
        }
        if(data !=  null)
        {
             costGold = data.costGold;
             costCash = data.costCash;
        }else
        {
            Debug.LogErrorFormat("ERROR GetMixGuaranteed  VALUE :{0}", value);
        }
        return ;
    }

    /// <summary>
    /// Instance method, reached through the singleton by the static lookups.
    /// </summary>
    public string convertGrade( int grade)
    {
        switch(grade)
        {
            case 0:
                return "C";
            case 1:
                return "B";
            case 2:
                return "A";
            case 3:
                return "S";
            case 4:
                return "SS";
            // Any grade outside 0 to 4 yields "OVER".
            default:
                return "OVER";
        }
    }

}

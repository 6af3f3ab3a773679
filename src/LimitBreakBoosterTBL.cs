using System.Collections.Generic;
using UnityEngine;

/// <summary> 한계돌파 부스터 테이블 데이터 </summary>
public class LimitBreakBoosterData
{
    /// <summary> 구간(선수가지고 있는 한계돌파수치와 매칭) </summary>
    public byte breakValue;
    /// <summary> 부스터레벨(구간 마다 10레벨 까지 존재 = 10구간)</summary>
    public int boosterLv;
    /// <summary> 부스터 누적포인트 시작(min) </summary>
    public int accPointMin;
    /// <summary> 부스터누적포인트 끝(max) </summary>
    public int accPointMax;
    /// <summary> 능력치 추가 퍼센트 </summary>
    public int addParValue;

    /// <summary> 능력치 곱할 퍼센트 계산</summary>
    public float GetPersent()
    {
        // addParValue is scaled by 1e8. For example, 5000000 / 1e8 * 100 gives 5.0 percent.
        return (float)addParValue / (float)100000000 * 100.0f;
    }
}

/// <summary> 한계돌파 부스터 테이블 </summary>
public class LimitBreakBoosterTBL : Singleton<LimitBreakBoosterTBL>, ITable
{
    List<LimitBreakBoosterData> lstData;
 
    public LimitBreakBoosterTBL()
    {
        lstData = new List<LimitBreakBoosterData>();
    }

    public string ToString() { return string.Format("LimitBreakBoosterTBL({0})", lstData.Count); }

    public bool Initialize()
    {
        return LoadData("TBL", "LimitBreakBoosterTBL");
    }

    public void Destroy()
    {
        lstData.Clear();
    }

    bool LoadData(string path, string file)
    {
        TableReader reader = new TableReader();
        if (!reader.Open(path, file, false))
            return false;

        string[] lines;
        while (reader.ReadLine(out lines))
		{
            LimitBreakBoosterData data = new LimitBreakBoosterData();
			int index= 0;

            // byte.Parse throws for a breakValue above 255.
            data.breakValue = byte.Parse(lines[index++]);
            data.boosterLv = int.Parse(lines[index++]);
            data.accPointMin = int.Parse(lines[index++]);
            data.accPointMax = int.Parse(lines[index++]);
            data.addParValue = int.Parse(lines[index++]);

            lstData.Add(data);
        }
		reader.Close();

		return true;
	}

    /// <summary> 한계돌파 부스터 구하기 </summary>
    private bool TryGetData(byte breakValue, int boosterValue, out LimitBreakBoosterData data)
    {
        for(int loop = 0; loop < lstData.Count; ++loop)
        {
            LimitBreakBoosterData informData = lstData[loop];
            // The breakValue must match exactly, while the point range is inclusive on both ends.
            // The first matching row wins.
            if (informData.breakValue == breakValue &&
                informData.accPointMin <= boosterValue && informData.accPointMax >= boosterValue)
            {
                data = informData;
                return true;
            }
        }
        data = null;
        return false;
    }

    /// <summary> 한계돌파 부스터 데이터 검색 by,card data</summary>
    public static LimitBreakBoosterData GetData(byte breakValue, int boosterLv)
    {
		LimitBreakBoosterData	data= null;
		// The second argument is compared against accumulated points (accPointMin/Max), not
		// against boosterLv.
		if (!Singleton<LimitBreakBoosterTBL>.Inst.TryGetData(breakValue, boosterLv, out data))
		{
            Debug.LogErrorFormat("[TBL] {0} : data({1},{2}) is not exists!", Singleton<LimitBreakBoosterTBL>.Inst.ToString(), breakValue, boosterLv);
		}
		return data;
	}

    /// <summary> 부스터 리스트 가져오기 </summary>
    public static List<LimitBreakBoosterData>GetAllData()
    {
        // This returns the live list, not a copy.
        return Singleton<LimitBreakBoosterTBL>.Inst.lstData;
    }
}

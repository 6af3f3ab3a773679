using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 엑셀파일 <StaffTranscentTBL>을 읽어온 데이터 클래스
/// 
/// TBL/StaffTranscentTBL.csv
/// </summary>
public class StaffTranscentData
{
	public int position;
	public int kind;
	public int mainGrade;		// 메인 선수 등급
	public int mainExp;			// 메인 선수 경험치
	public int mtrlCount;		// 재료 선수 인원 수
	public int mtrlGrade;		// 재료 선수 등급
	public int mtrlExp;			// 재료 선수 경험치
	public int probability;		// 전직 확률
	public int cashCost;
	public int goldCost;
	public int mileageCost;

	public int uID
	{
		get { return MakeKey(position, kind, mtrlCount); }
	}

	/// <summary>
	/// probability is in millionths, so 500000 gives 0.5. The value passes through float, so it
	/// carries only single precision despite the double return type.
	/// </summary>
	public double percentagy
	{
		get { return (float)(probability * 0.000001); }
	}

	public static int MakeKey(int position, int kind, int mtrlCount)
	{
		// mtrlCount occupies bits 16-23 of the key, so each material count for the same position
		// and kind is a separate row; position 1, kind 2, mtrlCount 3 gives 3<<16|2<<8|1 = 197121.
		return (byte)mtrlCount << 16 | (byte)kind << 8 | (byte)position;
	}
}

/// <summary>
/// 엑셀파일 <StaffTranscentTBL>을 읽어서 Dictionary로 가지고 있는 클래스
/// 
/// TBL/StaffTranscentTBL.csv
/// </summary>
public class StaffTranscentTBL : Singleton<StaffTranscentTBL>, ITable
{
	private Dictionary<int, StaffTranscentData> dicData;
	/// <summary>
	/// Starts at 0 and is only raised during loading; Destroy does not reset it, so after Destroy
	/// and a reload it keeps the larger of the old and new maxima.
	/// </summary>
	public int materialMaxCount { get; private set; }

	public StaffTranscentTBL()
	{
		dicData = new Dictionary<int, StaffTranscentData>();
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
			StaffTranscentData data = new StaffTranscentData();

			int idx = 0;
            {
                data.position = int.Parse(token[idx++]);
                data.kind = int.Parse(token[idx++]);
                data.mainGrade = int.Parse(token[idx++]);
                data.mainExp = int.Parse(token[idx++]);
                data.mtrlCount = int.Parse(token[idx++]);
                data.mtrlGrade = int.Parse(token[idx++]);
                data.mtrlExp = int.Parse(token[idx++]);
                data.probability = int.Parse(token[idx++]);
                data.cashCost = int.Parse(token[idx++]);
                data.goldCost = int.Parse(token[idx++]);
                data.mileageCost = int.Parse(token[idx++]);
            }

			dicData.Add(data.uID, data);

			// 최대 재료 선수 인원 수
			if (materialMaxCount < data.mtrlCount)
			{
				materialMaxCount = data.mtrlCount;
			}
		}

		reader.Close();
		return true;
	}

	/// <summary>
	/// Logs and returns null when this exact material count has no row.
	/// </summary>
	public static StaffTranscentData GetData(int position, int kind, int mtrlCount)
	{		
		int uID = StaffTranscentData.MakeKey(position, kind, mtrlCount);

        StaffTranscentData data = null;
        if (false == Inst.dicData.TryGetValue(uID, out data))
        {
            Debug.LogErrorFormat("[TBL] {0} : StaffTranscent({1}, {2}, {3}) is not exists!", Inst.ToString(), position, kind, mtrlCount);
        }
        return data;
	}

	/// <summary>
	/// 해당 선수를 전직 시킬 수 있는지 여부를 반환해주는 함수 (전직 무한루프 방지용)
	/// </summary>
	/// <returns>The transcent data, or <c>null</c> if none exists.</returns>
	/// <param name="position">Position.</param>
	/// <param name="kind">Kind.</param>
	public static StaffTranscentData GetData(int position, int kind)
	{
		StaffTranscentData result = null;
		if (null != Inst.dicData)
		{
			foreach (var pair in Inst.dicData)
			{
				if (pair.Value.position == position && pair.Value.kind == kind)
				{
						return pair.Value;
				}
			}
		}
		return result;
	}

	/// <summary>
	/// 선수 전직에 사용되는 등급 가져오기
	/// </summary>
	/// <returns>The transcent enable grade.</returns>
	/// <param name="position">Position.</param>
	/// <param name="kind">Kind.</param>
	public static int GetTranscentEnableGrade(int position, int kind)
	{
		if (null != Inst.dicData)
		{
			foreach (var pair in Inst.dicData)
			{
				if (pair.Value.position == position && pair.Value.kind == kind)
				{
					return pair.Value.mainGrade;
				}
			}
		}
		return -1;
	}

	public static int GetMaterialMaxCount()
	{
		return Inst.materialMaxCount;
	}
}

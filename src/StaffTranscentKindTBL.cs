/*
 * Loads staff transition rules into a dictionary keyed by packed (position, kind, condition); each
 * row names the nextKind and whether an option turns on. GetData rebuilds that key for an exact
 * lookup. GetActiveOptionState instead walks every entry and matches only position and kind.
 * Initialize must load the table before either is used, and Destroy clears it.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 엑셀파일 <StaffTranscentKindTBL>을 읽어온 데이터 클래스
/// 
/// TBL/StaffTranscentKindTBL.csv
/// </summary>
public class StaffTranscentKindData
{
	public int position;
	public int kind;
	public int condition;
	public int nextKind;
	public int activeOption;	// 전직시에 활성화 되는 옵션 여부

	public int uID
	{
		get { return MakeKey(position, kind, condition); }
	}

	public static int MakeKey(int position, int kind, int condition)
	{
		// Each part is cut to its low byte and stacked: position 1, kind 4 and condition 2 give 2
		// << 16 | 4 << 8 | 1 = 132097.
		return (byte)condition << 16 | (byte)kind << 8 | (byte)position;
	}

    /// <summary>
    /// Any nonzero activeOption reads as true.
    /// </summary>
    public bool isActiveOption { get { return (0 == activeOption) ? false : true; } }
}

/// <summary>
/// 엑셀파일 <StaffTranscentKindTBL>을 읽어서 Dictionary로 가지고 있는 클래스
/// 
/// TBL/StaffTranscentKindTBL.csv
/// </summary>
public class StaffTranscentKindTBL : Singleton<StaffTranscentKindTBL>, ITable
{
	private Dictionary<int, StaffTranscentKindData> dicData;

	public StaffTranscentKindTBL()
	{
		dicData = new Dictionary<int, StaffTranscentKindData>();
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
			StaffTranscentKindData data = new StaffTranscentKindData();

			int idx = 0;
            {
                data.position = int.Parse(token[idx++]);
                data.kind = int.Parse(token[idx++]);

                // 0:A, 1:B, 2:C
                data.condition = int.Parse(token[idx++]);
                data.nextKind = int.Parse(token[idx++]);

                // 전직 활성화 옵션 0:비활성화(X), 1:활성화(O)
                data.activeOption = int.Parse(token[idx++]);
            }

			// Rows that pack to the same key make Add throw and stop the load.
			dicData.Add(data.uID, data);
		}

		reader.Close();
		return true;
	}

    public static StaffTranscentKindData GetData(int position, int kind, int condition)
	{		
		int uID = StaffTranscentKindData.MakeKey(position, kind, condition);

        StaffTranscentKindData data = null;
        if (false == Inst.dicData.TryGetValue(uID, out data))
        {
            // When no row exists for the triple, an error is logged and null is returned.
            Debug.LogErrorFormat("[TBL] {0} : StaffTranscentKind({1}, {2}, {3}) is not exists!", Inst.ToString(), position, kind, condition);
        }
        return data;
	}

	public static bool GetActiveOptionState(int position, int kind)
	{
		// Condition is ignored, so the result comes from the first matching entry the enumeration
		// yields. The method returns false when no row has this position and kind.
		foreach (var pair in Inst.dicData)
		{
			if (pair.Value.position == position && pair.Value.kind == kind )
				return pair.Value.isActiveOption;
		}
		return false;
	}
}

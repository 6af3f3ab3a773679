/*
 * Loads per-grade upgrade requirements (exp plus a money type and amount) into a dictionary keyed
 * by packed (position, kind, grade), and returns the row for an exact triple. LoadData and GetData
 * both build keys with StaffUpgradeData.MakeKey, so keys written and keys read agree. Initialize
 * must run before lookups, and Destroy empties the table.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 엑셀파일 <StaffUpgradeTBL>을 읽어온 데이터 클래스
/// 
/// TBL/StaffUpgradeTBL.csv
/// </summary>
public class StaffUpgradeData
{
	public int position;
	public int kind;
	public int grade;
	public int exp;
    public E_GAME_MONEY moneyType;
    public int moneyValue;

    public int uID
	{
		get { return MakeKey(position, kind, grade); }
	}

	public static int MakeKey(int position, int kind, int grade)
	{
		// Takes the low byte of each value, with grade highest: position 2, kind 1 and grade 5
		// give 5 << 16 | 1 << 8 | 2 = 327938.
		return (byte)grade << 16 | (byte)kind << 8 | (byte)position;
	}
}

/// <summary>
/// 엑셀파일 <StaffUpgradeTBL>을 읽어서 Dictionary로 가지고 있는 클래스
/// 
/// TBL/StaffUpgradeTBL.csv
/// </summary>
public class StaffUpgradeTBL : Singleton<StaffUpgradeTBL>, ITable
{
	private Dictionary<int, StaffUpgradeData> dicData;

	public StaffUpgradeTBL()
	{
		dicData = new Dictionary<int, StaffUpgradeData>();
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
			StaffUpgradeData data = new StaffUpgradeData();

			int idx = 0;
            {
                data.position = int.Parse(token[idx++]);
                data.kind = int.Parse(token[idx++]);
                data.grade = int.Parse(token[idx++]);
                data.exp = int.Parse(token[idx++]);
                // The money column is cast to E_GAME_MONEY without checking that it is a defined
                // member.
                data.moneyType = (E_GAME_MONEY)int.Parse(token[idx++]);
                data.moneyValue = int.Parse(token[idx++]);
            }

			// A repeated (position, kind, grade) triple makes Add throw.
			dicData.Add(data.uID, data);
		}

		reader.Close();
		return true;
	}

    public static StaffUpgradeData GetData(int position, int kind, int grade)
	{		
		int uID = StaffUpgradeData.MakeKey(position, kind, grade);

        StaffUpgradeData data = null;
        // An absent grade is logged and yields null, so a caller that probes past the top grade
        // must handle null.
        if (false == Inst.dicData.TryGetValue(uID, out data))
        {
            Debug.LogErrorFormat("[TBL] {0} : StaffUpgrade({1}, {2}, {3}) is not exists!", Inst.ToString(), position, kind, grade);
        }
        return data;
	}
}

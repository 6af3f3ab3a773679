/*
 * Loads training duration and cost rows into a dictionary keyed by a packed (position, kind)
 * integer, and looks them up by building the same key. StaffTrainingData.MakeKey computes the key
 * both when LoadData stores a row and when GetData reads one. Any change to the packing must keep
 * both sides identical.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 엑셀파일 <StaffTrainingTBL>을 읽어온 데이터 클래스
/// 
/// TBL/StaffTrainingTBL.csv
/// </summary>
public class StaffTrainingData
{
	public int position;
	public int kind;
	public int seconds;
    public int moneyType;
    public int moneyValue;
    public int quickMoneyType;
    public int quickMoneyValue;

    public int uID
	{
		get { return MakeKey(position, kind); }
	}

	public static int MakeKey(int position, int kind)
	{
		// Keeps only the low 8 bits of each part, with kind above position: position 3 and kind 2
		// give 2 << 8 | 3 = 515. Values over 255 wrap, so 259 packs the same as 3.
		return (byte)kind << 8 | (byte)position;
	}
}

/// <summary>
/// 엑셀파일 <StaffTrainingTBL>을 읽어서 Dictionary로 가지고 있는 클래스
/// 
/// TBL/StaffTrainingTBL.csv
/// </summary>
public class StaffTrainingTBL : Singleton<StaffTrainingTBL>, ITable
{
	private Dictionary<int, StaffTrainingData> dicData;

	public StaffTrainingTBL()
	{
		dicData = new Dictionary<int, StaffTrainingData>();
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
			StaffTrainingData data = new StaffTrainingData();

			int idx = 0;
            {
                // The file lists kind before position, the reverse of the GetData parameter order.
                data.kind = int.Parse(token[idx++]);
                data.position = int.Parse(token[idx++]);

                int trainTime = int.Parse(token[idx++]);
                // The cell is multiplied by 60, so a value of 30 becomes 1800 seconds.
                data.seconds = trainTime * 60;

                data.moneyType = int.Parse(token[idx++]);
                data.moneyValue = int.Parse(token[idx++]);

                data.quickMoneyType = int.Parse(token[idx++]);
                data.quickMoneyValue = int.Parse(token[idx++]);
            }

			// Two rows that pack to the same key make Add throw.
			dicData.Add(data.uID, data);
		}

		reader.Close();
		return true;
	}

    public static StaffTrainingData GetData(int position, int kind)
	{		
		int uID = StaffTrainingData.MakeKey(position, kind);

        StaffTrainingData data = null;
        if (false == Inst.dicData.TryGetValue(uID, out data))
        {
            // A missing combination logs an error and returns null.
            Debug.LogErrorFormat("[TBL] {0} : StaffTraining({1}, {2}) is not exists!", Inst.ToString(), position, kind);
        }
        return data;
	}
}

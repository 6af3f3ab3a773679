/*
 * Reads a single row of integers into a fixed array of 28 slots, where the column position is the
 * eHomerunDefine index. GetData returns the value in a slot as a float.
 */
using UnityEngine;

public class HomerunDefineTBL : Singleton<HomerunDefineTBL>, ITable 
{
	int [] data;

	public	HomerunDefineTBL()
	{
		data		= new int[28];
	}

	public	override	string				ToString()
	{
		return string.Format("HomerunDefineTBL({0})", this.data.Length);
	}

	public	virtual		bool				Initialize()
	{
		string		path		= "TBL";
		string		file		= "HomerunDefineTBL";
		return LoadData(path, file);
	}

	/// <summary>
	/// This does nothing, so the loaded values stay in the array after Destroy.
	/// </summary>
	public				void				Destroy()
	{
	}

	virtual protected	bool				LoadData(string path, string file)
	{
		TableReader tb = new TableReader();
		if (!tb.Open(path, file, false))
			return false;

		string[] field;
		// Only the first line is read, and any later rows are ignored.
		if (tb.ReadLine(out field))
		{
			for (int i = 0; i < field.Length; ++i)
			{
				// Columns beyond the 28th are logged and dropped. If the row has fewer columns,
				// the remaining slots stay 0.
				if (!AddData(i, int.Parse(field[i])))
				{
					Debug.LogErrorFormat("[TBL] {0} : data({1}) add failed!", Singleton<HomerunDefineTBL>.Inst.ToString(), (eHomerunDefine)i);
				}
			}
		}

		tb.Close();
		return true;
	}

	bool	AddData(int index, int value)
	{
		if (0 <= index && index < this.data.Length)
		{
			this.data[index] = value;
			return true;
		}
		return false;
	}

	static public float			GetData(eHomerunDefine type)
	{
		if (Singleton<HomerunDefineTBL>.Inst.data.Length <= (int)type)
		{
			Debug.LogErrorFormat("[TBL] {0} : type({1}) find failed!", Singleton<HomerunDefineTBL>.Inst.ToString(), type);
			return 0.0f;
		}

		// The stored integer is only widened to float, so 150 becomes 150.0f.
		return (float)Singleton<HomerunDefineTBL>.Inst.data[(int)type];
	}
}

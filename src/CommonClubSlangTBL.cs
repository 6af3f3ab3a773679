using System.Collections.Generic;

/// <summary>
/// Words masked in club texts (notices, board lines). Rows have the CommonSlangTBL layout.
/// </summary>
public class CommonClubSlangTBL : Singleton<CommonClubSlangTBL>, ITable
{
	private List<CommonSlangData> lst = new List<CommonSlangData>();

	public override string ToString()
	{
		return string.Format("CommonClubSlangTBL({0})", lst.Count);
	}

	public bool Initialize()
	{
		return LoadData("TBL", "CommonClubSlangTBL");
	}

	public void Destroy()
	{
		lst.Clear();
	}

	/// <summary>
	/// Columns: uID, word.
	/// </summary>
	bool LoadData(string path, string file)
	{
		TableReader reader = new TableReader();
		if (!reader.Open(path, file, false))
			return false;

		string[] cells;
		while (reader.ReadLine(out cells))
		{
			CommonSlangData data = new CommonSlangData();
			data.uID = int.Parse(cells[0]);
			data.value = cells[1];
			if (!string.IsNullOrEmpty(data.value))
				lst.Add(data);
		}
		reader.Close();
		return true;
	}

	/// <summary>
	/// Each listed word in text is replaced by as many '*' as it has characters. Null stays null.
	/// </summary>
	public static string ReplaceSlang(string text)
	{
		if (string.IsNullOrEmpty(text))
			return text;

		foreach (CommonSlangData data in Inst.lst)
		{
			if (text.Contains(data.value))
				text = text.Replace(data.value, new string('*', data.value.Length));
		}
		return text;
	}
}

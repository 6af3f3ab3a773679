using System.Collections.Generic;

/// <summary>
/// Names of the images a loading screen picks from at random.
/// </summary>
public class CommonLoadingImgTBL : Singleton<CommonLoadingImgTBL>, ITable
{
	private List<string> lstImage = new List<string>();
	private System.Random random = new System.Random();

	public override string ToString()
	{
		return string.Format("CommonLoadingImgTBL({0})", lstImage.Count);
	}

	public bool Initialize()
	{
		return LoadData("TBL", "CommonLoadingImgTBL");
	}

	public void Destroy()
	{
		lstImage.Clear();
	}

	/// <summary>
	/// Columns: uID, image name.
	/// </summary>
	bool LoadData(string path, string file)
	{
		TableReader reader = new TableReader();
		if (!reader.Open(path, file, false))
			return false;

		string[] cells;
		while (reader.ReadLine(out cells))
			lstImage.Add(cells[1]);
		reader.Close();
		return true;
	}

	/// <summary>
	/// string.Empty when the table is empty.
	/// </summary>
	public static string GetRandomImage()
	{
		if (Inst.lstImage.Count == 0)
			return string.Empty;
		return Inst.lstImage[Inst.random.Next(Inst.lstImage.Count)];
	}
}

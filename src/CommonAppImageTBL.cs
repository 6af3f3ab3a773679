/*
 * Loads the loading tip rows into a list in file order. Initialize must run before GetDataList,
 * which hands back that same list rather than a copy.
 */
using System.Collections.Generic;

/// <summary>
/// The loading tip images in file order (uID, sprite name, seconds shown).
/// </summary>
public class CommonAppImageTBL : Singleton<CommonAppImageTBL>
{
	List<CommonAppImageData> lstData = new List<CommonAppImageData>();

	public bool Initialize()
	{
		// Cleared first so that calling Initialize again does not add every row a second time.
		lstData.Clear();

		TableReader tr = new TableReader();
		if (tr.Open("TBL", "CommonAppImageTBL") == false)
			return false;

		string[] str;
		while (tr.ReadLine(out str))
		{
			int i = 0;
			var data = new CommonAppImageData();
			data.uID = int.Parse(str[i++]);
			data.imageName = str[i++];
			// Parsed with the invariant culture, so "2.5" gives two and a half seconds whatever
			// the device's locale.
			data.second = float.Parse(str[i++], System.Globalization.CultureInfo.InvariantCulture);
			lstData.Add(data);
		}

		tr.Close();
		return true;
	}

	public static List<CommonAppImageData> GetDataList()
	{
		return Inst.lstData;
	}
}

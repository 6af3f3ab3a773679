/*
 * Loads the staff roll table into an ordered list of rows, each with an ID, a single text and a
 * font size, and hands the whole list out through GetDataList. Rows stay in file order and are not
 * keyed by ID, so callers walk the list themselves. Initialize must run first, and Destroy clears
 * the list in place.
 */
using UnityEngine;
using System.Collections.Generic;

//====================================================================================================
// Summary   : 
//====================================================================================================
public class StringStaffrollData
{
	//------------------------------------------------------------------------
	// Member
	//------------------------------------------------------------------------
	// 스트링 ID
	public int nID;

	// 한국어 스트링
	public string szString;

	// 폰트사이즈
	public int	nFontSize;
}

/// <summary>
/// Keeps rows in the order TableReader returns them; nothing here checks for repeated IDs.
/// </summary>
public class StringStaffrollTBL : Singleton<StringStaffrollTBL>, ITable
{
	//------------------------------------------------------------------------
	// Variable
	//------------------------------------------------------------------------
	// 리스트 변수
	private List<StringStaffrollData>			lstData;


	public StringStaffrollTBL()
	{
		lstData = new List<StringStaffrollData>();
	}

	//------------------------------------------------------------------------
	// Function
	//------------------------------------------------------------------------
	public bool Initialize()
	{
        return LoadData("TBL", "StringStaffrollTBL");
	}

	public void Destroy()
	{
		lstData.Clear();
	}

	bool LoadData(string path, string file)
	{
		TableReader tr = new TableReader();
		// Opens with the two-argument overload and returns false only when the open fails; a
		// non-numeric ID or font size makes int.Parse throw.
		if (false == tr.Open(path, file))
			return false;

		string[] dataArray;
		while (tr.ReadLine(out dataArray))
		{
			StringStaffrollData data = new StringStaffrollData();
			int i = 0;

			data.nID				= int.Parse( dataArray[i++] );
			// The text is stored exactly as read, with none of the newline or comma replacement
			// StringList applies.
			data.szString			= dataArray[i++];
			data.nFontSize			= int.Parse( dataArray[i++] );
			lstData.Add(data);
		}
        tr.Close();
        return true;
	}

	//------------------------------------------------------------------------
	// Debug
	//------------------------------------------------------------------------
	public override string ToString()
	{
		return string.Format("StringStaffrollTBL({0})", lstData.Count);
	}

	//------------------------------------------------------------------------
	// Static interface
	//------------------------------------------------------------------------
	public static List<StringStaffrollData> GetDataList()
	{
		// Returns the live list, so a caller's changes alter the table for every other user.
		return Inst.lstData;
	}
}

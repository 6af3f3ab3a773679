/*
 * Loads the AIDefenseChangeConst table into a list of AIDefenseChangeData, five integer columns
 * per row, and hands the list out through the shared instance.
 */
using System.Collections.Generic;

public class AIDefenseChangeData
{
	public int position;
	public int statType;
	public bool positionMatching;
	public int inning;
	public int situationID;
}

public class AIDefenseChangeConstTBL : Singleton<AIDefenseChangeConstTBL>, ITable
{
	private List< AIDefenseChangeData > lstData;

	public AIDefenseChangeConstTBL()
	{
		lstData = new List< AIDefenseChangeData >();
	}

	public new string ToString()
	{
		return string.Format( "AIDefenseChangeConstTBL({0})", lstData.Count );
	}

	public bool Initialize()
	{
		return this.LoadData( "TBL", "AIDefenseChangeConst" );
	}

	public void Destroy()
	{
		lstData.Clear();
	}

	bool LoadData( string path, string file )
	{
		TableReader tblRead = new TableReader();
		// Returns false only when Open fails; an empty table still counts as success.
		if( false == tblRead.Open( path, file ) ) return false;

		string[] strRead;
		while( tblRead.ReadLine(out strRead) )
		{
			AIDefenseChangeData data = new AIDefenseChangeData();

			int cursor = 0;

			data.position = int.Parse(strRead[cursor++]);
			data.statType = int.Parse(strRead[cursor++]);
			// Only 1 maps to true; any other integer maps to false.
			data.positionMatching = int.Parse(strRead[cursor++]) == 1;
			data.inning = int.Parse(strRead[cursor++]);
			data.situationID = int.Parse(strRead[cursor++]);

			lstData.Add(data);
		}
		tblRead.Close();

		return true;
	}

	/// <summary>
	/// Returns the live list; after Destroy it stays empty until Initialize runs again.
	/// </summary>
	public	static	List< AIDefenseChangeData >	GetData()
	{
		return Inst.lstData;
	}
}

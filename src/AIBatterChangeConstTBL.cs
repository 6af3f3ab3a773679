/*
 * Loads the rows of the AIBatterChangeConst table into a list of AIBatterChangeData and serves
 * that list through the shared instance. Initialize fills the list and Destroy empties it.
 */
using System.Collections.Generic;

public class AIBatterChangeData
{
	public bool batter;
	public int hitCondition;
	public int statType;
	public bool positionMatching;
	public int inning;
	public int situationID;
}

public class AIBatterChangeConstTBL : Singleton< AIBatterChangeConstTBL >, ITable
{
	private List< AIBatterChangeData > lstData;

	public AIBatterChangeConstTBL()
	{
		lstData = new List< AIBatterChangeData >();
	}

	public new string ToString()
	{
		return string.Format( "AIBatterChangeConstTBL({0})", lstData.Count );
	}

	public bool Initialize()
	{
		return this.LoadData( "TBL", "AIBatterChangeConst" );
	}

	public void Destroy()
	{
		lstData.Clear();
	}

	/// <summary>
	/// Returns false only when Open fails, so a table with zero rows still counts as success. Rows
	/// are appended to whatever the list already holds, so calling Initialize a second time without
	/// Destroy stores each row twice.
	/// </summary>
	bool LoadData( string path, string file )
	{
		TableReader tblRead = new TableReader();
		if( false == tblRead.Open( path, file ) ) return false;

		string[] strRead;
		while( tblRead.ReadLine(out strRead) )
		{
			AIBatterChangeData data = new AIBatterChangeData();

			int cursor = 0;

			// Only the value 1 gives true; 0, 2 or -1 all give false.
			data.batter = int.Parse(strRead[cursor++]) == 1;
			data.hitCondition = int.Parse(strRead[cursor++]);
			data.statType = int.Parse(strRead[cursor++]);
			data.positionMatching = int.Parse(strRead[cursor++]) == 1;
			data.inning = int.Parse(strRead[cursor++]);
			data.situationID = int.Parse(strRead[cursor++]);

			lstData.Add(data);
		}
		tblRead.Close();

		return true;
	}

	public static List<AIBatterChangeData> GetData()
	{
		return Inst.lstData;
	}
}

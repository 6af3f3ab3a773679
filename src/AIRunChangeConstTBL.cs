/*
 * Loads the AIRunnerChangeConst table into a list of AIRunnerChangeData exposed by the shared
 * instance. Each row has five integer columns, and the third is read as a flag that is true only
 * for 1.
 */
using System.Collections.Generic;

public class AIRunnerChangeData
{
	public int runnerBase;
	public int statType;
	public bool positionMatching;
	public int inning;
	public int situationID;
}

public class AIRunnerChangeConstTBL : Singleton<AIRunnerChangeConstTBL>, ITable
{
	private List< AIRunnerChangeData > lstData;

	public AIRunnerChangeConstTBL()
	{
		lstData = new List< AIRunnerChangeData >();
	}

	public new string ToString()
	{
		return string.Format( "AIRunnerChangeConstTBL({0})", lstData.Count );
	}

	public bool Initialize()
	{
		return this.LoadData( "TBL", "AIRunnerChangeConst" );
	}

	public void Destroy()
	{
		lstData.Clear();
	}

	/// <summary>
	/// A missing or non-integer column throws out of this method; only a failed Open returns false.
	/// </summary>
	bool LoadData( string path, string file )
	{
		TableReader tblRead = new TableReader();
		if( false == tblRead.Open( path, file ) ) return false;

		string[] strRead;
		while( tblRead.ReadLine(out strRead) )
		{
			AIRunnerChangeData data = new AIRunnerChangeData();

			int cursor = 0;

			data.runnerBase = int.Parse(strRead[cursor++]);
			data.statType = int.Parse(strRead[cursor++]);
			data.positionMatching = int.Parse(strRead[cursor++]) == 1;
			data.inning = int.Parse(strRead[cursor++]);
			data.situationID = int.Parse(strRead[cursor++]);

			lstData.Add(data);
		}
		tblRead.Close();

		return true;
	}

	/// <summary>
	/// Hands back the stored list itself, so a caller's edits persist until Destroy.
	/// </summary>
	public static List<AIRunnerChangeData> GetData()
	{
		return Inst.lstData;
	}
}

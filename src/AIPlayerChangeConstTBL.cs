/*
 * Loads the AIPlayerChangeConstTBL table into AIPlayerChangeData rows held by the shared instance.
 * A running cursor reads each row as sixteen scalar columns, the thirteenth of which is a float,
 * then six pitcher-type columns, twenty-two columns in all.
 */
using System.Collections.Generic;
using System.Globalization;

public class AIPlayerChangeData
{
	public int mode;
	public int position;
	public int inning;
	public int outCount;
	public int strikeCount;
	public int ballCount;
	public int runnerState;
	public int lead;
	public int scoreGap;
	public int hits;
	public int homerun;
	public int BSD;
	public float stamina;
	public int inningRuns;
	public int runs;
	public int outs;
	public int[] pitcherType;

	public AIPlayerChangeData()
	{
		// Sized to match the six pitcherType columns that LoadData reads for each row.
		pitcherType = new int[6];
	}
}

public class AIPlayerChangeConstTBL : Singleton<AIPlayerChangeConstTBL>, ITable
{
	private List< AIPlayerChangeData > lstData;

	public AIPlayerChangeConstTBL()
	{
		lstData = new List< AIPlayerChangeData >();
	}

	public new string ToString()
	{
		return string.Format( "AIPlayerChangeConstTBL({0})", lstData.Count );
	}

	public bool Initialize()
	{
		return this.LoadData( "TBL", "AIPlayerChangeConstTBL" );
	}

	public void Destroy()
	{
		lstData.Clear();
	}

	bool LoadData( string path, string file )
	{
		TableReader tblRead = new TableReader();
		if( false == tblRead.Open( path, file ) ) return false;

		string[] strRead;
		// Rows are appended, so calling Initialize again without Destroy stores each row twice.
		while( tblRead.ReadLine(out strRead) )
		{
			AIPlayerChangeData data = new AIPlayerChangeData();

			int cursor = 0;

			data.mode = int.Parse(strRead[cursor++]);
			data.position = int.Parse(strRead[cursor++]);
			data.inning = int.Parse(strRead[cursor++]);
			data.outCount = int.Parse(strRead[cursor++]);
			data.strikeCount = int.Parse(strRead[cursor++]);
			data.ballCount = int.Parse(strRead[cursor++]);
			data.runnerState = int.Parse(strRead[cursor++]);
			data.lead = int.Parse(strRead[cursor++]);
			data.scoreGap = int.Parse(strRead[cursor++]);
			data.hits = int.Parse(strRead[cursor++]);
			data.homerun = int.Parse(strRead[cursor++]);
			data.BSD = int.Parse(strRead[cursor++]);
			// This is column index 12, the only float in the row; it is parsed with the invariant
			// culture, so a decimal point is expected.
			data.stamina = float.Parse(strRead[cursor++], CultureInfo.InvariantCulture);
			data.inningRuns = int.Parse(strRead[cursor++]);
			data.runs = int.Parse(strRead[cursor++]);
			data.outs = int.Parse(strRead[cursor++]);

			// The count 6 must match the array length set in the AIPlayerChangeData constructor;
			// here the cursor runs from 16 to 21.
			for( int i = 0; i < 6; i++ )
			{
				data.pitcherType[i] = int.Parse(strRead[cursor++]);
			}

			lstData.Add(data);
		}
		tblRead.Close();

		return true;
	}

	public static List<AIPlayerChangeData> GetData()
	{
		return Inst.lstData;
	}
}

/*
 * Reads the AIBuntConditionTBL table into a list held by the shared instance, building one
 * AIBuntConditionData per row. A running cursor reads each row left to right: six decimal columns,
 * then two integer columns.
 */
using System.Collections.Generic;
using System.Globalization;

public class AIBuntConditionData
{
	public float contectMax;
	public float contectMin;
	public float power;
	public float speed;
	public float tryMin;
	public float tryMax;
	public int inning;
	public int situationID;
}

public class AIBuntConditionTBL : Singleton<AIBuntConditionTBL>, ITable
{
	private List< AIBuntConditionData > lstData;

	public AIBuntConditionTBL()
	{
		lstData = new List< AIBuntConditionData >();
	}

	/// <summary>
	/// Declared with new, so it hides object.ToString and runs only when called through this
	/// class's own type.
	/// </summary>
	public new string ToString()
	{
		return string.Format( "AIBuntConditionTBL({0})", lstData.Count );
	}

	public bool Initialize()
	{
		return this.LoadData("TBL", "AIBuntConditionTBL");
	}

	public void Destroy()
	{
		lstData.Clear();
	}

	/// <summary>
	/// A row with fewer than eight columns, or a column that does not parse, throws out of this
	/// method instead of returning false.
	/// </summary>
	bool LoadData(string path, string file)
	{
		TableReader tblRead = new TableReader();
		if(false == tblRead.Open(path, file)) return false;

		string[] strRead;
		while(tblRead.ReadLine(out strRead))
		{
			AIBuntConditionData data = new AIBuntConditionData();

			int cursor = 0;

			// float.Parse uses the invariant culture, so a decimal point is expected whatever the
			// device locale.
			data.contectMax = float.Parse(strRead[cursor++], CultureInfo.InvariantCulture);
			data.contectMin = float.Parse(strRead[cursor++], CultureInfo.InvariantCulture);
			data.power = float.Parse(strRead[cursor++], CultureInfo.InvariantCulture);
			data.speed = float.Parse(strRead[cursor++], CultureInfo.InvariantCulture);
			data.tryMin = float.Parse(strRead[cursor++], CultureInfo.InvariantCulture);
			data.tryMax = float.Parse(strRead[cursor++], CultureInfo.InvariantCulture);
			data.inning = int.Parse(strRead[cursor++]);
			data.situationID = int.Parse(strRead[cursor++]);

			lstData.Add(data);
		}
		tblRead.Close();
		
		return true;
	}

	/// <summary>
	/// Returns the list itself rather than a copy, so a caller that changes it changes what every
	/// other caller sees.
	/// </summary>
	public static List<AIBuntConditionData> GetData()
	{
		return Inst.lstData;
	}
}

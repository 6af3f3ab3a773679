/*
 * Keeps a fixed array of 128 float constants read from the first line of the AIDefenseConst table,
 * with column i stored at index i, and serves them by AIDefenseConstantsType.
 */
using UnityEngine;

public class AIDefenseConstTBL : Singleton<AIDefenseConstTBL>, ITable
{
	private float[] data;

	public AIDefenseConstTBL()
	{
		data = new float[ 128 ];
	}

	public new string ToString()
	{
		return string.Format( "AIDefenseConstTBL({0})", data.Length );
	}

	public bool Initialize()
	{
		return this.LoadData( "TBL", "AIDefenseConst" );
	}

	public void Destroy()
	{
	}

	bool LoadData( string path, string file )
	{
		TableReader tblRead = new TableReader();
		if( false == tblRead.Open( path, file ) ) return false;

		string[] strRead;
		// Only one line is read and later lines are ignored; any index that gets no column keeps
		// the value 0.
		if( tblRead.ReadLine(out strRead) )
		{
			for( int i=0; i<strRead.Length; ++i )
			{
				if( false == this.AddData( i, float.Parse(strRead[i], System.Globalization.CultureInfo.InvariantCulture) ) )
				{
					// A column past index 127 is skipped and logged here; for example, a
					// 130-column line logs indices 128 and 129.
					Debug.LogErrorFormat( "[TBL] {0} : data({1}) add failed!", this.ToString(), (AIDefenseConstantsType)i );
				}
			}
		}
		tblRead.Close();

		return true;
	}

	bool AddData( int index, float value )
	{
		if( 0 <= index && index < data.Length )
		{
			data[index] = value;
			return true;
		}
		return false;
	}

	static public float GetData( AIDefenseConstantsType type )
	{
		if( Inst.data.Length <= (int)type )
		{
			Debug.LogErrorFormat( "[TBL] {0} : type({1}) find failed!", Inst.ToString(), type );
			return 0.0f;
		}
		else
		{
			return Inst.data[ (int)type ];
		}
	}
}

/*
 * Maps color IDs from the "ContentsColorTBL" table to a named Color. The color can be read as a
 * Color, a UIColor, a hex-style string or a colored piece of text. Every static getter goes
 * through GetData, which logs a missing ID. The Color, UIColor and string getters then fall back
 * to white instead of returning null.
 */
using UnityEngine;
using System.Collections.Generic;

public class ContentsColorData
{
	public int						uID;
	public string					name;
	public Color					color;

	#region Property

	/// <summary>
	/// Converted anew from color on every read through UIColor's explicit cast.
	/// </summary>
	public UIColor uiColor			{ get { return (UIColor)color; } }
	public string haxColor			{ get { return uiColor.ToString(); } }

	#endregion
}

public partial class ContentsColorTBL : Singleton<ContentsColorTBL>, ITable
{
	private Dictionary<int, ContentsColorData>	dicData;

	#region Constructor

	public ContentsColorTBL() 
	{
		dicData = new Dictionary<int, ContentsColorData>();
	}

	public new string ToString()
	{
		return string.Format( "ContentsColorTBL({0})", dicData.Count );
	}

	#endregion

	#region Public Methtod

	public bool Initialize()
	{
		return LoadData( "TBL", "ContentsColorTBL" );
	}

	public void Destroy()
	{
		dicData.Clear();
	}
	#endregion

	#region Private Method

	private bool LoadData( string path, string file )
	{
		TableReader reader = new TableReader();
		if( false == reader.Open( path, file ) )
			return false;

		string[] tokens;
		while( reader.ReadLine( out tokens ) )
		{
			var data	= new ContentsColorData();
			int i		= 0;
			data.uID 	= int.Parse( tokens[i++] );
			data.name	= tokens[i++];
			// InvariantCulture makes "0.5" parse as one half even on devices whose locale uses a
			// comma as the decimal separator. The values go straight into Color, so the table is
			// expected to hold channels in the 0 to 1 range.
			var R		= float.Parse( tokens[i++] , System.Globalization.CultureInfo.InvariantCulture);
			var G		= float.Parse( tokens[i++] , System.Globalization.CultureInfo.InvariantCulture);
			var B		= float.Parse( tokens[i++] , System.Globalization.CultureInfo.InvariantCulture);

			data.color	= new Color( R, G, B );
			// A repeated uID makes Dictionary.Add throw, which stops the load.
			dicData.Add( data.uID, data );
		}
		reader.Close();

		return true;
	}

	#endregion
	
	#region Public Static Method

	public static Color GetColor( int uID )
	{
		var data = GetData( uID );
		if( null == data )
			return new Color( 1f, 1f, 1f );

		return data.color;
	}

	public static UIColor GetUIColor( int uID )
	{
		var data = GetData(	uID );
		if( null == data )
			return new UIColor( 1f, 1f, 1f );

		return data.uiColor;
	}

	public static string GetHaxColor( int uID )
	{
		var data = GetData( uID );
		if( null == data )
			return "ffffff";

		return data.haxColor;
	}

	/// <summary>
	/// GetUIColor never returns null, so an unknown ID still formats the text, using the white
	/// fallback.
	/// </summary>
	public static string GetString( int uID, string text )
	{
		var data = GetUIColor( uID );
		return data.ToString( text );
	}

	public static ContentsColorData GetData( int uID )
	{
		ContentsColorData data = null;
		if( false == Inst.dicData.TryGetValue( uID, out data ) )
		{
			Debug.LogErrorFormat( "[TBL] {0} : ContentsColorData({1}) is not exists!", Inst.ToString(), uID );
			return null;
		}
		return data;
	}

	/// <summary>
	/// Returns the live dictionary, not a copy.
	/// </summary>
	public static Dictionary<int, ContentsColorData> GetDicData()
	{
		return Inst.dicData;
	}

	#endregion
}

/*
 * Loads per-label text styling keyed by uID: a font style, an effect with an RGBA colour and
 * spacing, and a top/bottom colour gradient. Colour channels are stored as 0–255 integers and
 * become Unity Color values only when the colour properties are read. LoadData builds one
 * LabelOptionData from 18 columns per row. GetData treats ID 0 as 100 and logs an error when the
 * ID is missing.
 */
using UnityEngine;
using System.Collections.Generic;

public class UILabelEffectData
{
	public int		styleID;
	/// <summary>
	/// The raw integer is cast with no range check, so an unlisted ID yields an unnamed enum value
	/// rather than an error.
	/// </summary>
	public UILabel.Effect style { get { return (UILabel.Effect)styleID; } }

	public int		colorR;
	public int		colorG;
	public int		colorB;
	public int		colorA;
	/// <summary>
	/// Each channel is divided by 255: for example, 255,128,0,255 becomes (1, about 0.502, 0, 1).
	/// Nothing here clamps values above 255.
	/// </summary>
	public Color	color { get { return new Color(colorR / 255.0f, colorG / 255.0f, colorB / 255.0f, colorA / 255.0f); } }

	/// <summary>
	/// Starts at (1,1), and LoadData overwrites it with the row's x and y.
	/// </summary>
	public Vector2	spacing = Vector2.one;
}

public class UILabelGradationData
{
	public bool		isGradation;

	public int		topColorR;
	public int		topColorG;
	public int		topColorB;
	public int		topColorA;
	public Color	topColor { get { return new Color(topColorR / 255.0f, topColorG / 255.0f, topColorB / 255.0f, topColorA / 255.0f); } }

	public int		botColorR;
	public int		botColorG;
	public int		botColorB;
	public int		botColorA;
	public Color	botColor { get { return new Color(botColorR / 255.0f, botColorG / 255.0f, botColorB / 255.0f, botColorA / 255.0f); } }
}

public class LabelOptionData
{
	public int					uID;

	public int					fontStyleID;
	public FontStyle			fontStyle { get { return (FontStyle)(fontStyleID); } }

	public UILabelEffectData	effect;
	public UILabelGradationData	gradation;
	public Vector2				spacing;

	public LabelOptionData()
	{
		// Both sub-objects exist as soon as the object is built, so effect and gradation are never
		// null. LoadData still replaces them with fresh ones.
		effect			= new UILabelEffectData();
		gradation		= new UILabelGradationData();
	}
}

public class UILabelOptionTBL : Singleton<UILabelOptionTBL>, ITable
{
	Dictionary<int, LabelOptionData> dicData;

	public UILabelOptionTBL()
	{
		dicData = new Dictionary<int, LabelOptionData>();
	}
	public string ToString() { return string.Format("UILabelOptionTBL({0})", dicData.Count); }
	public bool Initialize() { return LoadData("TBL", "LabelOptionTBL"); }
	public void Destroy() { dicData.Clear(); }

	bool LoadData( string path, string file )
	{
		TableReader reader = new TableReader();
		if( reader.Open( path, file ) == false )
			return false;

		string[] split;
		while( reader.ReadLine( out split ) == true )
		{
			LabelOptionData newData = new LabelOptionData();
			int idIdx = 0;

			newData.uID					= int.Parse( split[ idIdx++ ] );

			newData.fontStyleID			= int.Parse( split[ idIdx++ ] );
			newData.effect				= new UILabelEffectData();
			newData.effect.styleID		= int.Parse( split[ idIdx++ ] );
			newData.effect.colorR		= int.Parse( split[ idIdx++ ] );
			newData.effect.colorG		= int.Parse( split[ idIdx++ ] );
			newData.effect.colorB		= int.Parse( split[ idIdx++ ] );
			newData.effect.colorA		= int.Parse( split[ idIdx++ ] );
			// float.Parse uses the invariant culture, so values such as "1.5" read the same in any
			// locale.
			float x						= float.Parse( split[ idIdx++ ], System.Globalization.CultureInfo.InvariantCulture );
			float y						= float.Parse( split[ idIdx++ ], System.Globalization.CultureInfo.InvariantCulture );
			newData.effect.spacing		= new Vector2( x , y );

			newData.gradation					= new UILabelGradationData();
			// Any positive value turns the gradient on; 0 or a negative value leaves it off.
			newData.gradation.isGradation		= 0 < int.Parse( split[ idIdx++ ] ) ? true : false;
			newData.gradation.topColorR			= int.Parse( split[ idIdx++ ] );
			newData.gradation.topColorG			= int.Parse( split[ idIdx++ ] );
			newData.gradation.topColorB			= int.Parse( split[ idIdx++ ] );
			newData.gradation.topColorA			= int.Parse( split[ idIdx++ ] );
			newData.gradation.botColorR			= int.Parse( split[ idIdx++ ] );
			newData.gradation.botColorG			= int.Parse( split[ idIdx++ ] );
			newData.gradation.botColorB			= int.Parse( split[ idIdx++ ] );
			newData.gradation.botColorA			= int.Parse( split[ idIdx++ ] );

			// Dictionary.Add throws on a duplicate uID, which aborts loading at that row.
			dicData.Add( newData.uID , newData );
		}

		reader.Close();

		return true;
	}

	public static LabelOptionData GetData( int nID )
	{
		if( ( Inst.dicData == null ) || ( Inst.dicData.Count <= 0 ) )
			return null;

		LabelOptionData pData = null;
		// An ID of 0 is redirected to entry 100, so 0 acts as a default style. The error log still
		// prints the caller's original ID.
		int uid = nID == 0 ? 100 : nID;
		// On a miss this logs and returns null. An empty table returns null earlier, without
		// logging.
		if( Inst.dicData.TryGetValue( uid , out pData ) == false )
		{
			Debug.LogErrorFormat( "[TBL] {0} : uID({1}) is not exists!", Inst.ToString(), nID );
		}

		return pData;
	}
}

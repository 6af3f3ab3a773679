/*
 * Records which added stats are protected, along with deck and skill flags, as a set that can be
 * reset.
 */
using System.Collections.Generic;

public class StaffProtectData
{
	public StaffProtectData()
	{
		lstStat = new List<PlayerAddStat>( 14 );
	}


	public List<PlayerAddStat> lstStat { get; private set; }
	public bool isDeck { get; private set;	}
	public bool isSkill { get; private set; }
	public int protectedStatCount { get {  return lstStat.Count; } }


	public void Reset()
	{
		lstStat.Clear();
		isDeck = false;
		isSkill = false;
	}

	/// <summary>
	/// Adding a stat that is already present does nothing, and removing one that is absent does
	/// nothing.
	/// </summary>
	public void SetProtectStat( PlayerAddStat stat, bool bProtect )
	{
		if( true == bProtect && false == lstStat.Contains(stat) )
		{
			lstStat.Add( stat );
		}
		else if( false == bProtect )
		{
			lstStat.Remove( stat );
		}
	}

	public void SetProtectDeck( bool bDeck )
	{
		isDeck = bDeck;
	}

	public void SetProtectSkill( bool bSkill )
	{
		isSkill = bSkill;
	}

	/// <summary>
	/// Appends the source's stats without clearing this list first and without the duplicate check,
	/// so an exact copy needs Reset beforehand.
	/// </summary>
	public void Copy( StaffProtectData _data )
	{
		this.isDeck = _data.isDeck;
		this.isSkill = _data.isSkill;
		for ( int i=0; i<_data.lstStat.Count; ++i )
		{
			this.lstStat.Add( _data.lstStat[i] );
		}
	}
}

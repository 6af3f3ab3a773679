/*
 * Shows one top-ranker box for a single player-record stat. Apply stores the set info and stat
 * type, marks the box active, titles it, then fills the ranker rows. A row's detail click reaches
 * this class and is forwarded through onPlayerDetail with the player's id.
 */
using Manage;
using System;
using UnityEngine;
using System.Collections.Generic;


public class BestRecordRankPlayerInfoItemUI : UIBase
{
	// Call Back
	public Action<int> onPlayerDetail;

	[SerializeField] UILabel	label_BestTitle;
	[SerializeField] IntegrationRecordMainPlayerItemUI[] uiRankers;

	// Data
	public	Integration.Record.SetInfo	setInfo		{ get; private set; }
	/// <summary>
	/// Falls back to Season when Apply has not yet supplied a set info.
	/// </summary>
	public	IntegrationRecordSubScene.Type	modeType	{ get { return setInfo != null ? setInfo.modeType : IntegrationRecordSubScene.Type.Season; } }
	public	UnitEnum.PlayerRecord 		recType		{ get; private set; }

	// -- Implement UIBase -- //
	public override void Init()
	{
		base.Init();
	}

	public void Apply( Integration.Record.SetInfo setInfo, UnitEnum.PlayerRecord type, List<Season.TopRankerInfo> lstInfo )
	{
		// Both fields must be assigned before SetItems, because Reset reads modeType and each
		// row's Apply reads recType.
		this.setInfo	= setInfo;
		this.recType	= type;

		SetActive( true );
		
		// Set Title.
		SetRecordTitle( type );
		
		// Create Items.
		SetItems( lstInfo );
	}


	private void Reset()
	{
		int index = 0;
		foreach( IntegrationRecordMainPlayerItemUI item in uiRankers )
			item.Reset( modeType, ++index );
	}

	/// <summary>
	/// The null check keeps a detail click harmless when no listener is attached.
	/// </summary>
	private void OnPlayerDetail( int uID )
	{
		if( null != onPlayerDetail )
			onPlayerDetail.Invoke( uID );
	}

	private void SetRecordTitle( UnitEnum.PlayerRecord type )
	{
		UIUtil.SetLabel( label_BestTitle, GetRecordName(type) );
	}

	private void SetItems( List<Season.TopRankerInfo> lstInfo )
	{
		Reset();

		// With a null or empty list the rows are only reset, and their onClickDetail is not wired.
		if( (null != lstInfo) && (0 < lstInfo.Count) )
		{
			int index = 0;
			foreach( IntegrationRecordMainPlayerItemUI item in uiRankers )
			{
				// The index advances only while records remain. Rows past the end of the list get
				// null but still receive the detail callback.
				if( index < lstInfo.Count )
					item.Apply( recType, lstInfo[index++] );
				else
					item.Apply( recType, null );
				item.onClickDetail = OnPlayerDetail;
			}
		}
	}

	private string GetRecordName( UnitEnum.PlayerRecord type )
	{
		return Utility.GetStringFormat( 940013, Utility.GetRecordName(type) );
	}
}

/*
 * Acts as a base panel for a sortable player-record list. It keeps the current sort column and
 * direction, and a toggle between two record views. Subclasses provide the data through
 * RefreshRecordTitle and RefreshRecordList, name the columns with SetSortTag, and add rows through
 * ApplyRecord. Each row receives the record type of every sort tag, so its columns line up with
 * the headers. The nested BestPlayerUI shows a single best player's card and five stats, or an
 * empty state.
 */
using Manage;
using UnityEngine;
using System;

public class IntegrationPlayerRecordListGroupUI : UIBase
{
	[SerializeField]
	Unit.SortRecordTagUI[]		uiSortTag	= new Unit.SortRecordTagUI[8];

	[SerializeField] UIToggle	uiNextToggle;
	[SerializeField] Unit.ScrollViewUI	unit_ScrollView;

	// SortInfo
	protected UnitEnum.PlayerRecord					sortType	= UnitEnum.PlayerRecord.None;
	protected bool									sortLesser	= false;

	// Next Record
	protected bool	isNextRecord = false;

	// ---- Implement UIBase ---- //
	public override void Init()
	{
		base.Init();

		// The row pool is created before any ApplyRecord call adds rows.
		unit_ScrollView.MakeGameObjectPool( 15, 5 );

		// Initialises the toggle to the first view without triggering a list refresh.
		SetNextRecord( false );

		foreach( Unit.SortRecordTagUI tag in uiSortTag )
		{
			if( null != tag )
			{
				tag.Init();
				tag.onClickSortTag = OnClickSortTag;
			}
		}
	}

	public override void Clear()
	{
		ClearRecords();

		base.Clear();
	}



	protected void ClearRecords()
	{
		unit_ScrollView.RemoveAll();
	}

	// 기록 전환. ( 시즌 1위 ~ 20위 ) or ( 다음 등급 까지 남은 기록 )
	public void OnClickNextRecord()
	{
		AppSound.PlayUISound(UIEffectSound.Ok);

		// Flips the view, then the subclass redraws the title and the list for it.
		SetNextRecord( !isNextRecord );
		
		RefreshRecordTitle();
		RefreshRecordList();
	}

	protected void SetNextRecord( bool bNextRecord )
	{
		isNextRecord = bNextRecord;

		if( null != uiNextToggle )
			uiNextToggle.value = isNextRecord;

		int labelStrId		= isNextRecord? 911088 : 911078;
		// The two sprites swap colour-table entries 1 and 20 when the toggle flips. Sprite_Right
		// gets leftColor and Sprite_Left gets rightColor.
		UIColor leftColor	= (UIColor)( isNextRecord? ContentsColorTBL.GetColor(1)  : ContentsColorTBL.GetColor(20) );
		UIColor rightColor	= (UIColor)( isNextRecord? ContentsColorTBL.GetColor(20) : ContentsColorTBL.GetColor(1)  );
		
		UIUtil.SetToggle( uiNextToggle, true, Utility.GetString(labelStrId) );
		UISprite rightSpr = GameObjectUtil.FindChildComponentByName< UISprite >( uiNextToggle.transform, "Sprite_Right" );
		if( null != rightSpr )
			UIUtil.SetColor( rightSpr, leftColor );
		UISprite leftSpr = GameObjectUtil.FindChildComponentByName< UISprite >( uiNextToggle.transform, "Sprite_Left" );
		if( null != leftSpr )
			UIUtil.SetColor( leftSpr, rightColor );
	}

	
	public void OnClickSortTag( UnitEnum.PlayerRecord type, Unit.SortRecordTagUI uiTag )
	{
		// Example: the first click on tag A sets A ascending (sortLesser false), a second click on
		// A sets sortLesser true, and then a click on B resets to B with false.
		if( sortType == type )		// 기존 정렬 Tag와 같으면 반전.
		{
			sortLesser = !sortLesser;
		}
		else
		{
			sortType = type;
			sortLesser = false;
		}

		SortList( sortType, sortLesser );
	}

	protected void SortList( UnitEnum.PlayerRecord type, bool bSortLesser )
	{
		// Like Init, this loop skips empty slots of uiSortTag.
		foreach ( Unit.SortRecordTagUI tag in uiSortTag )
		{
			if ( null == tag )
				continue;

			// Sort Setting.
			if ( tag.recType != type )
			{
				tag.Apply( false, false );
			}
			else
			{
				// Only the tag matching the chosen type is shown as active, with the current
				// direction; all others are cleared.
				tag.Apply( true, sortLesser );
			}
		}

		RefreshRecordList();
	}

	protected void SetSortTag( int index, UnitEnum.PlayerRecord type, string strName )
	{
		// 배치 순서에 따른 노출
		if( null != uiSortTag[index] )
		{
			uiSortTag[index].Apply( type, strName, false, false );
		}
	}

	protected void ApplyRecord( int index, IRecord record, bool isPitcher )
	{
		// A null row from the pool ends the call, and no row is added.
		SeasonPlayerRecordListItem item = unit_ScrollView.AddItem< SeasonPlayerRecordListItem >();
		if( null == item )
			return;

		// Sort Type 등록.
		for( int i = 0; i < uiSortTag.Length; ++i )
		{
			if( null != uiSortTag[i] )
				item.SetRecordType( i, uiSortTag[i].recType );
		}

		// Apply
		item.Apply( index, record, isPitcher, false );
		// Repositions after every single row, not once per batch.
		unit_ScrollView.Reposition();
	}

	protected void RefreshUI()
	{
		if( null != unit_ScrollView )
		{
			unit_ScrollView.Reposition();
			// Repositions first so ResetPosition works on the final layout.
			unit_ScrollView.ResetPosition();
		}
	}


	// For Abstract! //
	protected virtual void RefreshRecordTitle()	{}
	protected virtual void RefreshRecordList()	{}



	//=================================================================================================
	// 	BEST RECORD : PLAYER UI
	//=================================================================================================
	[Serializable]
	public class BestPlayerUI
	{
		[SerializeField] Unit.PlayerBaseUI		unit_PlayerBase;
		[SerializeField] Unit.PlayerRecordUI	unit_PlayerRecord;
		
		[SerializeField] GameObject	active_Root;
		[SerializeField] GameObject	empty_Root;
		
		public BestPlayerUI(){}
		
		public void Init()
		{
		}
		
		public void Apply( IRecord rec )
		{
			// A null record shows the empty root and skips all three setters.
			bool bEnable = (null != rec);
			UIUtil.SetActive( active_Root, bEnable );
			UIUtil.SetActive( empty_Root, !bEnable );
			
			if( true == bEnable )
			{
				SetRecordType( rec );
				SetPlayerBase( rec );
				SetPlayerRecord( rec );
			}
		}
		
		private void SetRecordType( IRecord rec )
		{
			int index = 0;
			// Batters and pitchers each fill the same five stat positions. Any other record type
			// fills all five with None, so a reused entry shows no stale stats.
			switch( rec.recordType )
			{
			case RecordType.Batter:		
				unit_PlayerRecord.SetType( index++, UnitEnum.PlayerRecord.B_AVG );
				unit_PlayerRecord.SetType( index++, UnitEnum.PlayerRecord.B_HIT );
				unit_PlayerRecord.SetType( index++, UnitEnum.PlayerRecord.B_Homerun );
				unit_PlayerRecord.SetType( index++, UnitEnum.PlayerRecord.B_StealSuccess );
				unit_PlayerRecord.SetType( index++, UnitEnum.PlayerRecord.B_RBI );		
				break;
			case RecordType.Pitcher:	
				unit_PlayerRecord.SetType( index++, UnitEnum.PlayerRecord.P_ERA );
				unit_PlayerRecord.SetType( index++, UnitEnum.PlayerRecord.P_Win );
				unit_PlayerRecord.SetType( index++, UnitEnum.PlayerRecord.P_Hold );
				unit_PlayerRecord.SetType( index++, UnitEnum.PlayerRecord.P_Save );
				unit_PlayerRecord.SetType( index++, UnitEnum.PlayerRecord.P_PStrikeOut );	
				break;
			default:					
				unit_PlayerRecord.SetType( index++, UnitEnum.PlayerRecord.None );
				unit_PlayerRecord.SetType( index++, UnitEnum.PlayerRecord.None );
				unit_PlayerRecord.SetType( index++, UnitEnum.PlayerRecord.None );
				unit_PlayerRecord.SetType( index++, UnitEnum.PlayerRecord.None );
				unit_PlayerRecord.SetType( index++, UnitEnum.PlayerRecord.None );
				break;
			};
		}
		
		private void SetPlayerBase( IRecord rec )
		{
			if( null != rec && null != unit_PlayerBase )
			{
				PlayerBase pCard = Utility.FindPlayerCard( rec.uID );
				// When no player card matches rec.uID, the previous card display is left
				// unchanged.
				if( null != pCard )
				{
					unit_PlayerBase.Apply( pCard );
				}
			}
		}

		private void SetPlayerRecord( IRecord rec )
		{
			if( null != rec && null != unit_PlayerRecord )
			{
				unit_PlayerRecord.Apply( rec );
			}
		}
	}
}

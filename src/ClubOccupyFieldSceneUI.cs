/*
 * Builds the occupy-field screen from three child panels (top bar, match info, bottom bar) and
 * passes their clicks outward through public Action fields. Init must run first, because it
 * creates the panels that Apply then wires to private relay methods. Each relay forwards only when
 * the owner has set the matching action. Refresh pushes full match data into all three panels,
 * while Adjust touches only the match info and the bottom bar's new-match timer. Both pick the
 * user's side of the match: the home club when IsHomeTeam is true, otherwise the away club.
 */
using UnityEngine;
using System;

public class ClubOccupyFieldSceneUI :  UIManager
{
	/// <summary>
	/// Values double as slot indices for Active. BottomBar takes 2 implicitly, so Max is 3 and
	/// sizes the slot array.
	/// </summary>
	public enum UIType
	{
		TopBar = 0,
		Match = 1,
		BottomBar,

		Max
	}
	
	public ClubOccupyFieldTopBarUI uiTopBar{ get; private set;}
	public ClubOccupyFieldMatchInfoUI uiMatchInfo{get; private set;}
	public ClubOccupyFieldBottomBarUI uiBottomBar{get; private set;}

	public Action<int, int> onClickEnemy;
	public Action<int, int> onClickUserInfo;
	public Action<int, int> onClickLineup;
	public Action<ClubOccupyBuffData, bool> onClickBuff;
	public Action onEnterMatch;
	public Action<int> onClickNewMatch;
	public Action onClickSituation;
	public Action onClickChat;
	
	public override void Init()
	{
		// Allocates UIType.Max slots ahead of the Active calls that fill indices 0 to 2.
		NewBases( (int)UIType.Max );
		
		base.Init();
		
		uiTopBar = this.Active<ClubOccupyFieldTopBarUI>( (int)UIType.TopBar, new UIResc("TopBarUI"), null, true );
		
		uiMatchInfo = this.Active<ClubOccupyFieldMatchInfoUI>( (int)UIType.Match, new UIResc("MatchInfoUI"), null, true );
		
		uiBottomBar = this.Active<ClubOccupyFieldBottomBarUI>( (int)UIType.BottomBar, new UIResc("BottomBarUI"), null, true );
	}
	
	public override void Clear()
	{
		base.Clear();
	}

	/// <summary>
	/// Call after Init, since the panel properties are null until then. A panel that was not
	/// created is skipped rather than failing.
	/// </summary>
	public void Apply()
	{
		if( null != uiTopBar )
		{
			uiTopBar.onClickChat = OnClickChat;
		}
		
		if( null != uiMatchInfo )
		{
			uiMatchInfo.onClickEnemy = OnClickEnemy;
			uiMatchInfo.onClickInfo = OnClickInfo;
			uiMatchInfo.onClickLineup = OnClickLineup;
			uiMatchInfo.onClickSituation = OnClickSituation;
		}

		if( null != uiBottomBar )
		{
			uiBottomBar.onClickBuff = OnClickBuff;
			uiBottomBar.onClickEnterGame = OnEnterMatch;
			uiBottomBar.onClickNewMatch = OnNewMatch;
		}
	}

	public void Adjust( Club.OccupyMatch info )
	{
		AdjustMatchInfo( info );

		// Unlike Refresh, this leaves the bottom bar's field index alone and only resets its
		// new-match timer.
		SetBottmNewMatchTimer( info.IsHomeTeam() ? info.homeClub : info.awayClub );
	}
	
	public void Refresh( Club.OccupyMatch info )
	{
		SetTopBar();
		
		SetMatchInfo( info );

		SetBottomBar( info.IsHomeTeam() ? info.homeClub : info.awayClub );
	}


	public void Refresh_CP()
	{
		if( null != uiMatchInfo )
		{
			uiMatchInfo.Refresh_CP();
		}
	}
	
	private void SetTopBar()
	{
		if( null != uiTopBar )
		{
			// Looks up the stadium my club submitted to. If no occupy is found, the top bar keeps
			// whatever it showed before.
			Club.Occupy occupy = Singleton<ClubManager>.Inst.occupyMgr.At( Singleton<ClubManager>.Inst.occupyMgr.myClub.submitStadiumID );
			if( null != occupy )
			{
				uiTopBar.Apply( occupy.turningCount, 970646, occupy.ingTimer );
			}
		}
	}
	
	private void SetMatchInfo( Club.OccupyMatch info )
	{
		if( null != uiMatchInfo )
		{
			uiMatchInfo.Apply(info);
		}
	}
	
	private void AdjustMatchInfo( Club.OccupyMatch info )
	{
		if( null != uiMatchInfo )
		{
			uiMatchInfo.Adjust( info );
		}
	}

	private void SetBottomBar( Club.OccupyMatchClub userClub )
	{
		if( null != uiBottomBar )
		{
			uiBottomBar.Apply( userClub.party.fieldIdx, userClub.field.newMatchTimer );
		}
	}
	
	private void SetBottmNewMatchTimer( Club.OccupyMatchClub userClub )
	{
		if( null != uiBottomBar )
		{
			uiBottomBar.SetNewMatchTimer( userClub.field.newMatchTimer );
		}
	}
	

	/// <summary>
	/// Each relay drops the click silently while its public action is unset.
	/// </summary>
	private void OnClickEnemy( int fieldIdx, int slotIdx )
	{
		if( null != onClickEnemy )
		{
			onClickEnemy( fieldIdx, slotIdx );
		}
	}

	private void OnClickInfo( int fieldIdx, int slotIdx )
	{
		if( null != onClickUserInfo )
		{
			onClickUserInfo( fieldIdx, slotIdx );
		}
	}

	private void OnClickLineup( int userKey, int division )
	{
		if( null != onClickLineup )
		{
			onClickLineup( userKey, division );
		}
	}

	private void OnClickBuff( ClubOccupyBuffData data, bool isActive )
	{
		if( null != onClickBuff )
		{
			onClickBuff( data, isActive );
		}		
	}

	private void OnClickChat()
	{
		if( null != onClickChat )
		{
			onClickChat();
		}			
	}

	private void OnEnterMatch()
	{
		if( null != onEnterMatch )
		{
			onEnterMatch();
		}			
	}

	private void OnNewMatch( int fieldIdx )
	{
		if( null != onClickNewMatch )
		{
			onClickNewMatch( fieldIdx );
		}		
	}

	private void OnClickSituation()
	{
		if( null != onClickSituation )
		{
			onClickSituation();
		}			
	}
}

/*
 * Bottom bar for a friendly versus match. It decides from the away team's play flag whether the
 * local user is host or away, and enables only that side's roster button. It keeps both roster
 * labels and the match button in step with the ready flag. Roster buttons open a select box preset
 * to the user's own roster, and picking a different roster raises onRoasterChange. The match
 * button raises MatchStart with the host flag.
 */
using UnityEngine;
using System;
public class VersusMatchFriendBottom : UIBase
{
	[SerializeField] UIButton[]		btn_roaster;
	[SerializeField] UIButton[]		btn_detail;
	[SerializeField] UIButton		btn_match;
	[SerializeField] UILabel		label_match;
	[SerializeField] UILabel[]		label_roaster;
	[SerializeField] RosterSelectBoxUI[]	uiRosterSelectBox;

	public Action	onRoasterChange;			// 로스터 변경
	public Action<bool>	MatchStart;				// 매치 시작

	VersusInfo		vsInfo;
	bool			IsHost = false;

	public void Initalize( VersusInfo _vsinfo )
	{
		vsInfo	= _vsinfo;

		if( vsInfo == null )
		{
			Debug.LogError( "[ERROR] VersusMatchFriendBottom Initalize  vsInfo NULL" );
			return;
		}

		// A set play flag on the away team marks the local user as the away side; otherwise the
		// user is treated as the host.
		if( vsInfo.vsMatchInfo.awayTeam.isPlayTeam == true )
		{
			btn_roaster[ 0 ].isEnabled = true;
			btn_roaster[ 1 ].isEnabled = false;
			IsHost = false;

			btn_match.isEnabled = true;
			UIUtil.SetLabel( label_match, 912228 );
		}
		else
		{
			btn_roaster[ 0 ].isEnabled = false;
			btn_roaster[ 1 ].isEnabled = true;
			IsHost = true;

			UIUtil.SetLabel( label_match, 911094 );	// 	매치시작		// 원정팀 준비완료 시 활성화
			btn_match.isEnabled = false;
		}

		// Refresh sets the final match button state from the ready flag, replacing the value just
		// assigned. It reads vsInfo, so it runs only after the null check above has passed.
		Refresh();
	}
	public void	Refresh()
	{
		SetRoaster( IsHost );
		SetRoaster( !IsHost );

		// The host may start only when the ready flag is 1. The away side's button is enabled
		// while the flag is anything but 1 and is disabled once the flag becomes 1.
		if( IsHost == true )
		{
			btn_match.isEnabled = vsInfo.setInfo.IsReady == 1 ? true : false;
		}
		else
		{
			// 준비완료 방송 여부에 따른 활성화
			btn_match.isEnabled = vsInfo.setInfo.IsReady == 1 ? false : true; 
		}
	}

	//-----callback
	public void OnRoasterA()
	{
		SetRosterSelectBox( true, 0 );
	}
	public void OnRoasterH()
	{
		SetRosterSelectBox( true, 1 );
	}
    public void OnDetailA()
    {
        DataGlobalProtocol pt = Singleton<DataGlobalProtocol>.Inst;
		pt.OnSend_R_USER_LINEUP( vsInfo.vsMatchInfo.awayTeam.userKey, ( byte )vsInfo.vsMatchInfo.awayTeam.userDevision, false, LineupView.ContentsType.UserView );
    }
    public void OnDetailH()
    {
        DataGlobalProtocol pt = Singleton<DataGlobalProtocol>.Inst;
		pt.OnSend_R_USER_LINEUP( vsInfo.vsMatchInfo.homeTeam.userKey, ( byte )vsInfo.vsMatchInfo.homeTeam.userDevision, false, LineupView.ContentsType.UserView );
    }
	// 로스터 슬롯 변경
	private void	SetRosterSelectBox( bool bActive, int index )
	{
		if( uiRosterSelectBox != null )
		{
			// Preselects the local user's own roster (home when hosting, away otherwise),
			// whichever box index was opened.
			int nowRosterSlot = IsHost ? vsInfo.vsMatchInfo.homeTeam.roster : vsInfo.vsMatchInfo.awayTeam.roster;

			uiRosterSelectBox[ index ].Init();
			uiRosterSelectBox[ index ].Apply( nowRosterSlot );
			uiRosterSelectBox[ index ].onSelectRoster = OnClick_SelectRoster;
			uiRosterSelectBox[ index ].SetActive( bActive );
		}
	}

	public void OnMatchStart()
	{
		MatchStart( IsHost );
	}

	public void OnClick_SelectRoster( int roster )
	{
		uiRosterSelectBox[ 0 ].SetActive( false );
		uiRosterSelectBox[ 1 ].SetActive( false );

		int nowRosterSlot = IsHost ? vsInfo.vsMatchInfo.homeTeam.roster : vsInfo.vsMatchInfo.awayTeam.roster;
		// Choosing the roster already in use only closes the boxes. For example, with current
		// roster 1, choosing 1 returns here and choosing 2 fires onRoasterChange, which carries no
		// value.
		if( nowRosterSlot == roster )
		{
			return;
		}

		if( onRoasterChange != null )
			onRoasterChange();
	}

	// 로스터 슬롯설정
	public void SetRoaster( bool bHost )
	{
		string szText = string.Empty;

		int roster = bHost ? vsInfo.vsMatchInfo.homeTeam.roster : vsInfo.vsMatchInfo.awayTeam.roster;
		// Roster 1 shows A and any other value shows B; the home label is at index 1 and the away
		// label at index 0.
		if( roster == 1 )
			szText = "A";
		else
			szText = "B";

		UIUtil.SetLabel( label_roaster[ bHost ? 1 : 0 ], Manage.Utility.GetStringFormat( 912017, szText ) );
	}
}

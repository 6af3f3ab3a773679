/*
 * Panel shown while a season match is in progress: series title, round, resumed inning and score,
 * each team's side, name, emblem and color, an event-season countdown, and whether the two teams
 * come from different leagues. Init builds a SeasonMatchPlayingTeamInfo for each of the children
 * named AwayTeamInfo and HomeTeamInfo. Apply then fills everything from SeasonManager, and Refresh
 * redraws only the two teams. The team step records each side's league, which the inter-league
 * check that follows compares.
 */
using UnityEngine;
using System.Collections;

public class SeasonMatchPlayingStateUI : UIBase, SeasonStateInfoUI.IAction
{
	//-------------------------------------------------------------
	// const & datas
	
	public dgOnUIEvent	onSeasonExitTimeEnd;

	//-------------------------------------------------------------
	// member

	[SerializeField]	private UILabel label_SeasonTitle;
	[SerializeField]	private UILabel label_ButtonName;
	[SerializeField]	private UILabel label_RoundNumber;
	[SerializeField]	private UILabel label_MatchInning;
	[SerializeField]	private UILabel label_MatchScore;
	[SerializeField]	private UILabel label_PlayingDesc;
	[SerializeField]	private GameObject go_InterLeagueInfo;
	[SerializeField]	private UILabel label_InterLeague;
	[SerializeField]	private GameObject goEventTimer;
	[SerializeField]	private UILabel	lable_EventTimer;

	private int awayTeamLeague;
	private int homeTeamLeague;

	/// <summary>
	/// Counts one-second ticks since the event season expired; ApplyEvent raises
	/// onSeasonExitTimeEnd once it passes 5.
	/// </summary>
	private int expireCount;


	public SeasonMatchPlayingTeamInfo uiAwayTeam { get; private set; }
	public SeasonMatchPlayingTeamInfo uiHomeTeam { get; private set; }

	private SeasonManager seasonMgr { get { return Singleton<SeasonManager>.Inst; } }

	/// <summary>
	/// Wraps one team block; the constructor looks up its parts once by child name.
	/// </summary>
	public class SeasonMatchPlayingTeamInfo
	{
		private UILabel			label_FieldType;
		private UILabel			label_TeamName;
		private UISprite		sprite_TeamColor;
		private UITexture		texture_TeamLogo;

		public GameObject gameObject { get; private set; }
		public Transform transform { get { return gameObject != null ? gameObject.transform : null ; } }

		public SeasonMatchPlayingTeamInfo( GameObject root )
		{
			gameObject = root;
			label_FieldType = GameObjectUtil.FindChildComponentByName<UILabel>( transform, "Label_FieldType" );
			label_TeamName = GameObjectUtil.FindChildComponentByName<UILabel>( transform, "Label_TeamName" );
			sprite_TeamColor = GameObjectUtil.FindChildComponentByName<UISprite>( transform, "Sprite_TeamColor"  );
			// The child name is matched exactly as written, so the scene object must carry that
			// name.
			texture_TeamLogo = GameObjectUtil.FindChildComponentByName<UITexture>( transform, "Textrue_TeamLogo" );
			
		}

		public void ApplyTeamInfo( Match.TeamInfo teamInfo )
		{
			UIUtil.SetLabel( label_FieldType, GetFieldType(teamInfo.fieldType) );
			// The name comes from the team number, so callers must fill teamNo before this call.
			UIUtil.SetLabel( label_TeamName, Manage.Utility.GetTeamName( (byte)teamInfo.teamNo, UnitEnum.Language.Korean, UnitEnum.Length.Short ) );

			SetTeamEmblem( texture_TeamLogo, teamInfo.teamID );

			SetTeamColor( teamInfo.teamNo );
		}

		private string GetFieldType(FieldType eField)
		{
			switch(eField)
			{
			case FieldType.Away: return Manage.Utility.GetString(900412);
			case FieldType.Home: return Manage.Utility.GetString(900413);
			}

			// Any side other than Away or Home shows a dash.
			return "-";
		}
	
		private UITexture SetTeamEmblem(UITexture ui, int teamID)
		{
			if(null == ui) return null;

			// If the team has no list entry, the path stays null and is still passed to the emblem
			// lookup.
			string pathName = null;

			TeamListData teamListData = Manage.Utility.GetTeamListData(teamID);
			if (teamListData != null)
				pathName = teamListData.teamLogo_Temp02;

			return UIUtil.SetTexture(ui, Manage.Utility.GetTeamEmblemTexture(pathName), false);
		}

		private void SetTeamColor(int teamNo)
		{
			// 팀색상
			TeamGroupData teamGroupData = TeamGroupTBL.GetData(teamNo);
			// Two table lookups: team number to its group, then the group's main color id to a
			// color; if either is missing, the color is left unchanged.
			if(null == teamGroupData) return;
			TeamColorData teamColorData = TeamColorTBL.GetData(teamGroupData.teamMainColorId);
			if(null != teamColorData)
			{
				sprite_TeamColor.color = teamColorData.color;
			}
		}
	}

	//-------------------------------------------------------------
	// system

	public override void Init()
	{
		base.Init();

		// Both team blocks are optional; if a child is absent its property stays null and
		// ApplyTeamInfo returns false for that side.
		GameObject goAwayTeamInfo = GameObjectUtil.FindChildByName(gameObject, "AwayTeamInfo");
		if( null != goAwayTeamInfo )
		{
			uiAwayTeam = new SeasonMatchPlayingTeamInfo( goAwayTeamInfo );
		}

		GameObject goHomeTeamInfo = GameObjectUtil.FindChildByName(gameObject, "HomeTeamInfo");
		if( null != goHomeTeamInfo )
		{
			uiHomeTeam = new SeasonMatchPlayingTeamInfo( goHomeTeamInfo );
		}

		SetDefaultUI();
	}

	public override void Clear()
	{
		base.Clear();
	}


	//-------------------------------------------------------------
	private void SetDefaultUI()
	{
		if( null != go_InterLeagueInfo )
			UIUtil.SetLabel( label_InterLeague, 911022 );

		UIUtil.SetLabel( label_ButtonName, 911026 );	// 옵션버튼 이름셋팅
		UIUtil.SetLabel( label_PlayingDesc, 911029 );	// 플레잉 중 셋팅
	}

	//-------------------------------------------------------------
	public void Apply()
	{
		SetSeriesName(seasonMgr.seriesType);
		// Pennant race shows the user's own match number; other series show the round number.
		SetRoundNumber( seasonMgr.isPennantRace ? seasonMgr.GetUserMatchNo() : seasonMgr.roundNumber );
		SetResumeInfo( seasonMgr.resumeInfo );

		ApplyEvent();
		// Team info has to be applied before SetActiveInterLeagueInfo, since it sets the two
		// league fields that check compares.
		ApplyTeamInfo( uiAwayTeam, FieldType.Away, seasonMgr );
		ApplyTeamInfo( uiHomeTeam, FieldType.Home, seasonMgr );

		SetActiveInterLeagueInfo();
	}

	/// <summary>
	/// Waits the given seconds and re-runs ApplyEvent, which schedules the next tick itself, giving
	/// a once-per-second loop.
	/// </summary>
	IEnumerator doUpdateTimer(float fSecond)
	{
		yield return new WaitForSeconds(fSecond);
		
		ApplyEvent();
	}

	private void ApplyEvent()
	{
		// For non-event seasons the timer is hidden and no tick is scheduled, ending the loop.
		UIUtil.SetActive(goEventTimer, seasonMgr.seasonInfo.isEventSeason);
		if (false == seasonMgr.seasonInfo.isEventSeason)
			return;

		if (false == seasonMgr.seasonInfo.isExpireSeason)
		{
			UIUtil.SetLabel(lable_EventTimer, Manage.Utility.GetStringFormat(911228, seasonMgr.seasonInfo.remainTime));
			StartCoroutine(doUpdateTimer(1f));
		}
		else
		{
			UIUtil.SetLabel(lable_EventTimer, 911227);

			// Post-increment: the callback fires on the tick where the count was already 6, the
			// seventh expired tick when starting from 0; earlier ticks schedule another second.
			if (expireCount++ > 5)
			{
				if (onSeasonExitTimeEnd != null)
				{
					onSeasonExitTimeEnd();
					onSeasonExitTimeEnd = null;
				}
			}
			else
			{
				StartCoroutine(doUpdateTimer(1f));
			}
		}
	}

	public void Refresh()
	{
		ApplyTeamInfo( uiAwayTeam, FieldType.Away, seasonMgr );
		ApplyTeamInfo( uiHomeTeam, FieldType.Home, seasonMgr );
	}

	private bool ApplyTeamInfo( SeasonMatchPlayingTeamInfo uiTeam, FieldType type, SeasonManager seasonMgr )
	{
		if( null == uiTeam ) return false;

		// While the match is playing, team IDs come from the user's match play and the league from
		// TeamGroupTBL. Otherwise the TeamInfo comes from the match data manager and the league
		// from the season team list.
		if( seasonMgr.seasonInfo.isMatchPlaying )
		{
			Season.MatchPlay matchplay = seasonMgr.GetUserMatchPlay();
			if( null == matchplay ) return false;

			Season.MatchInfo matchInfo = matchplay.matchInfo;
			if( null == matchInfo ) return false;

			Match.TeamInfo teamInfo = new Match.TeamInfo();
			teamInfo.fieldType = type;
			// Only side and team ID are known here; the team number is filled from TeamListData
			// before the block is drawn.
			teamInfo.teamID = type == FieldType.Away ? matchInfo.awayTeamID : matchInfo.homeTeamID ;

			TeamListData teamListData = Manage.Utility.GetTeamListData( teamInfo.teamID );
			if( teamListData == null ) return false;

			teamInfo.teamNo = teamListData.teamNo;

			uiTeam.ApplyTeamInfo( teamInfo );

			//팀리그확인
			TeamGroupData teamGroupData = TeamGroupTBL.GetData(teamInfo.teamNo);
			// Returning here leaves the block drawn but keeps that side's previous league value.
			if(teamGroupData == null ) return false;

			if( type == FieldType.Away )
				awayTeamLeague = teamGroupData.teamLeague;
			else
				homeTeamLeague = teamGroupData.teamLeague;
		}
		else
		{
			Match.TeamInfo teamInfo = seasonMgr.matchDataMgr.teamMgr.GetTeam( type );
			if( null == teamInfo ) return false;


			uiTeam.ApplyTeamInfo( teamInfo );

			//팀리그확인
			Season.Team seasonTeam = seasonMgr.teamMgr.FindTeam(teamInfo.teamID);
			// A team missing from the season list keeps its earlier league value.
			if(seasonTeam != null)
			{
				if(type == FieldType.Away)
					awayTeamLeague = seasonTeam.league;
				else
					homeTeamLeague = seasonTeam.league;
			}
		}

		return true;
	}

	private void SetSeriesName(SeasonSeries series)
	{
		UIUtil.SetLabel( label_SeasonTitle, Season.App.Utility.GetSeasonSeriesName(series) );
	}

	private void SetRoundNumber( int roundNo )
	{
		UIUtil.SetLabel( label_RoundNumber, Manage.Utility.GetStringFormat( 911021, roundNo ) );
	}

	private void SetResumeInfo( Season.ResumeInfo info )
	{
		UIUtil.SetLabel( label_MatchInning, Season.App.Utility.GetSeasonInningTypeName(info.inning, info.inningType) );
		// Away score comes first: away 3 and home 2 show as 3:2.
		UIUtil.SetLabel( label_MatchScore, string.Format("{0}:{1}", info.awayScore, info.homeScore) );
	}

	//인터리그확인
	private void SetActiveInterLeagueInfo()
	{
		// Both leagues start at 0 until ApplyTeamInfo sets them, so two unset sides count as the
		// same league.
		if(awayTeamLeague != homeTeamLeague)
		{
			UIUtil.SetActive(go_InterLeagueInfo, true);
		}
		else
		{
			UIUtil.SetActive(go_InterLeagueInfo, false);
		}
	}
}

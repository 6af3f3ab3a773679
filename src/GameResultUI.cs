/*
 * Builds the end-of-game screen. OnEnter activates it only in the GameEnd state while
 * gameMgr.isHomerun is false, and then Apply runs. Apply fills a TeamScore panel for each side,
 * the stadium name, and a win, lose or draw badge. All data is read through properties from the
 * shared Match.Instance managers at the time of each access. TeamScore draws one team's info, mode
 * text, versus rank emblem and score, and dims the side with fewer runs.
 */
using UnityEngine;

public class GameResultUI : UIBase, Match.IGameStateUI
{		
	/// <summary>
	/// One team's panel, serializable so both sides can be set in the inspector; Apply reads
	/// team.teamInfo without a null check.
	/// </summary>
	[System.Serializable]
	public class TeamScore
	{
		public Unit.TeamInfoUI unit_TeamInfo;

		public UILabel label_ModeInfo;
		
		public UISprite		sprite_VersusRank;
		public UISprite		sprite_VersusRank_S;

		public UILabel label_Score;
		
		public void Apply(Match.Team team, int score, bool bLose)
		{
			if ( unit_TeamInfo != null )
			{
				unit_TeamInfo.Apply(team.teamInfo, false);
				unit_TeamInfo.SetTeamSubColorFromTeamID(team.teamInfo.teamID, 0.4f);
			}

			if ( label_ModeInfo != null )
			{
				// The label is hidden first and shown only when mode info exists, so without mode
				// info it stays hidden.
				UIUtil.SetActive(label_ModeInfo, false);

				if( dataMgr.gameModeInfo != null )
				{
					UIUtil.SetActive(label_ModeInfo, true);

					// GetValueString gets true for the away team and false for the home team,
					// decided by comparing the team reference with the game manager's away team.
					UIUtil.SetLabel(label_ModeInfo, dataMgr.gameModeInfo.GetValueString(team == Match.Instance.gameMgr.awayTeam));
				}
			}

			if ( sprite_VersusRank != null )
			{
				UIUtil.SetActive(sprite_VersusRank, false);

				// Only Versus mode shows a rank emblem; in every other mode it stays hidden.
				switch( gameMode )
				{
				case Match.GameMode.Versus :
					{
						VersusModeInfo modeInfo = dataMgr.GetGameModeInfo<VersusModeInfo>();
						if( modeInfo != null )
						{
							bool bAway = (team == Match.Instance.gameMgr.awayTeam) ? true : false;

							// The rank ID is the away or home value of the versus info. For
							// example, the home side with homeValue 5 looks up (modeType, 5) in
							// the table.
							int rankID = ( bAway ) ? modeInfo.awayValue : modeInfo.homeValue;

							VersusUserGroupPointData vudata = VersusUserGroupPointTBL.GetData(modeInfo.modeType, rankID);
							if( vudata != null )
							{
								UIUtil.SetActive(sprite_VersusRank, true);

								Manage.Utility.SetGradeEmblemAtlas(sprite_VersusRank, vudata.classIcon);

								Manage.Utility.SetGradeEmblemAtlas(sprite_VersusRank_S, vudata.classMark_S);
							}
						}
					}
					break;

				default :
					break;
				}
			}

			if ( label_Score != null )
			{
				UIUtil.SetLabel(label_Score, score);
			}

			// A draw dims neither side, because bLose is true only for a strictly lower score.
			if ( bLose == true )
			{
				SetLose();
			}
		}

		/// <summary>
		/// Grays the team colors (sub color at 0.4 alpha) and fades the score label to 0.6 alpha.
		/// </summary>
		private void SetLose()
		{
			if ( unit_TeamInfo != null )
			{
				Color col = CustomColor.Color_02;
				col.a = 0.4f;
				unit_TeamInfo.SetTeamSubColor(col);

				unit_TeamInfo.SetTeamColor(CustomColor.Color_02);

				unit_TeamInfo.SetTeamNameColor(CustomColor.Color_04);
			}

			if ( label_Score != null )
			{
				Color col = CustomColor.Color_07;
				col.a = 0.6f;
				label_Score.color = col;
			}
		}
		
		private Match.DataManager dataMgr
		{
			get { return Match.Instance.dataMgr; }
		}

		private Match.GameMode gameMode
		{
			get { return Match.Instance.gameMode; }
		}
	}

	[SerializeField] private TeamScore awayTeam;
	[SerializeField] private TeamScore homeTeam;
	
	[SerializeField] private UILabel label_StadiumName;

	[SerializeField] private UISprite sprite_Win;
	[SerializeField] private UISprite sprite_Lose;
	[SerializeField] private UISprite sprite_Draw;

	private Match.DataManager dataMgr
	{
		get { return Match.Instance.dataMgr; }
	}

	private Match.GameManager gameMgr
	{
		get { return Match.Instance.gameMgr; }
	}

	private Match.GameScore gameScore
	{
		get { return gameMgr.gameInfo.gameScore; }
	}


	public void Apply()
	{
		if ( awayTeam != null )
		{
			// For example, away 2 and home 5 give the away side bLose true and the home side
			// false.
			bool bLose = (gameScore.awayScore < gameScore.homeScore) ? true : false;

			awayTeam.Apply(gameMgr.awayTeam, gameScore.awayScore, bLose);
		}

		if ( homeTeam != null )
		{
			bool bLose = ( gameScore.homeScore < gameScore.awayScore ) ? true : false;

			homeTeam.Apply(gameMgr.homeTeam, gameScore.homeScore, bLose);
		}

		if ( label_StadiumName != null )
		{
			StadiumData stadium = Manage.Utility.GetStadiumData(dataMgr.setInfo.stadiumID);

			if ( stadium != null )
			{
				UIUtil.SetLabel(label_StadiumName, stadium.name);
			}
		}

		// 1, -1 or 0 from the local player's side, as worked out by JudgeWinner.
		int victory = JudgeWinner();
		// Spectators see none of the three badges.
		bool bObserb = gameMgr.isWatch;

		if ( sprite_Win != null )
		{
			UIUtil.SetActive(sprite_Win, (!bObserb && victory == 1 ));
		}
		if ( sprite_Lose != null )
		{
			UIUtil.SetActive(sprite_Lose, (!bObserb && victory == -1 ));
		}
		if ( sprite_Draw != null )
		{
			UIUtil.SetActive(sprite_Draw, (!bObserb && victory == 0 ));
		}
	}

	/// <summary>
	/// Returns 1 if the team flagged isMyTeam won, -1 if it lost, and 0 for a tie or when neither
	/// team is flagged. If both are flagged, the home check runs last and decides. For example,
	/// with home as my team and away 3 to home 4, awayScore &lt; homeScore gives 1.
	/// </summary>
	private int JudgeWinner()
	{
		int victory = 0;

		if ( gameMgr.awayTeam.isMyTeam == true )
		{  
			if ( gameScore.awayScore < gameScore.homeScore )
			{
				victory = -1;
			}
			else if ( gameScore.awayScore > gameScore.homeScore )
			{
				victory = 1;
			}
		}
		if ( gameMgr.homeTeam.isMyTeam == true )
		{
			if ( gameScore.awayScore < gameScore.homeScore  )
			{
				victory = 1;
			}
			else if ( gameScore.awayScore > gameScore.homeScore )
			{
				victory = -1;
			}
		}

		return victory;
	}




	#region INTERFACE
	
	public void OnEnter(Match.StateType state)
	{
		// The state decides activity first, and Apply runs only when that leaves the UI active.
		SetActive(state);

		if ( isActive == false )
		{
			return;
		}

		Apply();
	}

	public void OnUpdate(Match.StateType state)
	{
	}
	
	public void OnExit(Match.StateType state)
	{
	}
	
	public void SetActive(Match.StateType state)
	{
		bool bActive = false;

		switch( state )
		{
		case Match.StateType.GameEnd :
			{
				// In GameEnd the screen is hidden whenever isHomerun is set.
				bActive = ( gameMgr.isHomerun == false ) ? true : false;
			}
			break;

		default :
			break;
		}

		SetActive(bActive);
	}
	
	#endregion
}

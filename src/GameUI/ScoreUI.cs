/*
 * Drives the scoreboard. Apply fills both team panels and then the score labels and attack
 * markers, while Refresh updates only the scores and attack markers for later changes in the same
 * match. Each team setter takes one flag or a pair of IDs and sends the away value to the away
 * panel and the negated or home value to the home panel. From a single boolean the two panels
 * therefore always get opposite values. A team panel that is not assigned is skipped.
 */
using UnityEngine;

/// <summary>
/// File : ScoreUI.cs
/// Desc : 스코어
/// </summary>
//*-----------------------------------------------------------------------------
namespace GameUI
{ 
    public class ScoreUI : UIBase
    {
		/// <summary> 스코어 - 원정 팀 </summary>
		[SerializeField]
		private MatchTeamInfoUI game_AwayTeam;
		/// <summary> 스코어 - 홈 팀 </summary>
		[SerializeField]
		private MatchTeamInfoUI game_HomeTeam;

		/// <summary> 스코어 - 원정 팀 라벨 </summary>
		[SerializeField]
		private UILabel label_AwayScore;
		/// <summary> 스코어 - 홈 팀 라벨 </summary>
		[SerializeField]
		private UILabel label_HomeScore;


		//*---------------------------------------------------------------------
		//*---------------------------------------------------------------------
		public void Apply(Match.TeamInfo awayTeam, Match.TeamInfo homeTeam, int awayScore, int homeScore, bool isAwayAttack)
		{
			// isAwayAttack goes to the away panel unchanged and to the home panel negated, so one
			// panel gets true and the other false.
			if (null != game_AwayTeam)
			{
				game_AwayTeam.Apply(awayTeam, isAwayAttack);
			}
			if (null != game_HomeTeam)
			{
				game_HomeTeam.Apply(homeTeam, !isAwayAttack);
			}
			// Refresh passes the same attack flag to the panels that they just received, then
			// writes the score labels.
			Refresh(awayScore, homeScore, isAwayAttack);
		}

		//*---------------------------------------------------------------------
		//*---------------------------------------------------------------------
		public void Refresh(int awayScore, int homeScore, bool isAwayAttack)
		{
			SetScore(awayScore, homeScore);
			SetIsAttackTEam(isAwayAttack);
		}

		//*---------------------------------------------------------------------
		//*---------------------------------------------------------------------
		public void SetScore(int awayScore, int homeScore)
		{
			// Scores are written as plain integer text, so 10 becomes "10". The labels are passed
			// straight to UIUtil.SetLabel without a null check here.
			UIUtil.SetLabel(label_AwayScore, awayScore.ToString());
			UIUtil.SetLabel(label_HomeScore, homeScore.ToString());
		}

		/// <summary> 스코어 - 팀명 표시 </summary>
		public void SetTeamName(int awayID, int homeID, UnitEnum.Language language, UnitEnum.Length length)
		{
			if (null != game_AwayTeam)
			{
				game_AwayTeam.SetTeamNameFromTeamID(awayID, language, length);
			}
			if (null != game_HomeTeam)
			{
				game_HomeTeam.SetTeamNameFromTeamID(homeID, language, length);
			}
		}

		//*---------------------------------------------------------------------
		//*---------------------------------------------------------------------
		public void SetTeamColor(int awayID, int homeID)
		{
			if (null != game_AwayTeam)
			{
				// Both panels get the same 1f as the second argument of SetTeamColorFromTeamID;
				// only the team IDs differ.
				game_AwayTeam.SetTeamColorFromTeamID(awayID, 1f);
			}
			if (null != game_HomeTeam)
			{
				game_HomeTeam.SetTeamColorFromTeamID(homeID, 1f);
			}
		}

		//*---------------------------------------------------------------------
		//*---------------------------------------------------------------------
		public void SetIsUserTeam(bool bAway)
		{
			if (null != game_AwayTeam)
			{
				game_AwayTeam.SetIsUserTeam(bAway);
			}
			if (null != game_HomeTeam)
			{
				game_HomeTeam.SetIsUserTeam(!bAway);
			}
		}

		//*---------------------------------------------------------------------
		//*---------------------------------------------------------------------
		public void SetIsAttackTEam(bool bAway)
		{
			if (null != game_AwayTeam)
			{
				game_AwayTeam.SetIsAttackTeam(bAway);
			}
			if (null != game_HomeTeam)
			{
				game_HomeTeam.SetIsAttackTeam(!bAway);
			}
		}
    };
};

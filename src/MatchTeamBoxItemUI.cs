/*
 * Fills one row of a match list: it decides the match outcome once from the end flag and both
 * scores, then draws the away side and the home side in turn through the same per-side routine.
 * Each side uses its TeamOrder value as an index into the logo, color, player and team name
 * arrays, so each array needs an entry at both indices. The outcome decides whether a side shows
 * its team short name, a dash or its pitcher card, and which background color it gets.
 */
using UnityEngine;

public class MatchTeamBoxItemUI : UIDragScrollView
{
	[SerializeField] private UILabel label_score;
	[SerializeField]
	private UISprite[] sprite_logo;

	[SerializeField]
	private UISprite[] sprite_color;

	[SerializeField]
	private Unit.PlayerBaseUI[] uiPlayerBase;

	[SerializeField]
	private UILabel[] label_TeamName;

	// 경기결과 타입.
	private enum Type
	{
		beforePlay = 0,
		awaywin,
		homewin,
		draw,
	}

	public void Apply(Season.MatchInfo match)
	{
		// Stays beforePlay unless isMatchEnd is set, so the scores of an unfinished match are
		// never compared.
		Type type = Type.beforePlay;

		if (match.isMatchEnd)
		{
			if (match.homeTeamScore > match.awayTeamScore)
			{
				type = Type.homewin;			
			}
			else if (match.homeTeamScore < match.awayTeamScore)
			{
				type = Type.awaywin;
			}
			else
			{
				type = Type.draw;
			}
		}

		// Example: away 5 and home 3 give awaywin, so both sides show pitcher cards, the away
		// background takes color 15, the home one takes color 20, and the score reads "5   :   3"
		// with the away score first.
		Apply(match, (int)Match.TeamOrder.AWAY, type);
		Apply(match, (int)Match.TeamOrder.HOME, type);

		if (match.isMatchEnd)
		{
			UIUtil.SetLabel(label_score,match.awayTeamScore.ToString() + "   :   " +match.homeTeamScore.ToString());
		}
		else
		{
			UIUtil.SetLabel(label_score, "VS");
		}
	}

	private void Apply(Season.MatchInfo match, int index, Type type)
	{
		SetPitcherInfo(match,index, type);
		SetMatchResultBGColor(index, type);
	}

	// 선수정보정보
	private void SetPitcherInfo(Season.MatchInfo match, int index, Type type)
	{
		int teamID = (index == (int)Match.TeamOrder.AWAY)? match.awayTeamID: match.homeTeamID;
		int pitcherID = (index == (int)Match.TeamOrder.AWAY) ? match.awayPitcherUID : match.homePitcherUID;

		TeamListData teamData = TeamListTBL.GetData(teamID);
		TeamGroupData group = TeamGroupTBL.GetData(Manage.Utility.GetTeamNoFromTeamID(teamID));

		// 팀로고 탑재.
		UIUtil.SetSprite(Manage.Utility.GetTeamSymbolAtlas_64(sprite_logo[index]), teamData.teamLogo_Temp01);
		

		if (type == Type.beforePlay)
		{
			UIUtil.SetActive(uiPlayerBase[index], false);
			UIUtil.SetActive(label_TeamName[index],true);
			UIUtil.SetLabel(label_TeamName[index], Manage.Utility.GetString(group.teamNameShortNo));
		}
		else if(type == Type.draw)
		{
			UIUtil.SetActive(uiPlayerBase[index], false);
			UIUtil.SetActive(label_TeamName[index], true);
			UIUtil.SetLabel(label_TeamName[index], "-");
		}
		else
		{
			PlayerBase pitcherBase = PlayerFactory.BuildNewCard(pitcherID);
			UIUtil.SetActive(label_TeamName[index], false);
			UIUtil.SetActive(uiPlayerBase[index], true);
			// 선수정보.
			uiPlayerBase[index].Apply(pitcherBase);
		}	
	}

	// 경기결과 배경색.
	private void SetMatchResultBGColor(int index, Type type)
	{
		if (type == Type.draw || type == Type.beforePlay)
		{
			sprite_color[index].color = CustomColor.Color_10;
		}
		else if ((type == Type.awaywin && index == (int)Match.TeamOrder.AWAY) ||
				 (type == Type.homewin && index == (int)Match.TeamOrder.HOME))
		{
			UIUtil.SetColor(sprite_color[index], ContentsColorTBL.GetColor(15));
		}
		else
		{
			UIUtil.SetColor(sprite_color[index], ContentsColorTBL.GetColor(20));
		}
	}
}

/*
 * Holds a team's info and switches the attack and user marks on the score panel. Name and color
 * calls go to the inner team info widget and do nothing when none is assigned.
 */
using UnityEngine;
using Match;

/// <summary>A team's name, color and attack / user marks on the in-game score panel.</summary>
public class MatchTeamInfoUI : UIBase
{
	[SerializeField] Unit.TeamInfoUI unit_TeamInfo;
	[SerializeField] GameObject object_Attack;
	[SerializeField] GameObject object_User;

	public TeamInfo teamInfo { get; private set; }

	public void Apply(TeamInfo info, bool isAttack)
	{
		teamInfo = info;
		SetIsAttackTeam(isAttack);
		// A null info turns the user mark off.
		SetIsUserTeam(info != null && info.isUserTeam);
	}

	public void SetIsAttackTeam(bool value) { UIUtil.SetActive(object_Attack, value); }
	public void SetIsUserTeam(bool value) { UIUtil.SetActive(object_User, value); }

	public void SetTeamColorFromTeamID(int teamID, float alpha)
	{
		if (unit_TeamInfo != null) unit_TeamInfo.SetTeamColorFromTeamID(teamID, alpha);
	}

	public void SetTeamNameFromTeamID(int teamID, UnitEnum.Language language, UnitEnum.Length length)
	{
		if (unit_TeamInfo != null) unit_TeamInfo.SetTeamNameFromTeamID(teamID, language, length);
	}
}

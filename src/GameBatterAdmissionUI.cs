/*
 * Shows the batter panel when a hitter comes up: the batter's card with the attacking team's
 * emblem and colour, a record block, and a one-line summary of today's hits, at-bats and latest
 * plate results. OnEnter checks visibility through SetActive and calls Apply only when the panel
 * is active. Apply builds the summary through ApplyTodayRecs, which takes its result text from
 * ApplyTodaySituation. The batter is read from the attacking team's curBatter at the time of each
 * call.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using Match;
using System.Text;

public class GameBatterAdmissionUI : UIBase, Match.IGameStateUI
{
    #region Field
    [SerializeField]
    private Unit.PlayerBaseUI unit_PlayerBase;

    [SerializeField]
    private Unit.PlayerRecordUI unit_PlayerRecs;
	[SerializeField]
	private UILabel label_TodayRecs;
    #endregion
    #region Property
    private Match.GameManager gameMgr { get { return Match.Instance.gameMgr; } }
    private Match.Player batter { get { return gameMgr.attackTeam.curBatter; } }
    #endregion
    #region Method

    public void Apply()
    {
        if (unit_PlayerBase != null)
        {
            unit_PlayerBase.Apply(batter.playerBase);
            unit_PlayerBase.SetTeamEmblemFromTeamID(gameMgr.attackTeam.teamInfo.teamID, UnitEnum.TeamEmblem.Emblem_Primart);
            unit_PlayerBase.SetTeamColorFromTeamID(gameMgr.attackTeam.teamInfo.teamID, .4f);
        }

        unit_PlayerRecs.Apply(Manage.Utility.GetRecord(true));

		ApplyTodayRecs();
    }

	/// <summary>
	/// The format string always produces text, so the label is set whenever it exists. The result
	/// list is added in parentheses only when ApplyTodaySituation returns some.
	/// </summary>
	private void ApplyTodayRecs()
	{
        StringBuilder sb = new StringBuilder();
        sb.AppendFormat("[{0}]{1}/{2}", CustomColor.Color_11.ToString(), batter.batterRec.HIT, batter.batterRec.AB);

		string todaySituation = ApplyTodaySituation();

		if(string.IsNullOrEmpty(todaySituation) == false)
		{
            sb.Append(" ( ").Append(todaySituation).Append(" ) ");
        }

        if (0 < sb.Length && label_TodayRecs != null)
		{
            UIUtil.SetLabel(label_TodayRecs, sb.ToString());
		}
    }

	/// <summary>
	/// Walks the batter's situations for the current half-inning type from the last entry to the
	/// first. Each hit, home run or out becomes result text plus " - " and is prepended, so the
	/// kept results read in list order. It stops after three counted results and trims the final
	/// three-character separator. For example, four countable entries A, B, C, D give "B - C - D".
	/// Returns null when the list is empty or nothing counted.
	/// </summary>
	private string ApplyTodaySituation()
	{
		List<GameSituationInfo> list = gameMgr.gameSituation.GetListFromPlayerID(batter.playerID, gameMgr.gameInfo.gameScore.inningType);

		if(list == null || list.Count <= 0)
		{
			return null;
		}

		StringBuilder sb = new StringBuilder();
		string msg = null;
		int count = 0;

        for (int i = list.Count - 1; i >= 0; i--)
        {
			// The builder is reused for every entry, so it is emptied first. An entry that matches
			// no case leaves it empty and is skipped below.
			if(0 < sb.Length)
			{
				sb.Remove(0, sb.Length);
			}

			switch(list[i].situation)
			{
				case GameSituationType.HIT:
                case GameSituationType.HIT_2B:
                case GameSituationType.HIT_3B:
					{
						sb.Append(Unit.Utility.GetResultFromSituationType(list[i].situation));
						
						if(0 < list[i].extraValue)
						{
							// The extra value is drawn in Color_13, then Color_11 is restored so
							// the rest of the line keeps the colour set in ApplyTodayRecs.
							sb.AppendFormat("([-][{0}]{1}{2}[-][{3}])", CustomColor.Color_13.ToString(), list[i].extraValue, Manage.Utility.GetString(900107), CustomColor.Color_11.ToString());
						}

                        sb.Append(" - ");
                        count++;
                    }
					break;
				case GameSituationType.HR:
					{
						sb.Append(Unit.Utility.GetResultFromSituationType(list[i].situation, list[i].extraValue));
						sb.Append(" - ");
                        count++;
                    }
					break;
				case GameSituationType.SO:
				case GameSituationType.GO:
				case GameSituationType.AO:
				case GameSituationType.GDP:
					{
						sb.Append(Unit.Utility.GetResultFromSituationType(list[i].situation));
						sb.Append(" - ");
                        count++;
                    }
					break;
			}

            if (0 < sb.Length)
			{
				msg = string.Format("{0}{1}", sb.ToString(), msg);

				if(3 <= count)
				{
					break;
				}
            }
        }

		if(string.IsNullOrEmpty(msg) == false)
		{
			msg = msg.Remove(msg.Length - 3, 3);
		}

		return msg;
	}

    #endregion

    #region Method Interface

    public void OnEnter(Match.StateType state)
    {
        SetActive(state);

        if (isActive == false)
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

    /// <summary>
    /// The panel shows on BatterAdmission, and on ChangePlayer only when the attacking team is
    /// changing its batter. All other states hide it.
    /// </summary>
    public void SetActive(Match.StateType state)
    {
        bool show = false;

        switch (state)
        {
            case Match.StateType.BatterAdmission:
                show = true;
                break;
            case Match.StateType.ChangePlayer:
                show = gameMgr.attackTeam.changePlayerRole == E_PLAYER_POSITION.ePP_BATTER;
                break;
        }

        base.SetActive(show);
    }

    #endregion
}

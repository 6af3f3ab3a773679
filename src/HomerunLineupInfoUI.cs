using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The batters of the roster on the homerun start screen; one is picked for the run.
/// </summary>
public class HomerunLineupInfoUI : UIBase
{
	public TeamManageLineupGroupUI uiLineupGroup;

	public System.Action<int> onClickLineupCard { get; set; }

	List<PlayerBase> players = new List<PlayerBase>();
	TeamManage.SetInfo setInfo;

	public override void Init()
	{
		base.Init();

		// The cards show batters; the pick is marked by the scene (uiLineupGroup.SetSelectCard).
		setInfo = new TeamManage.SetInfo( TeamManage.ContentsType.HomeRunModeScene, 0, TeamManage.Roster.LineupType.Batter, true, true );

		uiLineupGroup.Init();
		uiLineupGroup.onClickCard = OnClickLineupCard;
	}

	public void RefreshLineup(List<PlayerBase> list)
	{
		players = (list != null) ? list : new List<PlayerBase>();
		uiLineupGroup.Apply( setInfo, players );
	}

	void OnClickLineupCard(int uID)
	{
		if (onClickLineupCard != null) onClickLineupCard(uID);
	}

	/// <summary>
	/// Picks the first batter of the lineup.
	/// </summary>
	public void SetSelectFirstPlayer()
	{
		if (0 < players.Count && players[0] != null && onClickLineupCard != null) onClickLineupCard(players[0].uniqueID);
	}
}

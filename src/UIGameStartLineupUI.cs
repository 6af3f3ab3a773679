/*
 * Pre-game lineup rows that follow GameLineupItem but are tinted with the team color for teamID.
 * MatchStartLineupTeamItem is a team-level item with an empty Apply. Unlike GameLineupItem, rec
 * goes to the record widget without a null check.
 */
using UnityEngine;

public class MatchStartLineupItem : UIBase
{	
	public Match.Player player	{ get; private set; }

	[SerializeField] private Unit.PlayerBaseUI unit_PlayerBase;
	[SerializeField] private Unit.PlayerRecordUI unit_PlayerRecord;
	[SerializeField] private	UISprite	sprite_SelectBG;

	public void Apply(int teamID, Match.Player player, IRecord rec, bool isBatter)
	{

		// Stored before the null check, so a null player clears the reference without touching the
		// widgets.
		this.player = player;

		if ( player == null )
		{
			return;
		}

		if ( unit_PlayerBase != null )
		{
			unit_PlayerBase.Apply(player.playerBase);
			unit_PlayerBase.SetPlayerPosition((isBatter == true) ? player.lineupData.batter_pos : player.lineupData.pitcher_pos);
			unit_PlayerBase.SetPlayerSlotIndex(( isBatter == true ) ? player.lineupData.batter_idx : player.lineupData.pitcher_idx, ( isBatter == false ) );
			// The team tint uses full alpha, unlike the 0.4 sub colors elsewhere.
			unit_PlayerBase.SetTeamColorFromTeamID(teamID, 1.0f);
			unit_PlayerBase.SetPlayerOverall(player.realOverall);
		}

		if ( unit_PlayerRecord != null )
		{
			unit_PlayerRecord.Apply(rec);
		}

		Card.Utility.AllSetPlayerCardIconAtlas(this.gameObject);

		SetSelected(false);
	}

	public void SetSelected(bool bSelect)
	{
		if ( sprite_SelectBG != null )
		{
			UIUtil.SetActive(sprite_SelectBG, bSelect);
		}
	}
}

public class MatchStartLineupTeamItem : UIBase
{	
	/// <summary>
	/// Empty body: calling Apply changes nothing.
	/// </summary>
	public void Apply(Match.Player player, IRecord rec)
	{
	}
}

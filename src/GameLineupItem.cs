/*
 * Shows one player row of a lineup: base info, position, slot index and overall, an optional
 * record, and a highlight sprite whose active state is read back as isSelected.
 */
using UnityEngine;

public class GameLineupItem : UIBase
{
	public Match.Player player	{ get; private set; }

	[SerializeField] private Unit.PlayerBaseUI unit_PlayerBase;
	[SerializeField] private Unit.PlayerRecordUI unit_PlayerRecord;
	[SerializeField] private	UISprite	sprite_SelectBG;

	public bool isSelected
	{
		// Selection is the highlight sprite's own active state; without that sprite the row never
		// counts as selected.
		get { return ( sprite_SelectBG != null ) ? sprite_SelectBG.gameObject.activeSelf : false; }
	}

	public void Apply(Match.Player player, IRecord rec, bool isBatter)
	{
		// The player is stored before the null check, so a null call clears the reference but
		// leaves the widgets showing what they had.
		this.player = player;

		if ( player == null )
		{
			return;
		}

		if ( unit_PlayerBase != null )
		{
			unit_PlayerBase.Apply(player.playerBase);
			unit_PlayerBase.SetPlayerPosition((isBatter == true) ? player.lineupData.batter_pos : player.lineupData.pitcher_pos);
			// Batter rows use the batting position and order, other rows use the pitcher fields,
			// and the second argument is true only for the pitcher case.
			unit_PlayerBase.SetPlayerSlotIndex(( isBatter == true ) ? player.lineupData.batter_idx : player.lineupData.pitcher_idx, ( isBatter == false ) );

			unit_PlayerBase.SetPlayerOverall(player.realOverall);
		}

		if ( rec != null && unit_PlayerRecord != null )
		{
			unit_PlayerRecord.Apply(rec);
		}

		Card.Utility.AllSetPlayerCardIconAtlas(this.gameObject);

		// Each Apply resets the row to unselected.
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

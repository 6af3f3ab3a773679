/*
 * Shows the current pitcher's card, stamina bar and pitch count, and falls back to a blank state
 * when no pitcher is given.
 */
using Manage;
using Unit;
using UnityEngine;

public class MatchPitcherSituationItem : UIBase
{
	[SerializeField]
	private Unit.PlayerBaseUI unit_PlayerBase = null;

	[SerializeField]
	private UIProgressBar progress_Stamina = null;

	[SerializeField]
	private UILabel label_BallCount = null;

	public void Apply(Match.Player player)
	{
		if(player == null)
		{
			// A null pitcher clears the card and shows "-" for the pitch count, rather than hiding
			// the item.
			Reset();

			return;
		}

		if(unit_PlayerBase != null)
		{
			unit_PlayerBase.Apply(player.playerBase);
			unit_PlayerBase.SetPlayerPosition(player.lineupData.pitcher_pos, true);
			unit_PlayerBase.SetPlayerOverall(player.realOverall);
		}

		if(progress_Stamina != null)
		{
			UIUtil.SetActive(progress_Stamina, true);
			UIUtil.SetProgressBar(progress_Stamina, player.StaminaRate, true);
		}

		if(label_BallCount != null)
		{
			UIUtil.SetLabel(label_BallCount, player.playerBase.pitchCount, null);
		}
	}

	private void Reset()
	{
		if(unit_PlayerBase != null)
		{
			unit_PlayerBase.Apply(null);
		}

		if(progress_Stamina != null)
		{
			// The stamina bar is hidden here until Apply shows it again.
			UIUtil.SetActive(progress_Stamina, false);
		}

		if(label_BallCount != null)
		{
			UIUtil.SetLabel(label_BallCount, "-", null);
		}
	}
}

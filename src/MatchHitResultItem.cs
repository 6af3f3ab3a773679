/*
 * One hit-result banner tied to a single TurnResult set in the inspector. SetActive(TurnResult)
 * shows it when the result matches, Set and SetRecord fill the player, team and record text, and
 * EndAnimation hides it. Showing the banner restarts an attached InactiveTimer.
 */
using UnityEngine;

public class MatchHitResultItem : UIBase
{
	[SerializeField] private UILabel label_Record;
	[SerializeField] private Unit.TeamInfoUI unit_TeamInfo;
	[SerializeField] private	Unit.PlayerBaseUI unit_PlayerBase;
	[SerializeField] private UnityEngine.Animation animation;

	/// <summary>
	/// Max stands for no result, and SetActive(TurnResult) hides the banner for it.
	/// </summary>
	[SerializeField] private Match.TurnResult enum_Result = Match.TurnResult.Max;

	public void Set(Match.Player player, int teamID)
	{
		if ( player == null )
		{
			return;
		}

		if ( unit_PlayerBase != null )
		{
			unit_PlayerBase.SetPlayerName(player.playerBase.name);
			unit_PlayerBase.SetPlayerYear(player.playerBase, UnitEnum.Size.Large, false);
		}

		if ( unit_TeamInfo != null )
		{
			unit_TeamInfo.SetTeamEmblemFromTeamID(teamID, UnitEnum.TeamEmblem.Emblem_Primart);
			unit_TeamInfo.SetTeamColorFromTeamID(teamID, 1.0f);
			unit_TeamInfo.SetTeamSubColorFromTeamID(teamID, 0.4f);				
		}
	}

	public override void SetActive(bool value)
	{
		base.SetActive(value);

		if ( value == true )
		{
			// Calling OnDisable then OnEnable restarts the timer on every show, even when the
			// banner was already active.
			InactiveTimer timer = GetComponent<InactiveTimer>();
			if ( timer != null )
			{
				timer.OnDisable();
				timer.OnEnable();
			}
		}
	}

	public void SetActive(Match.TurnResult _res)
	{
		if( _res == Match.TurnResult.Max )
		{
			SetActive(false);
			return;
		}

		// Other banners simply toggle on a match. The InFieldFly banner is never hidden here: for
		// a different result it plays its second clip, unless that clip is already playing.
		if( enum_Result != Match.TurnResult.InFieldFly )
		{
			SetActive( _res == enum_Result );
		}
		else if( animation != null )
		{
			if( _res == enum_Result )
			{
				SetActive( true );
			}
			else if( !animation.IsPlaying("Eff_HitResult_REC_InFieldFly_2") )
			{
				animation.Play ("Eff_HitResult_REC_InFieldFly_2");
			}
		}
	}

	public void SetRecord(string recString)
	{
		// All-star games show no record text.
		if( Match.Instance.gameMgr.isAllStar == true )
		{
			UIUtil.SetActive(label_Record, false);

			return;
		}


		if ( label_Record != null )
		{
			// Null or empty text hides the label.
			UIUtil.SetActive(label_Record, (string.IsNullOrEmpty(recString)==false));

			UIUtil.SetLabel(label_Record, recString);
		}
	}

	public void EndAnimation()
	{
		SetActive(false);
	}
}

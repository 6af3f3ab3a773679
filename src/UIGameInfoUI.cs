/*
 * GameNameCardItem floats a player's name card over the field. On each Refresh it projects the
 * player's 3D name-card anchor into NGUI space, and it shows one stat whose type depends on
 * defense and catching. GameStaffStatViewItem fills four staff labels, with a placeholder string
 * where a staff member is null.
 */
using UnityEngine;

public class GameNameCardItem : UIBase
{
	public Match.Player player	{ get; private set; }
	public bool isCatchBall		{ get; private set; }

	[SerializeField] private	Unit.PlayerBaseUI	unit_Base;
	[SerializeField] private	Unit.PlayerStatUI	unit_Stat;

	private Match.GameManager gameMgr
	{
		get { return Match.Instance.gameMgr; }
	}

	/// <summary>
	/// Apply has to come before Refresh, which reads player.playerNameCard without a null check.
	/// </summary>
	public void Apply(Match.Player player, bool isCatchBall = false)
	{  
		this.player = player;
		this.isCatchBall = isCatchBall;

		// PLAYER
		if ( unit_Base != null )
		{
			unit_Base.Apply(player.playerBase);
		}
		// STAT
		RefreshStat();
	}

	public void Refresh(bool isCatchBall=false)
	{
		// The position is updated on every call, but the stat is redrawn only when isCatchBall
		// changes, so repeated calls with the same flag only move the card.
		transform.position = Match.GameUtil.WorldToNGUIWorld( player.playerNameCard.transform.position );

		if( this.isCatchBall != isCatchBall )
		{
			this.isCatchBall = isCatchBall;
			RefreshStat();
		}
	}

	private void RefreshStat()
	{
		// A missing player or stat widget is logged as an error and leaves the stat unchanged.
		if( player == null || unit_Stat == null) 
		{
			Debug.LogErrorFormat("[ GAMEUI :: NAMECARD ] player({0}) or unit_Stat({1}) is NULL", player == null, unit_Stat == null );
			return;
		}

		// TYPE
		if ( player.isDefender )
		{
			// Defenders show range while catching and control otherwise; attackers always show
			// speed.
			unit_Stat.SetType(0, isCatchBall ? UnitEnum.PlayerStat.B_Range : UnitEnum.PlayerStat.B_Control );
		}
		else
		{
			unit_Stat.SetType(0, UnitEnum.PlayerStat.B_Speed );
		}

		// STAT
		if ( gameMgr.isTutorial == true)
		{   
			// Tutorial games read stats from the base card data instead of the match player.
			unit_Stat.Apply(player.playerBase);  
		}
		else
		{
			unit_Stat.Apply(player);
		}
	}
}


public class GameStaffStatViewItem : UIBase
{
	[SerializeField] private Unit.StringUIs unit_Strings;

	[SerializeField] private	UILabel label_Manager;
	[SerializeField] private	UILabel label_Pitcher;
	[SerializeField] private	UILabel label_Batter;
	[SerializeField] private	UILabel label_Head;

	/// <summary>
	/// A null staff member shows a fixed string in ivory. Otherwise the label shows a formatted
	/// string with totalStat; for head it uses enchantDeck.value and a different format ID.
	/// </summary>
	public void Apply(StaffBase manager, StaffBase pitcher, StaffBase batter, StaffBase head)
	{
		if ( unit_Strings != null )
		{
			Unit.StringUIs.SetLabel(unit_Strings, 0, 910149);
			Unit.StringUIs.SetLabel(unit_Strings, 1, 910150);
			Unit.StringUIs.SetLabel(unit_Strings, 2, 910151);
			Unit.StringUIs.SetLabel(unit_Strings, 3, 910152);
		}
		
		if( label_Manager != null )
		{
			if( manager == null )
			{
				UIUtil.SetLabel(label_Manager, 910146, ContentsColorTBL.GetColor(ContentsColor.Ivory));
			}
			else
			{
				UIUtil.SetLabel(label_Manager, Manage.Utility.GetStringFormat(910147, manager.totalStat, ContentsColorTBL.GetColor(ContentsColor.DarkOrange)));
			}
		}
		
		if( label_Pitcher != null )
		{
			if( pitcher == null )
			{
				UIUtil.SetLabel(label_Pitcher, 910146, ContentsColorTBL.GetColor(ContentsColor.Ivory));
			}
			else
			{
				UIUtil.SetLabel(label_Pitcher, Manage.Utility.GetStringFormat(910147, pitcher.totalStat, ContentsColorTBL.GetColor(ContentsColor.DarkOrange)));
			}
		}
		
		if( label_Batter != null )
		{
			if( batter == null )
			{
				UIUtil.SetLabel(label_Batter, 910146, ContentsColorTBL.GetColor(ContentsColor.Ivory));
			}
			else
			{
				UIUtil.SetLabel(label_Batter, Manage.Utility.GetStringFormat(910147, batter.totalStat, ContentsColorTBL.GetColor(ContentsColor.DarkOrange)));
			}
		}
		
		if( label_Head != null )
		{
			if( head == null )
			{
				UIUtil.SetLabel(label_Head, 910146, ContentsColorTBL.GetColor(ContentsColor.Ivory));
			}
			else
			{
				UIUtil.SetLabel(label_Head, Manage.Utility.GetStringFormat(910148, head.enchantDeck.value, ContentsColorTBL.GetColor(ContentsColor.DarkOrange)));
			}
		}
	}
}

/*
 * Shows the defending team before play. Init creates one SmallCardItem under each card root and
 * sets the fixed captions. Apply, called from OnEnter in the DefenseLineupInfo state, fills the
 * team info, one card per defensive position, the occupied-stadium buff label and the staff
 * summary. The team is gameMgr.defenseTeam, read at the time of the call. Init has to run before
 * Apply, which indexes smallCards.
 */
using UnityEngine;

public class MatchDefenceLineupUI : UIBase, Match.IGameStateUI
{
	[SerializeField] private GameObject[] object_CardRoots;
	[SerializeField] private GameObject object_CardPrefab;

	[SerializeField] private Unit.TeamInfoUI unit_teamInfo;

	[SerializeField] private UILabel label_OccupyBuff;

	[SerializeField] private Unit.StringUIs			unit_StringUIs;

	[SerializeField] private GameStaffStatViewItem	item_StaffView;

	private SmallCardItem[] smallCards	{ get; set; }

	public override void Init()
	{
		base.Init();

		if( object_CardRoots != null && object_CardPrefab != null )
		{
			// Cards match roots by index; a null root leaves a null slot, which Apply skips.
			smallCards = new SmallCardItem[ object_CardRoots.Length ];
			for( int i=0; i<object_CardRoots.Length; ++i )
			{
                if ( object_CardRoots[i] != null )
                {
					smallCards[i] = UIUtil.GetPrefab<SmallCardItem>(object_CardRoots[i], object_CardPrefab, false);
                }
            }
		}

		SetStaticStrings();
	}

	public void Apply()
	{
		if( unit_teamInfo != null )
		{
			unit_teamInfo.Apply(team.teamInfo);
			unit_teamInfo.SetTeamSubColorFromTeamID(team.teamInfo.teamID, 0.4f);
		}

		if ( object_CardRoots != null )
		{
			for( int i=0; i<team.defender.Count; ++i)
			{
				if( i >= team.defender.Count)
					continue;

				// The loop index is cast to PlayerPosition, so defenders map to card slots in enum
				// order, and slots beyond defender.Count keep their earlier contents.
				Match.Player player = team.defender[ (PlayerPosition)i ];
				if( player == null )
					continue;

				if( smallCards[i] != null )
				{
					smallCards[i].Apply( player );
					// Defensive cards also show the player's condition indicator.
					smallCards[i].SetConditionActive(true);
				}
			}
		}

		if( label_OccupyBuff != null )
		{
			// An occupyStadiumID of 0 or less means no occupied stadium, shown as a fixed string
			// in ivory; otherwise the stadium name is shown in cobalt.
			if( team.teamInfo.occupyStadiumID <= 0 )
			{
				UIUtil.SetLabel(label_OccupyBuff, Manage.Utility.GetString(910138), ContentsColorTBL.GetColor(ContentsColor.Ivory));
			}
			else
			{
				UIUtil.SetLabel(label_OccupyBuff, Club.Utility.GetStadiumName(team.teamInfo.occupyStadiumID), ContentsColorTBL.GetColor(ContentsColor.Cobalt));
			}
		}

		if( item_StaffView != null )
		{
			item_StaffView.Apply(team.managerStaff, team.pticherStaff, team.batterStaff, team.headStaff);
		}
	}

	private void SetStaticStrings()
	{
		// Slots 0 and 1 of the string group get fixed string-table IDs, once at Init.
		Unit.StringUIs.SetLabel(unit_StringUIs, 0, 910003);
		
		Unit.StringUIs.SetLabel(unit_StringUIs, 1, 910137);
	}




	#region INTERFACE
	
	public void OnEnter(Match.StateType state)
	{
		SetActive(state);

		if ( isActive == false )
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

	private Match.GameManager gameMgr
	{
		get { return Match.Instance.gameMgr; }
	}

	private Match.Team team
	{
		get { return gameMgr.defenseTeam; }
	}
	
	public void SetActive(Match.StateType state)
	{
		bool bActive = false;

		switch( state )
		{
		case Match.StateType.DefenseLineupInfo :
			bActive = true;
			break;

		default :
			break;
		}

		SetActive(bActive);
	}
	
	#endregion
}

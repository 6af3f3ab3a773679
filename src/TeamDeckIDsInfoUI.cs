/*
 * Shows a team deck's name and its total added stats, or a placeholder group when the deck IDs are
 * invalid. Init sets the fixed captions once, and Apply refreshes the name and the stat view on
 * each call.
 */
using UnityEngine;
using TeamDeck;

public class TeamDeckIDsInfoUI : UIBase
{
	//==========================================================
	//------------------------
	[SerializeField]	UILabel		label_TeamDeckTotal;		//시즌 뱃지/팀 이름
	[SerializeField]	Unit.AddStatViewUI uiAddStatView;
	[SerializeField]	GameObject	goNullGroup;				// 팀덱 정보가 없을때
	//==========================================================
	public	override void Init()
	{
		base.Init();
		SetStaticUI();
	}

	void	SetStaticUI()
	{
		UIUtil.SetLabel(transform, "Label_NullDesc",	925401);
		UIUtil.SetLabel(transform, "Label_PitcherText",	925216);
		UIUtil.SetLabel(transform, "Label_BatterText",	925217);
	}
	//==========================================================
	public	void	Apply(IDs teamDeckIDs)
	{
		SetTeamDeckTotal(teamDeckIDs);
		SetTeamDeckStatInfo(teamDeckIDs);
	}

	void	SetTeamDeckTotal(IDs teamDeckIDs)
	{
		if(teamDeckIDs.isValid)
		{
			UIUtil.SetLabel( label_TeamDeckTotal, Manage.Utility.GetTeamDeckName(teamDeckIDs, false));
		}
		else
		{
			// Invalid IDs show a fixed fallback string instead of a deck name.
			UIUtil.SetLabel( label_TeamDeckTotal, Manage.Utility.GetString(921163));
		}
	}

	void	SetTeamDeckStatInfo(IDs teamDeckIDs)
	{
		// isValid shows exactly one of the stat view and the null group.
		UIUtil.SetActive(uiAddStatView, teamDeckIDs.isValid);
		UIUtil.SetActive(goNullGroup,	false == teamDeckIDs.isValid);

		if(teamDeckIDs.isValid)
		{
			SetStatView(teamDeckIDs);
		}
	}

	void	SetStatView(IDs teamDeckIDs)
	{
		if(null != uiAddStatView)
		{
			// Names are applied before the total stat values are written.
			uiAddStatView.ApplyStatName();
			uiAddStatView.ApplyStatValue(teamDeckIDs.GetTotalStatsArray());
		}

	}
}

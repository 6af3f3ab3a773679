/*
 * Shows a popup that lists one round's matches. The static Open activates the box and passes the
 * list to Apply, which sets the round count and title, rebuilds the rows from a pool and refreshes
 * the top bar text. Apply reads the round number and end flag from the first match only, so the
 * list must hold at least one entry. Every row is filled through MatchTeamBoxItemUI.Apply.
 */
using System.Collections.Generic;
using UnityEngine;

public class MatchTeamBoxUI : UIBase
{
	[SerializeField]
	private UILabel[] label;

	[SerializeField]
	private UILabel label_count;

	[SerializeField]
	private UILabel label_title;

	[SerializeField]
	private UIScrollView scrool;

	[SerializeField]
	private UIGrid grid;

	[SerializeField]
	private GameObjectPool pool;

	public static void Open(List<Season.MatchInfo> matchinfo)
	{
		MatchTeamBoxUI uiBox = MainUI.ActiveUI<MatchTeamBoxUI>(UI.MatchTeamBox, new UIResc("Season/SeasonProgressBoxUI/MatchTeamBoxUI"));

		if (null != uiBox)
		{
			uiBox.Apply(matchinfo);
		}
	}

	// [ event function ]
	// ---------------------------------------------
	private void Awake()
	{
		// Indices 1, 2, 3 and 5 are set once here; indices 0 and 4 change with the schedule in
		// SetTopBarInfoBySchedule.
		UIUtil.SetLabel(label[1],	925804);
		UIUtil.SetLabel(label[2],	911512);
		UIUtil.SetLabel(label[3],	925804);
		UIUtil.SetLabel(label[5],	900081);
	}

	// [ override define ]
	// ---------------------------------------------
	public override void Init()
	{
		base.Init();
	}

	public override void Clear()
	{
		base.Clear();
	}

	public override bool Shuts()
	{
		OnClick_Close();
		return (true);
	}

	// 매치 정보
	public void Apply(List<Season.MatchInfo> matchinfo)
	{
		UIUtil.SetLabel(label_count, Manage.Utility.GetStringFormat(911021 ,matchinfo[0].roundNumber));

		if (SeasonManager.Inst.isPennantRace)
		{
			UIUtil.SetLabel(label_title, 900422);
		}
		else
		{
			string seriesName = string.Empty;
			if (Config.isCYVERA)
			{
				// The CYVERA build passes the league and uses the returned text as the name; other
				// builds pass false and look up the returned ID as a string.
				seriesName = Season.App.Utility.GetPostSeasonSeriseTypeNameID(SeasonManager.Inst.seriesType, SeasonManager.Inst.userTeam.league);
			}
			else
			{
				seriesName = Manage.Utility.GetString(Season.App.Utility.GetPostSeasonSeriseTypeNameID(SeasonManager.Inst.seriesType, false));
			}
			
			UIUtil.SetLabel(label_title, seriesName);
		}

		// Removes the grid's earlier pooled rows first, so each call shows only the matches it is
		// given.
		pool.Remove(grid.gameObject);
		for (int i = 0; i < matchinfo.Count; i++)
		{
			GameObject item = pool.AddChild(grid.gameObject);
			MatchTeamBoxItemUI itemUI = item.GetComponent<MatchTeamBoxItemUI>();
			itemUI.Apply(matchinfo[i]);
		}

		SetTopBarInfoBySchedule(matchinfo[0].isMatchEnd);

		// The scroll position and grid layout are reset only after every row is added, so the
		// layout covers all the new rows.
		scrool.ResetPosition();
		grid.Reposition();
	}

	// 상단 표기 스트링.
	private void SetTopBarInfoBySchedule(bool isMatchEnd)
	{
		int stringIndex = 0;
		if(isMatchEnd)
		{
			stringIndex = 910010;
		}
		else
		{	
			stringIndex = 912037;
		}

		UIUtil.SetLabel(label[0],	stringIndex);
		UIUtil.SetLabel(label[4],	stringIndex);
	}

	// [ event function ]
	// ---------------------------------------------
	public void OnClick_Close()
	{
		AppSound.PlayUISound(UIEffectSound.Ok);
		SetActive(false);
	}
}

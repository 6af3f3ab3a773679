/*
 * Displays a team's survival lineup in a box. Pitchers and batters are sorted and laid out as
 * pooled draft card items in their own scroll grids. The team symbol, name and win-loss record are
 * shown through the nested InfoUI. The static Open shows the box, calls Init and then Apply; OK
 * and close both only hide it, differing in the sound played.
 */
using System.Collections.Generic;
using System;
using UnityEngine;
using Manage;

public class SurvivalViewLineupBoxUI : UIBase
{
	#region Serialize
	[SerializeField] Unit.StringUIs stringUIs;
	[SerializeField] SurvivalViewLineupBoxUI.InfoUI infoUI;

	[SerializeField] UIScrollView uiPitcherScroll;
	[SerializeField] UIScrollView uiBatterScroll;
	[SerializeField] UIGrid uiPitcherGrid;
	[SerializeField] UIGrid uiBatterGrid;
	#endregion

	GameObjectPool goPool;

	public override void Init()
	{
		base.Init();

		// One pool serves both grids; SetPlayerUI removes pooled children from the grid it fills
		// before adding new ones.
		goPool = GameObjectPool.MakeComponent(gameObject, UIManager.LoadOBJ(new UIResc("EffectUI/DreftResultCardItem")), 25, 5);

		SetStaticUIs();
	}

	public override bool Shuts()
	{
		OnClose();
		return true;
	}

	public override void Clear()
	{
		base.Clear();
	}

	public void OnClose()
	{
		AppSound.PlayUISound(UIEffectSound.Cancel);
		SetActive(false);
	}

	public void OnOK()
	{
		AppSound.PlayUISound(UIEffectSound.Ok);
		SetActive(false);
    }

	void SetStaticUIs()
	{
		Unit.StringUIs.SetLabel(stringUIs, 0, 917009);
		Unit.StringUIs.SetLabel(stringUIs, 1, 917010);
		Unit.StringUIs.SetLabel(stringUIs, 2, 900081);
    }

	public void Apply(Survival.LineupInfo lineupInfo, Survival.RankInfo rankInfo, int teamID, string teamName)
	{
		// List.Sort works in place, so the caller's lineup lists keep this display order
		// afterwards.
		lineupInfo.lstPitcher.Sort(Utility.CompareToPitcherIndex);
		lineupInfo.lstBatter.Sort(Utility.CompareToBatterIndex);

		SetPlayerUI(lineupInfo.lstPitcher, uiPitcherScroll, uiPitcherGrid);	
		SetPlayerUI(lineupInfo.lstBatter, uiBatterScroll, uiBatterGrid);

		SetInfoUI(teamID, teamName, rankInfo.winCount, rankInfo.loseCount);
	}

	public void SetInfoUI(int teamID, string teamName, int winCount, int loseCount)
	{
		infoUI.Apply(teamID, teamName, winCount, loseCount);
	}

	void SetPlayerUI(List<PlayerBase> lstPlayer, UIScrollView uiScroll, UIGrid uiGrid)
	{
		goPool.Remove(uiGrid.gameObject);

		for (int i = 0; i < lstPlayer.Count; ++i)
		{
			var _generic = goPool.AddChild(uiGrid.gameObject);
			if (null != _generic)
			{
				var item = _generic.GetComponent<EffectDraftCardItem>();
				item.Apply(lstPlayer[i], lstPlayer[i].slotIndex, (int)lstPlayer[i].position);
			}
		}

		// Repositioning lays out the new cards before the scroll view resets its position.
		uiGrid.Reposition();
		uiScroll.ResetPosition();
	}

	public static void Open(Survival.LineupInfo lineupInfo, Survival.RankInfo rankInfo, int teamID, string teamName)
	{
		SurvivalViewLineupBoxUI ui = MainUI.ActiveUI<SurvivalViewLineupBoxUI>(UI.SurvivalViewLineupBoxUI, new UIResc("Survival/BoxUI/SurvivalViewLineupBoxUI"));

		if (null == ui)
		{
			return;
		}
		else
		{
			// Init runs on every Open, so a new pool is made and the static labels are reset each
			// time the box is shown.
			ui.Init();

			ui.Apply(lineupInfo, rankInfo, teamID, teamName);
		}
	}	

	[Serializable]
	public class InfoUI
	{
		[SerializeField] UISprite sprite_Symbol;
		[SerializeField] UILabel label_TeamName;
		[SerializeField] UILabel label_Record;

		public void Apply(int teamID, string teamName, int winCount, int loseCount)
		{
			// An unknown team number leaves the symbol, name and record as they were.
			TeamListData team = TeamListTBL.GetDataFromTeamNO(teamID);
            if (team == null)
                return;

                if (null != sprite_Symbol)
			    sprite_Symbol.atlas = Utility.GetTeamSymbolAtlas();          

            UIUtil.SetSprite(sprite_Symbol, team.teamSymbol);

			UIUtil.SetLabel(label_TeamName, teamName);
			UIUtil.SetLabel(label_Record, Utility.GetStringFormat(917021, winCount, loseCount));
		}
	}
}

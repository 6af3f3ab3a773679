/*
 * Lists the results of the other games in a round in a scrolling grid, with a label for the round
 * number. Open activates the popup and hands the list to Apply, which refills the grid from a
 * GameObjectPool and then sets the label. A null list leaves the popup as it was. The nested
 * Result holds one game's teams, scores and pitcher ids, and derives the winner, the side colours
 * and a league abbreviation.
 */
using UnityEngine;
using System.Collections.Generic;

public class SeasonMatchOtherRecordBoxUI : UIBase
{
	public class Result
	{
		public int awayTeamNo = 0;
		public int awayScore = 0;
		public int homeTeamNo = 0;
		public int homeScore = 0;
		public int winPitcherID = 0;
		public int losePitcherID = 0;
		public int savePitcherID = 0;
		public int league = 0;

		public string leagueName
		{
			get
			{
				// League 1 and league 2 map to abbreviations, and any other value gives an empty
				// string.
				if (league == 1) return "AL";
				else if (league == 2) return "NL";
				else return string.Empty;
			}
		}

		/// <summary>
		/// On a tied score isWinAway and isWinHome are both false and isDraw is true, so both side
		/// colours use the non-winning colour.
		/// </summary>
		public bool isWinAway { get { return homeScore < awayScore ? true : false; } }
		public bool isWinHome { get { return awayScore < homeScore ? true : false; } }
		public bool isDraw { get { return awayScore == homeScore ? true : false; } }
		public UIColor isWinAwaySpriteColor { get { return isWinAway ? new UIColor(80, 140, 179) : new UIColor(214, 84, 84); } }
		public UIColor isWinHomeSpriteColor { get { return isWinHome ? new UIColor(80, 140, 179) : new UIColor(214, 84, 84); } }
		/// <summary>
		/// The draw colour comes from the colour table rather than being built from fixed values
		/// like the other two.
		/// </summary>
		public Color isDrawSpriteColor { get { return ContentsColorTBL.GetColor(10); } }
	}

	[SerializeField] Unit.StringUIs stringUIs;
	[SerializeField] UILabel label_Games;
	[SerializeField] UIScrollView sv;
	[SerializeField] UIGrid grid;
	[SerializeField] GameObjectPool goPool;
	[SerializeField] GameObject goPrefab;

	public override void Init()
	{
		base.Init();

		Initialize();

		if (null == goPool) {
			// A pool is created from goPrefab only when none was assigned in the inspector.
			goPool = GameObjectPool.MakeComponent(gameObject, goPrefab, 10, 10);
		}
	}

	public override void Clear()
	{
		base.Clear();
	}

	public override bool Shuts()
	{
		Close();
		return true;
	}

	public bool Initialize()
	{
		Unit.StringUIs.SetLabel(stringUIs, 0, 910903);
		Unit.StringUIs.SetLabel(stringUIs, 1, 925806);
		Unit.StringUIs.SetLabel(stringUIs, 2, 929204);
		Unit.StringUIs.SetLabel(stringUIs, 3, 911512);
		Unit.StringUIs.SetLabel(stringUIs, 4, 929204);
		Unit.StringUIs.SetLabel(stringUIs, 5, 925806);
		Unit.StringUIs.SetLabel(stringUIs, 6, 910901);
		return true;
	}

	public void Apply(List<Result> results, int roundNo)
	{
		if (null != results)
		{
			SetList(results);
			SetGameIndex(roundNo);
		}
	}

	void SetList(List<Result> results)
	{
		// The grid's pooled children are removed first, so repeated Apply calls replace the rows
		// instead of adding to them.
		goPool.Remove(grid.gameObject);
		for (int i = 0; i < results.Count; ++i)
		{
			var goItem = goPool.AddChild(grid.gameObject);
			if (null != goItem)
			{
				// A pooled object without the list item component is still added to the grid, but
				// it gets no data.
				var uiItem = goItem.GetComponent<SeasonMatchOtherRecordListItemUI>();
				if (null != uiItem)
				{
					uiItem.Apply(results[i]);
				}

				// The grid is repositioned after every added row, and the scroll view is reset
				// once after all rows are in.
				grid.Reposition();
			}
		}
		sv.ResetPosition();
	}

	void SetGameIndex(int index)
	{
		// The round number passed to Apply is inserted into the label's format string.
		UIUtil.SetLabel(label_Games, Manage.Utility.GetStringFormat(911021, index));
	}

	public static SeasonMatchOtherRecordBoxUI Open(List<Result> results, int roundNo)
	{
		var ui = MainUI.ActiveUI<SeasonMatchOtherRecordBoxUI>(UI.SeasonMatchOtherRecordBoxUI, new UIResc("Season/SeasonMatchOtherRecordBoxUI"), true);
		if (null != ui)
		{
			ui.Apply(results, roundNo);
		}
		return ui;
	}

	public static void Close()
	{
		AppSound.PlayUISound(UIEffectSound.Cancel);
		MainUI.InactiveUI<SeasonMatchOtherRecordBoxUI>(UI.SeasonMatchOtherRecordBoxUI);
	}

	public void OnClickOk()
	{
		Close();
	}

	public void OnClickClose()
	{
		Close();
	}
}

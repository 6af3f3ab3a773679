/*
 * Fills a scrollable grid with one growth row per experience entry. Rows come from a
 * GameObjectPool that is emptied before each rebuild. Every row's click is routed through this
 * list's OnClickGrow to the callback passed to Apply.
 */
using UnityEngine;
using System.Collections.Generic;

public class MatchPlayerGrowthListUI : UIBase
{
	#region Editor

	[SerializeField]	private	UIScrollView	sv;
	[SerializeField]	private	UIGrid			grid;
	[SerializeField]	private	GameObjectPool	goPool;
	[SerializeField]	private	MatchPlayerGrowthListItemUI	goPrefab;

	private	dgOnUIEventArg1	onClickGrow;

	#endregion Editor

	#region UIBase

	public	override void	Init()
	{
		base.Init();

		// A pool assigned in the editor is kept; otherwise one is created from the row prefab.
		if (null == goPool)
		{
			goPool = GameObjectPool.MakeComponent(gameObject,
				UIManager.LoadOBJ(new UIResc("Match/MatchPlayerGrowthListItem", goPrefab)), 12, 4);
		}
	}

	#endregion UIBase

	public	void Apply(List<Match.GameReward.EXP> lst, dgOnUIEventArg1 onClick)
	{
		// A null or empty list changes nothing, so rows from an earlier Apply stay visible.
		if(null != lst && 0 < lst.Count)
		{
			SetList(lst);
			onClickGrow = onClick;
		}
	}

	void SetList(List<Match.GameReward.EXP> lst)
	{
		ClearList();

		// Sorts the caller's list in place by CompareByIndex before rows are created, so rows
		// appear in that order.
		lst.Sort(Match.GameReward.EXP.CompareByIndex);
		for(int icount = 0; icount < lst.Count; ++icount)
		{
			var go = goPool.AddChild(grid.gameObject);
			if(null != go)
			{
				var item = go.GetComponent<MatchPlayerGrowthListItemUI>();
				if(null != item)
				{
					item.Apply(lst[icount], OnClickGrow);
				}

				grid.Reposition();
			}
		}

		// The scroll view is reset after all rows are placed so the list starts at its top.
		sv.ResetPosition();
	}

	void	ClearList()
	{
		if(goPool.Remove(grid.gameObject))
			grid.Reposition();
	}

	void	OnClickGrow(int uID)
	{
		if(null != onClickGrow)
			onClickGrow(uID);
	}
}

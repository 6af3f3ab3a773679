/*
 * Shows the winner list as a pooled grid that scrolls on its own. Init sets the title and creates
 * a pool if none was serialized. Apply removes the old rows and adds one for each non-null winner
 * from the manager. Update scrolls the view each frame while both the scroll view and the wrap
 * content are active.
 */
using UnityEngine;
using System.Collections.Generic;
using Roulette;

public class RouletteWinnerUI : UIBase
{
	[SerializeField] UILabel label_Title;
	[SerializeField] UIScrollView sv;
	[SerializeField] UIGrid grid;
	[SerializeField] UIWrapContent wrapContent;
	[SerializeField] GameObjectPool goPool;
	[SerializeField] GameObject goPrefab;

	public override void Init()
	{
		base.Init();
		UIUtil.SetLabel(label_Title, 936156);
		if(null == goPool)
		{
			goPool = GameObjectPool.MakeComponent(gameObject, goPrefab, 5, 2);
		}
	}

	public override void Clear ()
	{
		base.Clear();
	}

	void ClearPool()
	{
		if(goPool.Remove(grid.gameObject))
		{
			grid.repositionNow = true;
		}
	}

	void Update()
	{
		if(null != sv && null != wrapContent)
		{
			if(false == sv.isActiveAndEnabled ||
			   false == wrapContent.isActiveAndEnabled)
			{
				return;
			}
			
			// Scrolls by half the frame time, so the distance covered per second stays the same
			// regardless of frame rate.
			float delta = Time.deltaTime / 2f;
			sv.Scroll(delta);
		}
	}

	public void Apply(RouletteManager rouletteMgr)
	{
		ClearPool();
		SetList(rouletteMgr.lstWinner);
	}

	void SetList(List<Roulette.Winner> lst)
	{
		// A null or empty list leaves the grid empty after ClearPool.
		if(null == lst || lst.Count < 1)
		{
			return;
		}

		for(int i = 0; i < lst.Count; i++)
		{
			if(null != lst[i])
			{
				AddItem(lst[i]);
				if(null != grid)
				{
					grid.Reposition();
				}
			}
		}

		if(null != sv)
		{
			sv.ResetPosition();
		}
	}

	void AddItem(Roulette.Winner data)
	{
		GameObject go = goPool.AddChild(grid.gameObject);
		if(null != go)
		{
			RouletteWinnerListItemUI ui = go.GetComponent<RouletteWinnerListItemUI>();
			if(null != ui)
			{
				// Rows are applied without Init, unlike the reward list rows.
				ui.Apply(data);
			}
		}
	}
}

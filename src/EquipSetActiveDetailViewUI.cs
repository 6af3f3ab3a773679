/*
 * Rebuilds a list of set-detail rows from an object pool, one row for each set entry the player
 * has, and then hides this view. Init must create the pool before Apply runs.
 */
using System;
using System.Collections.Generic;
using UnityEngine;


public class EquipSetActiveDetailViewUI : UIBase
{
	[SerializeField] private UIGrid uiGrid;
	[SerializeField] private GameObject goPrefab;
	public GameObjectPool goPool;

	public override void Init()
	{
		base.Init();

		goPool = GameObjectPool.MakeComponent(gameObject, goPrefab, 2, 2);
	}

	public void Apply(PlayerBase player)
	{
		ClearPool();

		// player and its equipment are used without a check; only the set list is tested for null
		// or empty.
		if (null != player.equipment.setEquips && 0 < player.equipment.setEquips.Count)
		{
			for (int i = 0; i < player.equipment.setEquips.Count; ++i)
			{
				GameObject listItem = goPool.AddChild(uiGrid.gameObject);
				if (null != listItem)
				{
					var item = listItem.GetComponent<EquipSetDetailInfoItemUI>();
					if (null != item)
					{
						item.Apply(player, EquipSetTBL.GetData(player.equipment.setEquips[i].setID));
					}
				}

				uiGrid.Reposition();
			}
		}

		// Apply always ends with this view hidden, even after rows were added.
		SetActive(false);
	}

	void ClearPool()
	{
		if (null != goPool && goPool.Remove(uiGrid.gameObject))
		{
			// A grid re-layout is requested only when the pool reports that it removed children.
			uiGrid.repositionNow = true;
		}
	}
}

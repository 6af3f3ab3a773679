using System;
using UnityEngine;

/// <summary>Sort choices of the enchant material card list.</summary>
public class PlayerUpgradeSortCardUI : UIBase
{
	public enum PlayerCardSort
	{
		Overall = 0,
		Enchant,
		Latest,
	}

	public Action<PlayerCardSort> onClickSort;
	public PlayerCardSort sortType { get; private set; }

	public void Apply(PlayerCardSort type) { sortType = type; }

	public void OnClickSort(PlayerCardSort type)
	{
		Apply(type);
		if (null != onClickSort) onClickSort(type);
	}
}

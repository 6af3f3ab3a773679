/*
 * Shows a popup that lists the season missions cleared so far. Open activates the box and calls
 * Apply, which empties the pooled rows and fills one SeasonMatchSeasonMissionItemUI per cleared
 * mission. The static Close deactivates the box, and the OK, close and back paths all share it.
 * label_None stays visible when the clear list is null or empty.
 */
using System.Collections.Generic;
using UnityEngine;

public class SeasonMatchSeasonMissionBoxUI : UIBase
{
	// [ static define ]
	// ---------------------------------------------
	[SerializeField] private Unit.StringUIs stringUIs;
	[SerializeField] private UILabel label_None;
	[SerializeField] private UIScrollView sv;
	[SerializeField] private UIGrid grid;
	[SerializeField] private GameObjectPool goPool;
	[SerializeField] private GameObject goPrefab;

	// [ override define ]
	// ---------------------------------------------
	public override void Init()
	{
		base.Init();

		Initialize();

		// Builds a pool from goPrefab at runtime when none was assigned in the inspector, so Apply
		// always has a goPool to use.
		if (null == goPool)
		{
			goPool = GameObjectPool.MakeComponent(gameObject, goPrefab, 10, 10);
		}
	}

	public override void Clear()
	{
		base.Clear();
	}

	/// <summary>
	/// Back handling closes the box and returns true, and it plays the cancel sound the same way
	/// OnClickClose does.
	/// </summary>
	public override bool Shuts()
	{
		AppSound.PlayUISound(UIEffectSound.Cancel);
		Close();
		return true;
	}

	// [ define function ]
	// ---------------------------------------------
	public bool Initialize()
	{
		Unit.StringUIs.SetLabel(stringUIs, 0, 911012);
		Unit.StringUIs.SetLabel(stringUIs, 1, 911516);
		Unit.StringUIs.SetLabel(stringUIs, 2, 911517);
		Unit.StringUIs.SetLabel(stringUIs, 3, 912082);
		Unit.StringUIs.SetLabel(stringUIs, 4, 925415);

		UIUtil.SetLabel(label_None, 911518);

		return true;
	}

	public void Apply(Season.MissionManager missionMgr)
	{
		ClearPool();

		// Shown first so that a null clear list, which skips SetList, still leaves the empty
		// message visible.
		UIUtil.SetActive(label_None, true);
		if (null != missionMgr.lstClear)
		{
			SetList(missionMgr.lstClear);
		}
	}

	private void SetList(List<Season.MissionClear> lst)
	{
		if (0 >= lst.Count)
		{
			UIUtil.SetActive(label_None, true);
			return;
		}

		UIUtil.SetActive(label_None, false);
		for (int i=0; i<lst.Count; i++)
		{
			GameObject goChild = goPool.AddChild(grid.gameObject);
			if (null != goChild)
			{
				SeasonMatchSeasonMissionItemUI uiItem = goChild.GetComponent<SeasonMatchSeasonMissionItemUI>();
				if (null != uiItem)
				{
					uiItem.Apply(lst[i]);
				}
				// Runs after each added row. A row without the item component is still positioned
				// but stays unfilled.
				grid.Reposition();
			}
		}
		sv.ResetPosition();
	}

	private void ClearPool()
	{
		// Repositions only when Remove returns true.
		if (true == goPool.Remove(grid.gameObject))
		{
			grid.Reposition();
		}
	}

	// [ static function ]
	// ---------------------------------------------
	public static SeasonMatchSeasonMissionBoxUI Open(Season.MissionManager missionMgr)
	{
		SeasonMatchSeasonMissionBoxUI uiBox = MainUI.ActiveUI<SeasonMatchSeasonMissionBoxUI>(UI.SeasonMatchSeasonMissionBoxUI, new UIResc("Season/SeasonMatchSeasonMissionBoxUI"));
		if (null != uiBox)
		{
			uiBox.Apply(missionMgr);
		}
		return uiBox;
	}

	public static void Close()
	{
		MainUI.InactiveUI<SeasonMatchSeasonMissionBoxUI>(UI.SeasonMatchSeasonMissionBoxUI);
	}

	// [ event function ]
	// ---------------------------------------------
	public void OnClickOk()
	{
		AppSound.PlayUISound(UIEffectSound.Ok);
		Close();
	}

	public void OnClickClose()
	{
		AppSound.PlayUISound(UIEffectSound.Cancel);
		Close();
	}
}

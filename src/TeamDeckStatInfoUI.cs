using UnityEngine;
using TeamDeck;

/// <summary>The stat bonus of a roster's team deck, or of a chosen deck against the current one.</summary>
public class TeamDeckStatInfoUI : UIBase
{
	public Unit.AddStatViewUI uiAddStatView = null;
	public Unit.AddStatViewUI uiNextStatView = null;

	public void Apply(IDs current)
	{
		Show(uiAddStatView, current);
		UIUtil.SetActive(uiNextStatView, false);
	}

	public void Apply(IDs current, IDs selected)
	{
		Show(uiAddStatView, current);
		UIUtil.SetActive(uiNextStatView, true);
		Show(uiNextStatView, selected);
	}

	private static void Show(Unit.AddStatViewUI view, IDs ids)
	{
		if (null == view) return;
		view.ApplyStatName();
		view.ApplyStatValue(ids.GetTotalStatsArray());
	}
}

using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Turn versus lobby screen: the week number, the active point and the list of matches.
/// </summary>
public class TurnVersusMainUI : UIBase
{
	[SerializeField] UILabel label_Weekly = null;
	[SerializeField] UILabel label_ActivePoint = null;
	[SerializeField] UILabel label_MatchCount = null;

	public Action<uint> onClickMatch;
	public Action<byte, uint> onClickPlay;

	List<TurnVersus.MatchInfo> matches = new List<TurnVersus.MatchInfo>();

	public void Apply(TurnVersusManager mgr)
	{
		matches = new List<TurnVersus.MatchInfo>(mgr.matches);
		UIUtil.SetLabel(label_Weekly, Manage.Utility.GetStringFormat(915030, mgr.weeklyNo));
		UIUtil.SetLabel(label_ActivePoint, mgr.gradePoint.ToString());
		UIUtil.SetLabel(label_MatchCount, matches.Count.ToString());
	}

	/// <summary>
	/// Looks for a new rival with the first roster.
	/// </summary>
	public void OnClickMatchStart()
	{
		if (onClickPlay != null) onClickPlay(1, 0);
	}

	/// <summary>
	/// Plays the next inning of the first running match.
	/// </summary>
	public void OnClickFirstMatchPlay()
	{
		if (0 < matches.Count && onClickPlay != null) onClickPlay(0, matches[0].matchIDx);
	}

	/// <summary>
	/// Opens the first running match of the list.
	/// </summary>
	public void OnClickFirstMatch()
	{
		if (0 < matches.Count && onClickMatch != null) onClickMatch(matches[0].matchIDx);
	}
}

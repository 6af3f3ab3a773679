using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Turn versus lobby screen: the week number, the active point and the list of running matches, a
/// line per match (the rival, the inning, the score and the turn's time left), each opened and played
/// by its row.
/// </summary>
public class TurnVersusMainUI : UIBase
{
	[SerializeField] UILabel label_Weekly = null;
	[SerializeField] UILabel label_ActivePoint = null;
	[SerializeField] UILabel label_MatchCount = null;
	[SerializeField] UILabel label_MatchList = null;

	public Action<uint> onClickMatch;
	public Action<byte, uint> onClickPlay;

	List<TurnVersus.MatchInfo> matches = new List<TurnVersus.MatchInfo>();

	public void Apply(TurnVersusManager mgr)
	{
		matches = new List<TurnVersus.MatchInfo>(mgr.matches);
		UIUtil.SetLabel(label_Weekly, Manage.Utility.GetStringFormat(915030, mgr.weeklyNo));
		UIUtil.SetLabel(label_ActivePoint, mgr.gradePoint.ToString());
		UIUtil.SetLabel(label_MatchCount, matches.Count.ToString());
		List<string> lines = new List<string>();
		for (int i = 0; i < matches.Count; ++i)
		{
			TurnVersus.MatchInfo m = matches[i];
			string inning = Manage.Utility.GetStringFormat(m.inningType == Match.InningType.Top ? 915021 : 915022, m.inning);
			lines.Add(string.Format("{0}. {1} {2} {3}:{4} {5}", i + 1, m.otherTeamName, inning, m.awayTeamScore, m.homeTeamScore, Manage.Utility.ToExpireTimerStringStyle2(ref m.turnTimer)));
		}
		UIUtil.SetLabel(label_MatchList, string.Join("\n", lines));
	}

	/// <summary>
	/// Looks for a new rival with the first roster.
	/// </summary>
	public void OnClickMatchStart()
	{
		if (onClickPlay != null) onClickPlay(1, 0);
	}

	/// <summary>
	/// Plays the next inning of the running match of the row (0 the first).
	/// </summary>
	public void OnClickMatchPlay(int row)
	{
		if (0 <= row && row < matches.Count && onClickPlay != null) onClickPlay(0, matches[row].matchIDx);
	}

	/// <summary>
	/// Opens the running match of the row (0 the first).
	/// </summary>
	public void OnClickMatchInfo(int row)
	{
		if (0 <= row && row < matches.Count && onClickMatch != null) onClickMatch(matches[row].matchIDx);
	}
}

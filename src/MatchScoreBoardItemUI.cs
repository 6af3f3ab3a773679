/*
 * Fills one inning column with the inning number, the top-half runs once that inning has begun,
 * and the bottom-half runs once its bottom half has begun.
 */
using UnityEngine;
using Match;

/// <summary>One inning column of the score board: the inning and the runs of both halves.</summary>
public class MatchScoreBoardItemUI : UIBase
{
	[SerializeField] protected UILabel label_Title;
	[SerializeField] protected UILabel label_TopValue;
	[SerializeField] protected UILabel label_BotValue;

	public virtual void Apply(GameScore score, int inning)
	{
		SetLabel(label_Title, inning.ToString());
		bool played = score != null && (inning < score.inning || (inning == score.inning));
		// At inning 3 Top, innings 1 and 2 show both halves, inning 3 only its top, and inning 4
		// on stays blank.
		bool botPlayed = score != null && (inning < score.inning || (inning == score.inning && score.inningType == InningType.Bottom));
		SetLabel(label_TopValue, played ? score.GetInningScore(inning, InningType.Top).ToString() : "");
		SetLabel(label_BotValue, botPlayed ? score.GetInningScore(inning, InningType.Bottom).ToString() : "");
	}
}

using UnityEngine;

/// <summary>
/// The line of a turn versus match in the history box: both teams' names and the score between them.
/// </summary>
public class TurnVersusMatchInfoUI : MonoBehaviour
{
	[SerializeField] UILabel label_Score = null;
	[SerializeField] GameObject go_End = null;

	public void Apply(Match.GameResult result, Match.TeamInfo away, Match.TeamInfo home, bool isEnd)
	{
		if (result != null) UIUtil.SetLabel(label_Score, string.Format("{0} {1}:{2} {3}", away != null ? away.teamName : string.Empty, result.awayScore, result.homeScore, home != null ? home.teamName : string.Empty));
		UIUtil.SetActive(go_End, isEnd);
	}
}

using UnityEngine;

/// <summary>
/// The score of a turn versus match in the history box.
/// </summary>
public class TurnVersusMatchInfoUI : MonoBehaviour
{
	[SerializeField] UILabel label_Score = null;
	[SerializeField] GameObject go_End = null;

	public void Apply(Match.GameResult result, Match.TeamInfo away, Match.TeamInfo home, bool isEnd)
	{
		if (result != null) UIUtil.SetLabel(label_Score, string.Format("{0}:{1}", result.awayScore, result.homeScore));
		UIUtil.SetActive(go_End, isEnd);
	}
}

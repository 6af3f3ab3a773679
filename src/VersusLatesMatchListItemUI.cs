using UnityEngine;

/// <summary>
/// One of the latest versus matches: the opponent, the score and the point it brought.
/// </summary>
public class VersusLatesMatchListItemUI : MonoBehaviour
{
	[SerializeField] UILabel label_TeamName = null;
	[SerializeField] UILabel label_Score = null;
	[SerializeField] UILabel label_Point = null;

	public void Apply(Versus.MatchPoint point)
	{
		if (point == null) return;
		UIUtil.SetLabel(label_TeamName, point.vsTeamName);
		UIUtil.SetLabel(label_Score, string.Format("{0}:{1}", point.awayScore, point.homeScore));
		UIUtil.SetLabel(label_Point, point.rankPoint.ToString());
	}
}

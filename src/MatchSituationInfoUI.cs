using UnityEngine;
using Match;

/// <summary>One at-bat result of a batter (hit, walk, out ...) in his situation row.</summary>
public class MatchSituationInfoUI : UIBase
{
	[SerializeField] UILabel label_Situation;

	public GameSituationType situation { get; private set; }

	public void Apply(GameSituationInfo info)
	{
		if (info == null) { Reset(); return; }
		SetSituation(info.situation, info.inning);
	}

	public void SetSituation(GameSituationType type, int inning)
	{
		situation = type;
		SetLabel(label_Situation, string.Format("{0} {1}", inning, type));
		SetActive(true);
	}

	public void Reset()
	{
		situation = GameSituationType.Max;
		SetLabel(label_Situation, "");
	}
}

using UnityEngine;
using Match;

/// <summary>One at-bat result of a batter (hit, walk, out ...) in his situation row, in words; its inning when given (above 0).</summary>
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
		string play = Unit.Utility.GetResultFromSituationType(type);
		SetLabel(label_Situation, inning > 0 ? string.Format("{0} {1}", inning, play) : play);
		SetActive(true);
	}

	public void Reset()
	{
		situation = GameSituationType.Max;
		SetLabel(label_Situation, "");
	}
}

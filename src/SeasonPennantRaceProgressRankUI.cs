using UnityEngine;

/// <summary>
/// Rank part of the pennant race progress box (the prefab AppBase loads for it): one team's rank,
/// name, wins, losses and draws and games behind the first.
/// </summary>
public class SeasonPennantRaceProgressRankUI : MonoBehaviour
{
	[SerializeField] UILabel label_Rank;
	[SerializeField] UILabel label_TeamName;
	[SerializeField] UILabel label_Record;
	[SerializeField] UILabel label_GameBehind;
	[SerializeField] GameObject go_MyTeam;

	public void Apply(Season.TeamRankInfo info, bool isUserTeam)
	{
		UIUtil.SetLabel(label_Rank, info.ranking.ToString());
		UIUtil.SetLabel(label_TeamName, Manage.Utility.GetTeamNameFromID(info.teamID, Config.isCYVERA ? UnitEnum.Language.English : UnitEnum.Language.Korean, UnitEnum.Length.Full));
		UIUtil.SetLabel(label_Record, string.Format("{0}-{1}-{2}", info.winCount, info.loseCount, info.drawCount));
		UIUtil.SetLabel(label_GameBehind, 0f < info.gameBehind ? info.gameBehind.ToString("0.0") : "-");
		UIUtil.SetActive(go_MyTeam, isUserTeam);
	}
}

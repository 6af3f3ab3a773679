using UnityEngine;

/// <summary>
/// A line of a hall of fame ranking box: rank, team and record; a click opens the team's lineup.
/// </summary>
public class HallofFameRankingBoxItem : MonoBehaviour
{
	[SerializeField] UILabel label_Rank = null;
	[SerializeField] UILabel label_TeamName = null;
	[SerializeField] UILabel label_Record = null;

	public System.Action<int, byte> onClick { get; set; }
	public HallofFameRankingData data { get; private set; }

	public void Refresh(HallofFameRankingData rankData, int index)
	{
		data = rankData;
		if (data == null) return;
		UIUtil.SetLabel(label_Rank, data.rank.ToString());
		UIUtil.SetLabel(label_TeamName, data.teamName);
		UIUtil.SetLabel(label_Record, Manage.Utility.GetMoneyText(data.record));
	}

	public void OnClickItem()
	{
		if (onClick != null && data != null) onClick(data.teamNo, 0);
	}
}

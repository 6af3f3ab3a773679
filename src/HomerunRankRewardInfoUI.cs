using UnityEngine;

/// <summary>
/// The user's rank and record on the homerun rank reward box.
/// </summary>
public class HomerunRankRewardInfoUI : MonoBehaviour
{
	[SerializeField] UILabel label_Rank = null;
	[SerializeField] UILabel label_Record = null;

	public void Init() { }

	public void Apply(Homerun.RankRecordInfo info)
	{
		UIUtil.SetLabel(label_Rank, (info != null) ? info.rank.ToString() : "-");
		UIUtil.SetLabel(label_Record, (info != null) ? info.value.ToString() : "-");
	}
}

using UnityEngine;

/// <summary>
/// The rank reward tiers of the homerun mode.
/// </summary>
public class HomerunRankRewardListUI : MonoBehaviour
{
	[SerializeField] UILabel label_Week = null;

	public void Init() { }
	public void Reset() { UIUtil.SetLabel(label_Week, string.Empty); }

	public void Apply(HomerunManager mgr)
	{
		Homerun.BaseInfo info = mgr.GetBaseInfo();
		UIUtil.SetLabel(label_Week, (info != null) ? info.weeklyIndex.ToString() : string.Empty);
	}
}

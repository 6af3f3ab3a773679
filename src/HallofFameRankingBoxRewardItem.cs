using UnityEngine;

/// <summary>
/// A reward tier of a hall of fame weekly box; the user's own tier is marked.
/// </summary>
public class HallofFameRankingBoxRewardItem : MonoBehaviour
{
	[SerializeField] UILabel label_Rank = null;
	[SerializeField] UILabel label_Reward = null;
	[SerializeField] GameObject go_MyRank = null;

	public void Refresh(int reward, int rank, int myRank)
	{
		UIUtil.SetLabel(label_Rank, rank.ToString());
		UIUtil.SetLabel(label_Reward, Manage.Utility.GetMoneyText(reward));
		UIUtil.SetActive(go_MyRank, rank == myRank);
	}
}

using UnityEngine;

/// <summary>
/// A slot of a versus history reward line: the rank mark and the gold it gives.
/// </summary>
public class HistoryRankInfoItemUI : MonoBehaviour
{
	[SerializeField] UISprite sprite_Mark = null;
	[SerializeField] UILabel label_Gold = null;

	public void Init(UIResc resc) { }

	public void ApplyRank(string markName)
	{
		if (sprite_Mark != null) sprite_Mark.spriteName = markName;
	}

	public void ApplyReward(int defaultGold, int addGold)
	{
		UIUtil.SetLabel(label_Gold, Manage.Utility.GetMoneyText(defaultGold + addGold));
	}
}

using UnityEngine;

/// <summary>
/// A row of the auction's hot page: a player of one of its lists with that list's figure (the
/// price risen to, the top price, the number sold); its menu acts on this player.
/// </summary>
public class AuctionHotPlayerListItemUI : AuctionHotPlayerListItemBaseUI
{
	[SerializeField]
	UILabel			label_Name;
	[SerializeField]
	UILabel			label_Value;
	/// <summary>The enchant the row's figure is of (one player can stand at two).</summary>
	[SerializeField]
	UILabel			label_Enchant;

	public bool Apply(Auction.HotRankListData data)
	{
		playerData = PlayerTBL.GetData(data.playerID);
		auctionData = data;
		if (playerData == null)
			return false;

		UIUtil.SetLabel(label_Name, playerData.name);
		UIUtil.SetLabel(label_Enchant, Manage.Utility.GetStringFormat(933168, data.enchant));
		switch (data.rankType)
		{
		case Auction.HotRankListData.HIGHEST_RISE:	UIUtil.SetLabel(label_Value, string.Format("{0} (+{1:0.#}%)", Manage.Utility.GetMoneyText(data.risePrice, false), data.rate)); break;
		case Auction.HotRankListData.HIGHEST_SOLD:	UIUtil.SetLabel(label_Value, data.soldCount.ToString()); break;
		default:									UIUtil.SetLabel(label_Value, Manage.Utility.GetMoneyText(data.price, false)); break;
		}
		SetStaticText();
		menuUI.SetActive(false);
		return true;
	}
}

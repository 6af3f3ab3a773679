/*
 * Base for an auction hot-player list entry whose menu offers favorite, detail and search actions.
 * playerData and auctionData have protected setters, so subclasses fill them in. The click
 * handlers read them to build the arguments for the public Action callbacks. Each menu action
 * closes the menu afterwards, whether or not a callback is set.
 */
using System;
using UnityEngine;


/// <summary>
/// 경매 - 인기 선수 리스트 아이템
/// AuctionHotPlayerListItemBaseUI.cs
/// </summary>
public class AuctionHotPlayerListItemBaseUI : UIBase
{
	[SerializeField]
	protected MenuUI		menuUI;
	public PlayerData		playerData { get; protected set; }
	public Auction.DefaultInfo		auctionData { get; protected set; }

	public Action			onClickOpenMenu;
	public Action<int, bool> onClickFavorite;
	public Action<int, int, byte>	onClickDetail;
	public Action<int, int>	onClickSearch;
	public Action<int>		onClickPlayerType;

	/// <summary>
	/// Menu panel whose root visibility is switched through AuctionContentsBaseUI.SetActive.
	/// </summary>
	[Serializable]
	public class MenuUI : AuctionContentsBaseUI
	{
		[SerializeField]
		UIButton			button_Favorit;
		[SerializeField]
		UIButton			button_DetailInfo;
		[SerializeField]
		UIButton			button_Search;

		public void SetStaticText()
		{
			UIUtil.SetButton(button_Favorit, true, 933004);
			UIUtil.SetButton(button_DetailInfo, true, 933182);
			UIUtil.SetButton(button_Search, true, 933183);
		}
	}

	public void SetStaticText()
	{
		menuUI.SetStaticText();
	}

	public void OnClickOpenMenu()
	{
		AppSound.PlayUISound(UIEffectSound.MenuSelect);

		if(onClickOpenMenu != null)
		{
			onClickOpenMenu();
		}
		// The menu opens after onClickOpenMenu runs, so the listener acts before the menu is
		// shown.
		menuUI.SetActive(true);
	}

	public void OnClickCloseMenu()
	{
		AppSound.PlayUISound(UIEffectSound.Cancel);
		menuUI.SetActive(false);

	}

	public void OnClickFavorite()
	{
		AppSound.PlayUISound(UIEffectSound.MenuSelect);

		if(onClickFavorite != null && playerData != null)
		{
			// Sends the flipped favorite state: a player already in AuctionManager's favorites
			// gives false, and any other player gives true.
			onClickFavorite(playerData.playerID, !Singleton<AuctionManager>.Inst.IsFavorite(playerData.playerID));
		}
		menuUI.SetActive(false);
	}

	public void OnClickDetail()
	{
		if(onClickDetail != null)
		{
			// breakValue is cast to byte to match the callback's signature.
			onClickDetail(playerData.playerID, auctionData.enchant, (byte)auctionData.breakValue);
		}
		menuUI.SetActive(false);
	}

	public void OnClickSearch()
	{
		if(onClickSearch != null)
		{
			onClickSearch(playerData.playerID, playerData.kind);
		}
		menuUI.SetActive(false);
	}
}

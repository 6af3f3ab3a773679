/*
 * Displays one trade offer in a suggestion grid, either as a player card with its price or as a
 * gold item, depending on the offer's type. Apply copies the offer's index and type, builds the
 * matching view and clears the selection. PlayerTradeSuggestUI then calls SetSelected on it and
 * receives the index back through onSelect when the element is clicked. A player offer uses two
 * cards, front and back, that are created on first use, and clicking either card swaps which
 * holder is visible.
 */
using UnityEngine;

public class PlayerTradeSuggestItemUI : MonoBehaviour
{
	#region dataMumber
	[SerializeField]
	private	GameObject				goldGroup;
	[SerializeField]
	private	GameObject				playerGroup;

	[SerializeField]
	private	Unit.ItemUnitUI			itemUI;

	[SerializeField]
	private	UISprite				sprite_itemSelect;

	[SerializeField]
	private	BoxCollider				collider;

	/////////////////player/////////
	// 전면(미트)
	[SerializeField]
	private	GameObject				frontCardPrefab;	
	[SerializeField]
	private	GameObject				frontCardPos;
	private	PlayerCardUI			frontCard;

	// 후면(리스트)
	[SerializeField]
	private	GameObject				backCardPrefab;	
	[SerializeField]
	private	GameObject				backCardPos;
	private	PlayerCardUI			backCard;

	[SerializeField]
	private	UILabel					label_PriceTitle;
	[SerializeField]
	private	UILabel					label_Price;


	public	dgOnUIEventArg1			onSelect;

	private	bool					select;
	public	int						type;
	/// <summary>
	/// Apply copies the offer index here. It is the value onSelect reports and the value a
	/// selection is matched against.
	/// </summary>
	public	int						idx
	{
		get;
		set;
	}
	#endregion

	#region baseMethod
	public	void					Start()
	{
		UIUtil.SetLabel(label_PriceTitle, 928005);
	}
	public	void					Clear()
	{

	}
	#endregion

	#region publicMethod
	public	void					Apply(TradeSuggestData suggest)
	{
		this.idx = suggest.btOfferIndex;
		this.type = suggest.btOfferType;

		if(type == (int)PlayerTradeSuggestUI.SUGGEST_STATE.eSS_TEAM)
		{
			// 플레이어
			UIUtil.SetActive(playerGroup, true);
			UIUtil.SetActive(goldGroup, false);

			// The cards are created once and reused on later Apply calls. Adjust_SelectCard then
			// loads the player into both cards and shows only the front holder.
			Setup_PlayerCard();
			Adjust_SelectCard(suggest.nPlayerUID, suggest.playerPrice);
		}
		else
		{
			// 돈
			UIUtil.SetActive(playerGroup, false);
			UIUtil.SetActive(goldGroup, true);

			if(null != itemUI)
			{
				itemUI.SetToolTip();
				itemUI.SetViewer(new Unit.ItemUnitUI.Viewer(false, true, 0.0f));
				itemUI.SetItemIconPrefab(new UIResc(AppResc.uiItemIcon128));

				// The gold offer is drawn as the default gold item, with nObtainMoney as its
				// amount.
				itemUI.Apply(new ItemUnit(Manage.App.Utility.GetDefaultGoldItemID(), (int)suggest.nObtainMoney));
			}
		}

		SetSelected(false);
	}
	public	void					SetSelected(bool selected)
	{
		if(type == (int)PlayerTradeSuggestUI.SUGGEST_STATE.eSS_PLAYER)
		{
			// 돈
			UIUtil.SetActive(sprite_itemSelect, selected);
		}
		else if(type == (int)PlayerTradeSuggestUI.SUGGEST_STATE.eSS_TEAM)
		{
			// 플레이어 
			frontCard.SetSelected(selected, Card.SelectType.Dest);
			// While selected, the two cards' colliders are on and the element's own collider is
			// turned off below. When unselected, it is the other way round.
			frontCard.SetEnableCollider(selected);

			backCard.SetSelected(selected, Card.SelectType.Dest);
			backCard.SetEnableCollider(selected);
		}

		if(null != collider)
			collider.enabled = false == selected;
		
		this.select = selected;
	}
	public	void					OnClickElement()
	{
		AppSound.PlayUISound(UIEffectSound.MenuSelect);
		
		if(null != onSelect)
			onSelect(this.idx);
	}
	#endregion

	#region implementMethod
	private	void					Setup_PlayerCard()
	{
		if(null == frontCard)
		{
			// Each holder is hidden right after its card is created, so nothing shows until
			// Adjust_SelectCard fills in a player.
			frontCard = UIUtil.GetPrefab<PlayerCardUI>(frontCardPos, frontCardPrefab, false);
			if(null != frontCard)
			{
				UIUtil.SetActive(frontCard, true);
				frontCard.onClick = OnClickPlayerCard;
				UIUtil.SetActive(frontCardPos, false);
			}
		}

		if(null == backCard)
		{
			backCard = UIUtil.GetPrefab<PlayerCardUI>(backCardPos, backCardPrefab, false);
			if(null != backCard)
			{
				UIUtil.SetActive(backCard, true);
				backCard.onClick = OnClickBackCard;
				UIUtil.SetActive(backCardPos, false);
			}
		}
	}
	public	void					Adjust_SelectCard(int playerUID, long price)
	{
		if(null != frontCard)
		{
			UIUtil.SetActive(frontCard, true);
			frontCard.Apply(playerUID, 0);
			UIUtil.SetActive(frontCardPos, true);
		}

		if(null != backCard)
		{
			UIUtil.SetActive(backCard, true);
			backCard.Apply(playerUID, 0);
			UIUtil.SetActive(backCardPos, false);
		}

		if(null != label_Price)
		{
			UIUtil.SetLabel(label_Price, Manage.Utility.GetMoneyText(price));
		}
	}



	private	void					FlipPlayerCard(bool isFrontCard)
	{
		// Passing true (front card clicked) hides the front holder and shows the back; false does
		// the reverse.
		frontCardPos.SetActive(!isFrontCard);
		backCardPos.SetActive(isFrontCard);
	}
	#endregion

	#region envetHandler
	public	void					OnClickPlayerCard(int nPlayerUID)
	{
		FlipPlayerCard(true);
	}
	public	void					OnClickBackCard(int nPlayerUID)
	{
		FlipPlayerCard(false);
	}
	#endregion
}

/*
 * Hosts the player card detail dialog, whose two pages (default info and growth training) are
 * switched by SetPage. Apply loads a player into both pages, requests the weekly auction graph and
 * card price, rebuilds the front and back card views, and gives the default-info page
 * SendRecordAction. Replies come back through RefreshRecord, RefreshAuction and RefreshPrice,
 * which forward to the default-info page. RefreshTraining redraws the cards and training page and
 * replays the exp effect.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

/// <summary>
/// - 다이얼로그 > 플레이어 카드 > 상세보기
/// </summary>
public class PlayerDetailUI : MonoBehaviour
{
	public PlayerDefaultInfoUI	playerDefaultInfoUI;
			
	[SerializeField] private PlayerTrainingUI	playerTrainingUI;
	[SerializeField] private UILabel[]			label;
	[SerializeField] private UIToggle			Toggle_Grow;
	[SerializeField] private UIToggle			Toggle_DefaultInfo;
	[SerializeField] private GameObject			RootFrontCard;
	[SerializeField] private GameObject			RootBackCard;
	[SerializeField] private GameObject[]		expUpEffect;

	/// <summary>
	/// Set only by ApplyMainPlayer and ApplySubPlayer; Apply forwards the stored value, so calling
	/// Apply directly uses whatever was stored before.
	/// </summary>
	public PlayerDetailBoxUI.SetInfo setInfo { get; private set; }
	public bool isMyPlayer { get; private set; }
	public DetailBox.DetailButton	detailButton	{ get; private set; }

	FrontCardItem	frontCard;
	BackCardItem	backCard;
	PlayerBase		playerBase;

	public void Start()
	{
		UIUtil.SetLabel(label[0], 900200);
		UIUtil.SetLabel(label[1], 900201);
	}

	public void Adjust()
	{
		if (null != frontCard)
		{
			frontCard.Adjust(playerBase);
		}

		if (null != backCard)
		{
			backCard.Adjust(playerBase);
		}

		playerDefaultInfoUI.Adjust();
	}

	/// <summary>
	/// Uses the main player and its ownership flag from setInfo; ApplySubPlayer does the same for
	/// the sub player.
	/// </summary>
	public void ApplyMainPlayer(PlayerDetailBoxUI.SetInfo setInfo, PlayerDetailBoxUI.Type type, DetailBox.DetailButton _detailButton, Action<int, List<TrainingPoint>> AbilityAction, Action<int> AbilityClearAction, Action<int, List<ExpPoint>> ExpAction, Action<int> ShopAction)
	{
		this.setInfo	= setInfo;

		Apply(setInfo.mainPlayer, setInfo.isMyMain, type, _detailButton, AbilityAction, AbilityClearAction, ExpAction, ShopAction);
	}

	public void ApplySubPlayer(PlayerDetailBoxUI.SetInfo setInfo, PlayerDetailBoxUI.Type type, DetailBox.DetailButton _detailButton, Action<int, List<TrainingPoint>> AbilityAction, Action<int> AbilityClearAction, Action<int, List<ExpPoint>> ExpAction, Action<int> ShopAction)
	{
		this.setInfo	= setInfo;

		Apply(setInfo.subPlayer, setInfo.isMySub, type, _detailButton, AbilityAction, AbilityClearAction, ExpAction, ShopAction);
	}
	
	public void Apply(PlayerBase player, bool bMyPlayer, PlayerDetailBoxUI.Type type, DetailBox.DetailButton _detailButton, Action<int, List<TrainingPoint>> AbilityAction, Action<int> AbilityClearAction, Action<int, List<ExpPoint>> ExpAction, Action<int> ShopAction)
	{
		playerBase		= player;
		detailButton	= _detailButton;

		// The Grow toggle is visible by default, and only DefaltOnly hides it.
		Toggle_Grow.gameObject.SetActive(true);

		switch (type) {
		case PlayerDetailBoxUI.Type.Defalut:
			Toggle_DefaultInfo.Set(true);
			break;
		case PlayerDetailBoxUI.Type.Ability:
		case PlayerDetailBoxUI.Type.Exp:
			Toggle_Grow.Set(true);
			break;
		case PlayerDetailBoxUI.Type.DefaltOnly:
			Toggle_Grow.gameObject.SetActive(false);
			Toggle_DefaultInfo.Set(true);
			break;
		}

		SetPage(type);

		playerTrainingUI.Apply(type, player, _detailButton.typeNo, AbilityAction, AbilityClearAction, ExpAction, ShopAction);
		playerDefaultInfoUI.Apply(setInfo, playerBase, bMyPlayer, _detailButton);
		// The default-info page's record requests route back to SendRecordAction.
		playerDefaultInfoUI.sendRecordAction = SendRecordAction;

		if (player != null)
		{
			// Enchant is cast to byte for both requests.
			Singleton<DataGlobalProtocol>.Inst.OnSend_R_AUCTION_WEEKLY_GRAPH(player.playerID, (byte)player.playerEnchant, player.breakValue);
			DataGlobalProtocol.OnSend_R_CARD_PRICE(player.playerID, (byte)player.playerEnchant, player.breakValue);
		}

		SetCardInfo(playerBase);

		ActiveExpEffect(false);

		// Resyncs both toggles to the page SetPage actually activated; isActiveAndEnabled is false
		// while an object is inactive.
		if (null != Toggle_Grow)
		{
			Toggle_Grow.Set(playerTrainingUI.isActiveAndEnabled);
		}

		if (null != Toggle_DefaultInfo)
		{
			Toggle_DefaultInfo.Set(playerDefaultInfoUI.isActiveAndEnabled);
		}
	}

	public void Refresh_ItemList()
	{
		if (null != playerTrainingUI)
			playerTrainingUI.Refresh_ItemList();
	}

	private void SendRecordAction()
	{
		// Sends a request only when FindPlayerCard returns a card for the uniqueID; otherwise
		// nothing is sent and the slot stays null.
		if (Manage.Utility.FindPlayerCard(playerBase.uniqueID) != null)
		{
			Net.GProtocol.OnSend_R_TEAMCARD_RECORD(playerBase.uniqueID, playerBase.IsPitcher());
		}
	}

	public void RefreshRecord(Net.PlayerRecordInfo info)
	{
		playerDefaultInfoUI.ApplyRecord(info);
	}

	public void RefreshAuction(Auction.WeeklyPrice auctionOldData)
	{
		playerDefaultInfoUI.ApplyAuction(auctionOldData);
	}

	public void RefreshTraining(PlayerBase player)
	{
		playerBase = player;
		// Relies on Apply having created frontCard and backCard.
		frontCard.Apply(player);
		backCard.Apply(player);

		playerTrainingUI.Refresh(playerBase, detailButton.typeNo);

		// Deactivating first makes each effect object go through disable and enable again, so the
		// effect plays once more.
		ActiveExpEffect(false);

		ActiveExpEffect(true);

		playerDefaultInfoUI.Adjust();
	}


	public void RefreshPrice()
	{
		playerDefaultInfoUI.RefreshPrice();
	}

	private void ActiveExpEffect(bool active)
	{
		for (int i=0; i<expUpEffect.Length; i++)
		{
			UIUtil.SetActive(expUpEffect[i], active);
		}
	}

	private void SetCardInfo(PlayerBase pBase)
	{
		// Cards are applied only when GetPrefab returns a component.
		frontCard = UIUtil.GetPrefab<FrontCardItem>(RootFrontCard, Resources.Load<GameObject>("PlayerCard/FrontCard"));

		if(null != frontCard)
		{
			frontCard.Apply(pBase);
		}

		backCard = UIUtil.GetPrefab<BackCardItem>(RootBackCard, Resources.Load<GameObject>("PlayerCard/BackCard"));

		if (null != backCard)
		{
			backCard.Apply(pBase);
		}
	}

	public void OnDefault()
	{
		AppSound.PlayUISound(UIEffectSound.MenuSelect);
		SetPage(PlayerDetailBoxUI.Type.Defalut);
	}

	public void OnGrow()
	{
		AppSound.PlayUISound(UIEffectSound.MenuSelect);
		SetPage(PlayerDetailBoxUI.Type.Ability);
	}

	private void SetPage(PlayerDetailBoxUI.Type type)
	{
		// Exp shares the training page with Ability; Defalut and DefaltOnly both show default
		// info.
		if (type == PlayerDetailBoxUI.Type.Ability || type == PlayerDetailBoxUI.Type.Exp)
		{
			playerDefaultInfoUI.gameObject.SetActive(false);
			playerTrainingUI.gameObject.SetActive(true);
		}
		else
		{
			playerDefaultInfoUI.gameObject.SetActive(true);
			playerTrainingUI.gameObject.SetActive(false);
		}
	}
}

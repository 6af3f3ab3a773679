/*
 * Shows the premium reward list with a buy button whose price display depends on how the goods are
 * paid for. Apply stores the info and goods, asks GoodsManager to open the shop, fills the grid
 * from pooled reward items and enables buying from isActivePremium. The price is filled in by the
 * OnOpen callback through ApplyPrice, so goodsData must already be set by then. A failed shop open
 * closes the whole reward popup. Buying first checks the player's balance and offers the shop when
 * it falls short.
 */
using System.Collections.Generic;
using UnityEngine;
using Manage;
using System;

public class SurvivalPremiumPopupUI : UIBase
{
	#region Serialize
	[SerializeField] UILabel label_Title;
	[SerializeField] UIGrid grid;
	[SerializeField] GameObject go_Root;

	[SerializeField] GameObject go_Withdrawal;

	[SerializeField] UIButton bt_Withdrawal;
	[SerializeField] UILabel label_Withdrwal;

	[SerializeField] UIButton bt_Buy;
	[SerializeField] UILabel label_Price;
	[SerializeField] UILabel label_Buy;
	[SerializeField] UISprite sprite_Icon;
	#endregion

	GameObjectPool go_Pool;

	List<SurvivalRewardData> lstData;
	List<GameObject> lstItem;

	public Action<GoodsData> onClickBuy;

	public GoodsData goodsData { get; private set; }
	Survival.VicRewardInfo info;
	bool isTest;

	UserBase userBase { get { return UserBase.Inst; } }
	string countryCode { get { return DraveLio.Session.GetInstance().GetCountryCode(); } }

	int revceCount;

	public override void Init()
	{
		base.Init();

		lstData = new List<SurvivalRewardData>();
		lstItem = new List<GameObject>();

		if (null == go_Pool)
		{
			go_Pool = GameObjectPool.MakeComponent(gameObject, UIManager.LoadOBJ(new UIResc("Survival/SurvivalRewardPopupItem")), 18, 1);
		}
	}

	public override void Clear()
	{
		base.Clear();

		go_Pool = null;
	}

	public void Apply(Survival.VicRewardInfo vInfo, GoodsData goods)
	{
		info = vInfo;
		revceCount = info.recvCount;

		goodsData = goods;

		// OnOpen and OpenFail are handed over as callbacks; the price label is set only when
		// OnOpen runs ApplyPrice.
		GoodsManager.Inst.ShopOpen(OnOpen, OpenFail);
		SetStatic();
		if (info != null)
		{
			SetList(info.lstBase, info.isPurchase);
		}

		UIUtil.SetButtonEnable(bt_Buy, info.isActivePremium);
	}

	void SetList(List<Survival.VicRewardBase> lstBase, bool isPurchase)
	{

		if (null != lstBase)
		{
			if (null != go_Pool)
				go_Pool.Remove(grid.gameObject);

			for (int i = 0; i < lstBase.Count; i++)
			{
				var item = go_Pool.AddChild(grid.gameObject);

				lstItem.Add(item);
				if (null != item)
				{
					var reward = item.GetComponent<SurvivalRewardPopupItem>();
					reward.Apply(lstBase[i].data, isPurchase, info.isPremium);
					reward.SetAcuquire(lstBase[i].isRecieved, lstBase[i].isGet);
				}
			}

			grid.Reposition();
		}

	}

	/// <summary>
	/// Hides only this panel, whereas OpenFail and a successful purchase close the whole reward
	/// popup.
	/// </summary>
	public void OnClose()
	{
		SetActive(false);
	}

	void SetStatic()
	{
		UIUtil.SetLabel(label_Title, 917206);
		UIUtil.SetLabel(label_Buy, 901060);
	}

	public void OnClickWithdrawal()
	{
		WithdrawalUI.Open();
	}

	void ApplyPrice()
	{
		// Only Directly purchases count as credit: they show the withdrawal group and hide the
		// currency icon. Gold and Diamond show the icon and the first slot's sale price instead.
		bool isCredit = goodsData.buyMethod == GoodsBuyMethod.Directly ? true : false;
		SetWithdrawal(isCredit);

		switch(goodsData.buyMethod)
		{
			case GoodsBuyMethod.Gold:
			case GoodsBuyMethod.Diamond:
				UIUtil.SetLabel(label_Price, goodsData.slotData[0].salePrice);
				UIUtil.SetSprite(sprite_Icon, SetMoneyIcon(goodsData.buyMethod));
                break;
			case GoodsBuyMethod.Directly:
				SetCredit();
				break;
		}
	}

	/// <summary>
	/// Maps the two in-game currencies to their icon sprite names; any other method gets an empty
	/// name.
	/// </summary>
	string SetMoneyIcon(GoodsBuyMethod type)
	{
		if (type == GoodsBuyMethod.Diamond)
			return "CASH_GOLD_007";
		else if (type == GoodsBuyMethod.Gold)
			return "CASH_GOLD_008";

		return string.Empty;
	}

	void SetWithdrawal(bool isWitdrwal)
	{
		UIUtil.SetActive(go_Withdrawal, isWitdrwal);
		UIUtil.SetActive(sprite_Icon, !isWitdrwal);
	}

	void SetCredit()
	{
		// The price comes from the store product found by the charge table's itemID; if either
		// lookup returns null, label_Price keeps its previous text.
		NewChargeData data = ChargeTBL.GetData(goodsData.chargeID, AppConfig.goodsMarket);

		if (data != null)
		{
			Garlania.IAP.Product product = GoodsManager.Inst.ProductInfo(data.itemID);

			if (null != product)
			{
				UIUtil.SetLabel(label_Price, product.GetUseMoney(Config.isSYVIZO));
			}
		}

		// The block below overrides the go_Withdrawal visibility that SetWithdrawal chose just
		// before in ApplyPrice.
		UIUtil.SetLabel(label_Withdrwal, Utility.GetString(938016));

		// SYVIZO shows withdrawal only for country code KR; otherwise only CYVERA with Korean language
		// shows it.
		if (!Config.isSYVIZO)
		{
			if (Config.isCYVERA && GameSetting.Language == GameSetting.LANGUAGE.KOR)
			{
				go_Withdrawal.SetActive(true);
			}
			else
			{
				go_Withdrawal.SetActive(false);
			}
		}
		else
		{
			go_Withdrawal.SetActive(countryCode != null && countryCode == "KR" ? true : false);
		}
	}

	/// <summary>
	/// Only Diamond and Gold are checked, against the cash and point balances, using the first
	/// slot's sale price. On a shortfall a confirm box offers the matching shop and the purchase
	/// stops; every other method passes.
	/// </summary>
	bool IsBuy()
	{
		switch (goodsData.buyMethod)
		{
			case GoodsBuyMethod.Diamond:
				if (userBase.GetMoney(E_GAME_MONEY.eGM_CASH) < goodsData.slotData[0].salePrice)
				{
					MessageBoxUI.Open(MsgType.OkCancel, OpenShop_Dia, NotiType.Notification, 0, 917217);
					return false;
				}

				return true;

			case GoodsBuyMethod.Gold:
				if (userBase.GetMoney(E_GAME_MONEY.eGM_POINT) < goodsData.slotData[0].salePrice)
				{
					MessageBoxUI.Open(MsgType.OkCancel, OpenShop_Gold, NotiType.Notification, 0, 917217);
					return false;
				}
				return true;

			default:
				return true;
		}
	}

	void OpenShop_Dia(MsgID msg)
	{
		if(msg == MsgID.Ok)
		{
			ShopPopUp.Open(6, 0);
		}
	}

	void OpenShop_Gold(MsgID msg)
	{
		if (msg == MsgID.Ok)
		{
			ShopPopUp.Open(6, 1);
		}
	}

	/// <summary>
	/// The reward popup closes only when PurchaseManager.Purchase reports success; a failed balance
	/// check or purchase leaves it open.
	/// </summary>
	public void OnClickBuyBox()
	{
		if(IsBuy())
		{
			if (PurchaseManager.Purchase(goodsData, ClubMemberLevel.None))
			{
				SurvivalRewardPopupUI.Close();
			}
		}
	}

	/// <summary>
	/// Shop-open callback; its category parameters are unused, and it refreshes the price from
	/// goodsData.
	/// </summary>
	public void OnOpen(int mainCategory, int subCategory)
	{
		List<GoodsData> lstData = GoodsManager.Inst.GetGoodsList(GoodsCategory.SurvivalItem);
		ApplyPrice();		
	}

	/// <summary>
	/// Runs when the shop fails to open and closes the enclosing reward popup through its static
	/// Close.
	/// </summary>
	static void OpenFail()
	{
		SurvivalRewardPopupUI.Close();
	}
}

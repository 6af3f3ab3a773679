/*
 * Shows one special-shop goods entry and runs its purchase flow. The static Open asks GoodsManager
 * to open the shop, and OnOpen activates this UI and passes it the first goods in the Spacial
 * category. Apply stores that GoodsData in m_goodsData and fills the item, buy-method and price
 * widgets from it and from its item table row. Apply then starts a one-second coroutine chain for
 * the remaining-time label and registers Refresh under the "SpacialShop" key, which Destroy
 * removes again. OnClick_Buy asks for confirmation before currency purchases and sends Directly
 * purchases straight to PurchaseManager.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using DraveLio;

public class SpacialProductUI : UIBase
{
	//============================================================================
	// Serialize - value
	//============================================================================
	[SerializeField]
	private GameObject group_Withdrawal = null;     // 철회 그룹

	//============================================================================
	// value
	//============================================================================
	GoodsData m_goodsData = null;
	/// <summary>
	/// The public widgets below are assigned in the inspector and are only written by the Apply_*
	/// helpers; none of them is created at runtime.
	/// </summary>
	public UISprite		sprite_BackBanner;
    public UILabel		label_ItemName;
	public UILabel		label_Desc;
    public UISprite		sprite_BuyIcon;
	public UILabel		label_Price;
    /// <summary>
    /// Holds the original price next to label_Price, and Apply_Sale hides it when there is nothing
    /// to show. For Directly goods it shows a store product price, not a number from the goods row.
    /// </summary>
    public UILabel		label_Price_Org;            
	/// <summary>
	/// Apply_Sale keeps exactly one of the two sale groups active: groupSaleUI when chargeTag is
	/// above zero, otherwise groupSaleUI2.
	/// </summary>
	public GameObject	groupSaleUI;
	public GameObject	groupSaleUI2;
	public UILabel		label_SalePercent;
	public UILabel		label_SaleDesc;
	public UILabel		label_SaleDesc2;
	
	/// <summary>
	/// Apply_Item hides this group, and it stays hidden until the first timer tick one second later
	/// finds the goods unexpired.
	/// </summary>
	public GameObject	groupTimeLimitUI;
	public UILabel		label_TimeLimit_title;
	public UILabel		label_TimeLimit_Time;

	/// <summary>
	/// Shown only for PersonalCount goods with a positive limitCount; every other case hides it.
	/// </summary>
	public UILabel		label_PurchaseLimit;

    public UILabel      label_Spacial;                  //"스페셜 상품"
    public UILabel      label_Buy;                      //"Buy"
    public UILabel      label_Mileage;                  //"뷰티니 충전 시 XXX 뷰티니 지급"
    /// <summary>
    /// Active only while the first slot's bonusMileage is above zero.
    /// </summary>
    public GameObject   bonusGroup;

    [SerializeField]
    private Unit.ItemUnitUI itemUI;

    [SerializeField]
    private UIButton btn_PlayerList = null;

    [SerializeField]
    private UIButton btn_PackageList = null;

    [SerializeField]
    private GameObject goPackageGroup = null;
    [SerializeField]
    private GameObject goItemGroup = null;

    [SerializeField]
    private UIGrid grid_Package = null;

    [SerializeField]
    private GameObject element_Item = null;
    /// <summary>
    /// Created on the first package-list expansion and kept for later expansions, so the row
    /// objects are reused rather than rebuilt.
    /// </summary>
    private GameObjectPool goPool_ItemList = null;

    private string countryCode
    {
        get
        {
            // Reads the session on every access, so a country code that changes at runtime is
            // picked up by the next Apply.
            Session session = Session.GetInstance();
            string code = session.GetCountryCode();
            return code;
        }
    }

	//============================================================================
	// public - method
	//============================================================================
	public override void Init()
	{
		base.Init();

		// Clears the goods so that the click handlers that check for null do nothing until Apply
		// runs.
		m_goodsData = null;
	}

	public override void Clear()
	{
		m_goodsData = null;

		base.Clear();
	}

	public override bool Shuts()
	{
		Destroy();

		return true;
	}


	//============================================================================
	public void Apply(GoodsData goods)
	{
        // m_goodsData must be set before the helpers below run, because SetPackageListBtn and
        // SetPlayerListBtn read the field, not the parameter. The slot reset writes to the
        // caller's GoodsData object, and the rest of the UI reads slotData[0] in any case.
        m_goodsData = goods;
        m_goodsData.selSlotIndex = 0;

        ItemTBLData itemData = ItemTBL.GetData(goods.itemUID);
        // On a missing item row the goods are already stored, but no widget is updated, no timer
        // starts and Refresh is not registered.
        if (itemData == null)
        {
            Debug.LogErrorFormat("Find Error Item UID : {0}", goods.itemUID);
            return;
        }

        Apply_Item(goods, itemData);
        Apply_BuyMehtod(goods.buyMethod, itemData);
        Apply_Sale(goods);

        // Starts the timer chain: each tick either hides the panel on expiry or updates the label
        // and schedules the next tick.
        UpdateTime(1);

        // After a purchase, RefreshType.Shop_Buy calls Refresh, which can close the panel once the
        // personal limit is used up.
        RefreshUI.Register("SpacialShop", RefreshType.Shop_Buy, Refresh);
    }

	//============================================================================
	void Destroy()
	{
		// The registration is removed before the panel is hidden, so later purchase refreshes no
		// longer reach this instance.
		RefreshUI.Remove("SpacialShop");

		SetActive(false);
	}

	public void OnClick_Close()
	{
		AppSound.PlayUISound(UIEffectSound.Cancel);

		Destroy();
	}

	//============================================================================
	public void OnClick_Withdrawal()
	{
		AppSound.PlayUISound(UIEffectSound.Ok);
		WithdrawalUI.Open();
	}

	//============================================================================
	public void OnClick_Buy()
	{
		AppSound.PlayUISound(UIEffectSound.Ok);

		// Guards against a click before Apply has stored any goods.
		if (m_goodsData == null)
            return;

        // The four currency methods go through a confirmation box; Directly buys at once. Any
        // other buy method does nothing.
        switch (m_goodsData.buyMethod)
        {
            case GoodsBuyMethod.Gold:
            case GoodsBuyMethod.Diamond:
            case GoodsBuyMethod.Mileage:
            case GoodsBuyMethod.ClubGold:
                {
                   
                    ItemTBLData itemData = ItemTBL.GetData(m_goodsData.itemUID);
                    if (itemData == null)
                    {
                        Debug.LogErrorFormat("Find Error Item UID : {0}", m_goodsData.itemUID);
                        return;
                    }
                    // 구입하시겠습니까?의 의미로 사용
                    string text = string.Format("{0} {1}", SetNotUseNewLineText(itemData), Manage.Utility.GetString(936330));
                    // The callback reads the field m_goodsData when Ok is pressed, so it buys
                    // whatever goods are stored at that moment.
                    MessageBoxUI.Open(MsgType.OkCancel, text, delegate (MsgID msgID)
                    {
                        if (msgID == MsgID.Ok)
                        {
                            PurchaseManager.Purchase(m_goodsData);
                        }
                    });
                }
                
                break;

			// 직접 구매
            case GoodsBuyMethod.Directly:
                // No confirmation box here; PurchaseManager handles the purchase directly.
                PurchaseManager.Purchase(m_goodsData);
                break;
        }
	}

    /// <summary>
    /// This flattens the item name to one line so it fits in the confirm sentence. For example,
    /// "Pack\nA" becomes "Pack A". A "\r\n" pair also becomes a single space.
    /// </summary>
    private string SetNotUseNewLineText(ItemTBLData itemData)
    {
        string txt = Manage.Utility.GetString(itemData.itemName);
        if (txt != null && txt.Contains("\n"))
        {
            return txt.Replace("\r\n", " ").Replace("\n", " ");
        }
        else if (txt != null && txt.Contains("\r\n"))
        {
            return txt.Replace("\r\n", " ");
        }

        // A null name falls through both checks and is returned as null.
        return txt;
    }

    public void Refresh()
	{
		if (m_goodsData == null)
			return;

        // Closes only when all three conditions hold. For example, limitCount 3 with limitNowCount
        // 3 closes the panel, and limitCount 0 never does.
        if( m_goodsData.eventType == GoodsEventType.PersonalCount 
            && m_goodsData.limitCount > 0
            && m_goodsData.limitCount <= m_goodsData.limitNowCount)
        {
            SetActive(false);

            // Subcategory 0 clears the special shop on MainTopUI; any other subcategory broadcasts
            // SpacialBanner_Close instead.
            if (m_goodsData.subCategory == 0)
            {
                MainTopUI.ApplySpacialShop(null);
            }
            else
            {
                RefreshUI.Action(RefreshType.SpacialBanner_Close);
            }
        }
	}

    //============================================================================
    /// <summary>
    /// 아이템 정보 적용
    /// </summary>
    private void Apply_Item( GoodsData goods, ItemTBLData itemData )
	{
        // The background name is built with three zero-padded digits, so backGroundType 7 gives
        // "E_SHOP_BG_007".
        AppAtlas.Utility.SetSpacialBanner( sprite_BackBanner, string.Format("E_SHOP_BG_{0:000}", goods.backGroundType), false);
        UIUtil.SetLabel( label_ItemName, Manage.Utility.GetItemName(itemData.uID, 0), null);
		UIUtil.SetLabel( label_Desc, itemData.itemDesc, null);
        //1/1PLAYS
        if (goods.eventType == GoodsEventType.PersonalCount && goods.limitCount > 0)
        {
            // The limit string is formatted with limitCount, not with the remaining count.
            UIUtil.SetLabel(label_PurchaseLimit, Manage.Utility.GetStringFormat(936500, goods.limitCount), null);
        }
        else
        {
            UIUtil.SetActive(label_PurchaseLimit, false);
        }

        // 남은 구매 가능 횟수:
        UIUtil.SetLabel(label_TimeLimit_title, Manage.Utility.GetString(936501), null);
        // 알림
        UIUtil.SetLabel(label_Buy, Manage.Utility.GetString(936502), null);
        // 스페셜 상품
        UIUtil.SetLabel(label_Spacial, Manage.Utility.GetString(936503), null);

        // Hidden here so that no time appears before doUpdateTime's first tick.
        UIUtil.SetActive(groupTimeLimitUI, false);

        // itemUI is optional, and without it no icon is built.
        if ( itemUI != null)
        {
            itemUI.SetToolTip(null);
            itemUI.SetItemIconPrefab(new UIResc(AppResc.uiItemIconCMK128));
            itemUI.Apply(new ItemUnit(goods.itemUID));
        }

        // Both helpers read m_goodsData, which Apply has already set.
        SetPackageListBtn(itemData);
        SetPlayerListBtn();

        // Only the first slot is consulted, and slotData must hold at least one entry.
        if(goods.slotData[0].bonusMileage > 0)
        {
            UIUtil.SetActive(bonusGroup, true);
            // 스페셜 상품 구매: 구매 금액의 20% 뷰티니 추가 지급
			UIUtil.SetLabel(label_Mileage, string.Format(Manage.Utility.GetString(936505), Manage.Utility.GetMoneyText(goods.slotData[0].bonusMileage, false)), null);
		}
        else
        {
			UIUtil.SetActive(bonusGroup, false);
		}
	}

	/// <summary>
	/// 할인정보
	/// </summary>
	private void Apply_Sale( GoodsData goods )
	{
		// chargeTag is shown as a percentage, so 30 becomes "30%".
		if( goods.chargeTag > 0 )
		{
			UIUtil.SetActive( groupSaleUI, true );
			UIUtil.SetActive( groupSaleUI2, false );
			UIUtil.SetLabel( label_SalePercent, string.Format("{0}%", goods.chargeTag), null );
			UIUtil.SetLabel( label_SaleDesc, goods.tagText, null );
		}
		else
		{
			UIUtil.SetActive( groupSaleUI, false );
			UIUtil.SetActive( groupSaleUI2, true );	
			UIUtil.SetLabel( label_SaleDesc2, goods.tagText, null );
        }

        switch (goods.buyMethod)
        {
            case GoodsBuyMethod.Gold:
            case GoodsBuyMethod.Diamond:
            case GoodsBuyMethod.Mileage:
            case GoodsBuyMethod.ClubGold:
                // 실제 가격을 가지고 계속 갑니다
                UIUtil.SetActive(label_Price_Org, false);
                if (goods.slotData[0].realPrice > 0)
                {
                    UIUtil.SetActive(label_Price_Org, true);
                    UIUtil.SetLabel(label_Price_Org, Manage.Utility.GetMoneyText(goods.slotData[0].realPrice), null);
                }
                UIUtil.SetLabel(label_Price, Manage.Utility.GetMoneyText(goods.slotData[0].salePrice), null);
                break;

            case GoodsBuyMethod.Directly:
				// The Directly price comes from the store product found through ChargeTBL by
				// chargeID and market. If either lookup fails, label_Price keeps its previous
				// text.
				NewChargeData chargeData = ChargeTBL.GetData( goods.chargeID, AppConfig.goodsMarket );
				if( chargeData != null )
				{
					Garlania.IAP.Product productData = Singleton<GoodsManager>.Inst.ProductInfo(chargeData.itemID);
					if (productData != null)
					{
						UIUtil.SetLabel(label_Price, productData.GetUseMoney(Config.isSYVIZO), null);
					}
				}
				//구매금액 (원가금액): 데이터에 애플,구글 데이터가 다를수있다 동일하면 동일하게 작성
				NewChargeData chargeData2 = ChargeTBL.GetData(goods.slotData[0].realPrice, AppConfig.goodsMarket);
				// In this branch realPrice is used as a ChargeTBL key, and its product's price
				// becomes the original price. A missing row hides the label, but a missing product
				// leaves the old text.
				if (chargeData2 != null)
				{
					Garlania.IAP.Product productData2 = Singleton<GoodsManager>.Inst.ProductInfo(chargeData2.itemID);
					if (productData2 != null)
					{
						UIUtil.SetLabel(label_Price_Org, productData2.GetUseMoney(Config.isSYVIZO), null);
					}
				}
				else
                    UIUtil.SetActive(label_Price_Org, false);
                break;
        }
	}

    /// <summary>
    /// 구매 방법 
    /// </summary>
    private void Apply_BuyMehtod(GoodsBuyMethod buyMethod, ItemTBLData itemData)
    {
		SetBuyIcon(buyMethod);
        // Sets the child label named "Label_Withdrawal" inside the withdrawal group.
        UIUtil.SetLabel(group_Withdrawal, "Label_Withdrawal", Manage.Utility.GetString(938016), null);

        // 가격 표시 설정 > 외국기준
        switch (buyMethod)
        {
            case GoodsBuyMethod.Gold:
            case GoodsBuyMethod.Diamond:
            case GoodsBuyMethod.Mileage:
            case GoodsBuyMethod.ClubGold:
                // Currency purchases never show the withdrawal group.
                group_Withdrawal.SetActive(false);
                break;
            case GoodsBuyMethod.Directly:
                // For Directly purchases: without isSYVIZO, the group is shown only when isCYVERA
                // is set and the language is Korean. With isSYVIZO, it is shown only when the
                // session country code is "KR".
                if (!Config.isSYVIZO)
                {
                    if (Config.isCYVERA && GameSetting.Language == GameSetting.LANGUAGE.KOR)
                    {
						group_Withdrawal.SetActive(true);
					}
                    else
                    {
						group_Withdrawal.SetActive(false);
					}
                    

                }
                else
                {
                    // KR
                    group_Withdrawal.SetActive(countryCode != null && countryCode == "KR" ? true : false);
                }
                break;
        }
    }

	private void SetBuyIcon(GoodsBuyMethod buyMethod)
	{
		// The icon is activated first and then hidden again only for Directly. A buy method
		// outside the switch keeps the sprite that was set before.
		UIUtil.SetActive(sprite_BuyIcon, true);
		switch (buyMethod)
        {
            // 골드
            case GoodsBuyMethod.Gold:   
				sprite_BuyIcon.spriteName = "CASH_GOLD_001";
				sprite_BuyIcon.width = 18;
				sprite_BuyIcon.height = 18;
				break;

            // 캐쉬
            case GoodsBuyMethod.Diamond:
				sprite_BuyIcon.spriteName = "CASH_GOLD_002";
				sprite_BuyIcon.width = 18;
				sprite_BuyIcon.height = 18;
				break;

            // 마일리지
            case GoodsBuyMethod.Mileage:
				sprite_BuyIcon.spriteName = "CASH_GOLD_003";
				sprite_BuyIcon.width = 18;
				sprite_BuyIcon.height = 18;
				break;

            // 클럽캐쉬
            case GoodsBuyMethod.ClubGold:
				// ClubGold picks its sprite by isSYVIZO and is drawn at 36x36, while the other
				// currencies are drawn at 18x18.
				sprite_BuyIcon.spriteName = Config.isSYVIZO ? "CASH_GOLD_006" : "CASH_GOLD_007";
				sprite_BuyIcon.width = 36;
				sprite_BuyIcon.height = 36;
				break;

            // 직접지불
            case GoodsBuyMethod.Directly:
				UIUtil.SetActive(sprite_BuyIcon, false);
				break;
		}
	}
    //============================================================================
    // utility - method
    //============================================================================
    /// <summary>
    /// 시간업데이트
    /// </summary>
    private IEnumerator doUpdateTime(float fSecond)
    {
        yield return new WaitForSeconds(fSecond);

        // m_goodsData is set before Apply starts the chain, so it is present on every tick. When
        // the goods expire, deactivating the GameObject also stops this coroutine chain.
        if (m_goodsData.expireTimer.isExpire)
            UIUtil.SetActive(gameObject, false);

        else
        {
            UIUtil.SetActive(groupTimeLimitUI, true);
            UIUtil.SetLabel(label_TimeLimit_Time, m_goodsData.expireTimer.ToString(), null);

            // Schedules the next tick one second later. The chain ends only on expiry or when the
            // object is deactivated.
            UpdateTime(1);
        }
    }

    private void UpdateTime( float t = 1.0f)
    {
        StartCoroutine(doUpdateTime(t));
    }

	//============================================================================
	//============================================================================
	//============================================================================
	public static void Open()
	{
        // The waiting indicator stays up until ShopOpen calls OnOpen or OpenFail, and both turn it
        // off.
        WaitingUI.Active(true);

        Singleton<GoodsManager>.Inst.ShopOpen(OnOpen, OpenFail);
    }

    public static void OnOpen(int mainCategory, int subCategory)
	{
        WaitingUI.Active(false);

        SpacialProductUI spacialUI = MainUI.ActiveUI<SpacialProductUI>(UI.SpacialProductUI, new UIResc("Shop/SpacialProductUI"), true, false);
        if (null != spacialUI)
        {
            List<GoodsData> goods = Singleton<GoodsManager>.Inst.GetGoodsList(GoodsCategory.Spacial);
            // Only the first goods entry is shown. With an empty list the UI opens without Apply,
            // so m_goodsData stays null.
            if (goods.Count > 0)
                spacialUI.Apply(goods[0]);
        }
    }

    private static void OpenFail()
    {
        WaitingUI.Active(false);
    }

    private void SetPackageListBtn(ItemTBLData itemData)
    {
        // Every Apply returns the view to the item group, collapsing any open package list.
        UIUtil.SetActive(goItemGroup, true);
        UIUtil.SetActive(goPackageGroup, false);

        if (m_goodsData == null)
        {
            UIUtil.SetActive(btn_PackageList, false);
            return;
        }

        // The button appears only for Package items whose rule package holds more than one entry.
        // For example, packageCount 1 hides it.
        if (itemData.effectCategory == ITEM_EFFECT_CATEGORY.Package)
        {
            RulePackageData packageData = RulePackageTBL.GetData(itemData.itemEffectValue);
            if (packageData != null && packageData.packageCount > 1)
            {
                UIUtil.SetActive(btn_PackageList, true);
                UIUtil.SetButton(btn_PackageList, true, 938018);
            }
            else
            {
                UIUtil.SetActive(btn_PackageList, false);
            }
        }
        else
        {
            UIUtil.SetActive(btn_PackageList, false);
        }
    }

    private void SetPlayerListBtn()
    {
        if (m_goodsData == null)
        {
            UIUtil.SetActive(btn_PlayerList, false);
            return;
        }

        // The button is shown when the item matches either the market player list or the roster
        // player list.
        if (Manage.Utility.IsMarketPlayerListItem(m_goodsData.itemUID) || Manage.Utility.IsRosterPlayerListItem(m_goodsData.itemUID))
        {
            UIUtil.SetActive(btn_PlayerList, true);
            UIUtil.SetButton(btn_PlayerList, true, Manage.Utility.GetString(936428));
        }
        else
        {
            UIUtil.SetActive(btn_PlayerList, false);
        }
    }

    public void OnClick_PackageList()
    {
        AppSound.PlayUISound(UIEffectSound.Ok);

        // Swaps the two groups: the package group takes the item group's old state before the item
        // group flips. When the item view was showing, the package list opens.
        UIUtil.SetActive(goPackageGroup, goItemGroup.activeSelf);
        UIUtil.SetActive(goItemGroup, !goItemGroup.activeSelf);

        // The package list has just opened, so the button text changes and the rows are rebuilt.
        // The else branch below restores the text on collapse.
        if (!goItemGroup.activeSelf)
        {
            UIUtil.SetButton(btn_PackageList, true, 938017);

            ItemTBLData itemData = ItemTBL.GetData(m_goodsData.itemUID);
            if (itemData == null)
            {
                Debug.LogErrorFormat("Find Error Item UID : {0}", m_goodsData.itemUID);
                return;
            }

            if (itemData.effectCategory == ITEM_EFFECT_CATEGORY.Package)
            {
                RulePackageData packageData = RulePackageTBL.GetData(itemData.itemEffectValue);

                if (packageData != null && packageData.packageCount > 1)
                {
                    // The pool is made lazily on the first expansion and reused after that.
                    if (goPool_ItemList == null)
                        goPool_ItemList = GameObjectPool.MakeComponent(gameObject, element_Item, 10, 4);

                    // Earlier rows are taken off the grid before one row is added for each detail
                    // item, so reopening does not duplicate entries.
                    goPool_ItemList.Remove(grid_Package.gameObject);

                    for (int i = 0; i < packageData.lstDetailsItem.Count; i++)
                    {
                        GameObject childObj = goPool_ItemList.AddChild(grid_Package.gameObject);
                        PackageItem_Element scriptPackageItem_Element = childObj.GetComponent<PackageItem_Element>();
                        if (scriptPackageItem_Element != null)
                        {
                            scriptPackageItem_Element.ApplyItem(packageData.lstDetailsItem[i].uID, packageData.lstDetailsItem[i].itemCount);
                        }
                    }

                    // Repositions once, after all rows exist, so the grid lays out the full list.
                    grid_Package.Reposition();
                }
            }
        }
        else
        {
            UIUtil.SetButton(btn_PackageList, true, 938018);
        }
    }

    public void OnClick_PlayerList()
    {
        AppSound.PlayUISound(UIEffectSound.Ok);

        // Calls m_goodsData without a null check, so it relies on Apply having run.
        PackagePlayerListBoxUI.Open(m_goodsData.itemUID, 0);
    }
}

/*
 * Drives the shop popup: it builds the scrollable goods list, switches between the shop and charge
 * views, shows and hides category and sub-category tabs, and fills the mileage and monthly-pass
 * labels. Button handlers raise the public delegates so a controller can react, and some of them
 * first reject sold-out or expired goods with a message. List rows come from two object pools that
 * Init creates once and Clear releases. Each row is kept both in goodsObjList, for lookup by
 * component, and in dicGoods, keyed by goods ID, so later data can be applied to an existing row.
 * Awake must build dicSubTab before onClick_ChildToggle is assigned, because that setter only
 * reaches the tabs already registered there.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 상점 팝업
/// </summary>
public class ShopPopUpUI : UIBase
{


	//==========================================================================
	// NGUI
	//==========================================================================
	//==ButtonEvent	=====================================

	/// <summary>
	/// 상품 선택 버튼을 눌렀을때 진행
	/// </summary>
	public dgOnClickEventAgentUpdate onClick_UpdateAgent;

	/// <summary>
	/// 상품 선택 버튼을 눌렀을때 진행
	/// </summary>
	public dgOnClickEventElement onClick_SelectShopList;

	/// <summary>
	/// 상품 카테고리 선택 버튼을 눌렀을때 진행
	/// </summary>
	public dgOnClickEventIndex onClick_Toggle;	

	/// <summary>
	/// 상품 카테고리 선택 버튼을 눌렀을때 진행 ( 캐시상점 / 충전 )
	/// </summary>
	public dgOnClickEventIndex onClick_ToggleButton;

  

	/// <summary>
	/// 월정액을 눌렀을때 진행
	/// </summary>
	public dgOnUIEvent onClick_MonthlyPass;

	/// <summary>
	/// 연계상품을 눌렀을때 진행
	/// </summary>
	public dgOnUIEvent onClick_ChainGoods;

	/// <summary>
	/// 미션패키지 버튼을 눌렀을 때 진행
	/// </summary>
	public dgOnUIEvent onClick_MissionPackage;
	/// <summary>
	/// 팝업 닫기
	/// </summary>
	public dgOnUIEvent onClick_Close;


    /// <summary>
    /// 자식 버튼(선수) 클릭 시 호출되는 델리게이트
    /// </summary>
    public dgOnUIEventArg1 onClick_ChildToggle
    {
        // Write-only: each assignment is handed straight to every ShopChildTapUI found on the
        // registered sub-tabs, so a value set before SetUp_SubTab has run reaches no tab.
        set { SetChildToggleDelegate(value); }
    }
	//=================================================

	//==Public	==================================================

	/// <summary>
	/// 상점의 스테이트
	/// </summary>
	public enum ShopSceneToggleState
	{
		/// <summary>
		/// Shop is the first member, so it is the default value of m_ShopState before any call.
		/// </summary>
		Shop,
		Charge
	}

	public delegate void dgOnClickEventAgentUpdate(GoodsData data, List<PlayerBase> protectList);
	public delegate void dgOnClickEventElement(GoodsData data);
	public delegate void dgOnClickEventIndex(int nIndex);



	//========================================================



	//==Private	==================================================
	ShopSceneToggleState m_ShopState;
    /// <summary>
    /// Maps each main goods category to its serialized sub-tab array; it is filled by SetUp_SubTab
    /// and read by SetChildCategoryState and SetChildToggleDelegate.
    /// </summary>
    Dictionary<GoodsCategory, UIToggleGx[]> dicSubTab = new Dictionary<GoodsCategory, UIToggleGx[]>();

    /// <summary>
    /// Goods ID to list row; a repeated ID replaces the earlier entry, so it holds at most one row
    /// per ID.
    /// </summary>
    Dictionary<int, ElementShop> dicGoods = new Dictionary<int, ElementShop>();

    /// <summary>
    /// Pools for the regular goods rows and for the single overall header row; both are created in
    /// Init and set to null in Clear.
    /// </summary>
    GameObjectPool goPool_ShopList;
    GameObjectPool goPool_ShopOverallList;
    /// <summary>
    /// Every pooled row object added by MakeListItem, including rows without an ElementShop, in
    /// insertion order.
    /// </summary>
    List<GameObject> goodsObjList;
    GameObject goOverall;

	//== Layout ======================
	[SerializeField]
    GameObject grid_TopTab;
	[SerializeField]
	GameObject grid_TopTab_Charge;
	[SerializeField]
	UIToggleGx[] toggleTab;
    [SerializeField]
    GameObject[] subCategoryGroup;

	[SerializeField]
    UIToggleGx[] subTab_Hot;
    [SerializeField]
    UIToggleGx[] subTab_Package;
	[SerializeField]
    UIToggleGx[] subTab_PlayerPack;
	[SerializeField]
    UIToggleGx[] subTab_Item;
	[SerializeField]
    UIToggleGx[] subTab_Uniform;
	[SerializeField]
    UIToggleGx[] subTab_Mileage;
	[SerializeField]
	UIToggleGx[] subTab_Charge;

	[SerializeField]
	GameObject element_Shop;
	[SerializeField]
	GameObject element_Shop2;


	[SerializeField]
	UILabel label_EmptyList;
	[SerializeField]
	GameObject group_Shop;
	[SerializeField]
	UIScrollView sv_ShopList;
	[SerializeField]
	UITable table_ShopList;
	

	[SerializeField]
	GameObject group_Charge;
	[SerializeField]
	UILabel label_Mileage;
	[SerializeField]
	UILabel label_MileageDesc;
	[SerializeField]
	UILabel label_MonthlyPass;
	[SerializeField]
	UILabel label_MonthlyDay;
	[SerializeField]
	GameObject group_Monthly;

	[SerializeField]
	UILabel label_ChainGoods;

	[SerializeField]
	UILabel label_MissionPackage;

	[SerializeField]
	FreeNoticeGroupUI freeNoticeGroupUI;

	[SerializeField]
	UIButton btn_MissionPackage;

	//================================
	[SerializeField]
	BannerSpacial2UI bannerSpacialUI;
	//========================================================



	//==========================================================================

	public override void	Init()
	{
		base.Init();

        if (null == goPool_ShopList)
			goPool_ShopList = GameObjectPool.MakeComponent(gameObject, element_Shop, 20, 4);
		if (null == goPool_ShopOverallList)
			goPool_ShopOverallList = GameObjectPool.MakeComponent(gameObject, element_Shop2, 1, 1 );

        goodsObjList = new List<GameObject>();

		var openVal = GameCommonTBL.GetData (GameCommonData.SHOPDIRECT_ON_OFF);
		// The mission package button shows only when the common-table value equals exactly 1; any
		// other value hides it.
		UIUtil.SetActive(btn_MissionPackage, openVal==1);
	}

	void Awake()
	{
		// Labels are set first, then dicSubTab is built; the onClick_ChildToggle setter depends on
		// the second step.
		SetUp_StaticText ();
		SetUp_SubTab ();
   }

	public void	SetSpacialShop( BannerSpacialData data )
	{
		bannerSpacialUI.ApplySpacialShop ( data );
	}

	public void RefreshSpacialShop()
	{
		bannerSpacialUI.Active ( false );
	}


	/// <summary>
	/// 고정 텍스트 셋업
	/// </summary>
	void SetUp_StaticText()
	{
		// toggleTab needs at least seven entries here; subTab_Hot needs one, and the other sub-tab
		// arrays need two.
		UIUtil.SetLabel( toggleTab[0].gameObject, "Label_Name", Manage.Utility.GetString(936301), null);
		UIUtil.SetLabel( toggleTab[1].gameObject, "Label_Name", Manage.Utility.GetString(936302), null);
		UIUtil.SetLabel( toggleTab[2].gameObject, "Label_Name", Manage.Utility.GetString(936303), null);
		UIUtil.SetLabel( toggleTab[3].gameObject, "Label_Name", Manage.Utility.GetString(936304), null);
		UIUtil.SetLabel( toggleTab[4].gameObject, "Label_Name", Manage.Utility.GetString(936305), null);
		UIUtil.SetLabel( toggleTab[5].gameObject, "Label_Name", Manage.Utility.GetString(936306), null);
		UIUtil.SetLabel( toggleTab[6].gameObject, "Label_Name", Manage.Utility.GetString(936307), null);

		UIUtil.SetLabel(subTab_Hot[0].gameObject, "Label_Name", Manage.Utility.GetString(936360), null);


		UIUtil.SetLabel(subTab_Package[0].gameObject, "Label_Name", Manage.Utility.GetString(936308), null);
		UIUtil.SetLabel(subTab_Package[1].gameObject, "Label_Name", Manage.Utility.GetString(936309), null);

		UIUtil.SetLabel(subTab_PlayerPack[0].gameObject, "Label_Name", Manage.Utility.GetString(936310), null);
		UIUtil.SetLabel(subTab_PlayerPack[1].gameObject, "Label_Name", Manage.Utility.GetString(936311), null);

		UIUtil.SetLabel(subTab_Item[0].gameObject, "Label_Name", Manage.Utility.GetString(936312), null);
		UIUtil.SetLabel(subTab_Item[1].gameObject, "Label_Name", Manage.Utility.GetString(936313), null);


		Setup_UniformText ();


		UIUtil.SetLabel(subTab_Mileage[0].gameObject, "Label_Name", Manage.Utility.GetString(936320), null);
		UIUtil.SetLabel(subTab_Mileage[1].gameObject, "Label_Name", Manage.Utility.GetString(936321), null);


		UIUtil.SetLabel(subTab_Charge[0].gameObject, "Label_Name", Manage.Utility.GetString(936322), null);
		UIUtil.SetLabel(subTab_Charge[1].gameObject, "Label_Name", Manage.Utility.GetString(936323), null);
		

		UIUtil.SetLabel( label_MonthlyPass, 936374);

		UIUtil.SetLabel(label_ChainGoods, 936361);

		UIUtil.SetLabel(label_MissionPackage, 936403);

		UIUtil.SetLabel(label_EmptyList, 936390);
	}

	void Setup_UniformText()
	{
		// Projects not listed leave the uniform tab labels unchanged.
		switch ( Config.project ) {
		case Config.ProjectType.CYVERA:
			UIUtil.SetLabel (subTab_Uniform [0].gameObject, "Label_Name", Manage.Utility.GetString (936314), null);
			UIUtil.SetLabel (subTab_Uniform [1].gameObject, "Label_Name", Manage.Utility.GetString (936315), null);
			break;
		case Config.ProjectType.SYVIZO:
		case Config.ProjectType.CPBL:
			UIUtil.SetLabel (subTab_Uniform [0].gameObject, "Label_Name", Manage.Utility.GetString (936376), null);
			UIUtil.SetLabel (subTab_Uniform [1].gameObject, "Label_Name", Manage.Utility.GetString (936377), null);
			break;
		}


		// Only SYVIZO labels a third uniform tab, so subTab_Uniform needs three entries only for that
		// project.
		switch ( Config.project ) {
		case Config.ProjectType.SYVIZO:
			UIUtil.SetLabel (subTab_Uniform [2].gameObject, "Label_Name", Manage.Utility.GetString (936526), null);
			break;
		}
	}


    /// <summary>
    /// 하위 탭 셋업
    /// </summary>
    public void SetUp_SubTab()
    {
        // The dictionary is cleared first, so calling this again does not throw on duplicate keys.
        dicSubTab.Clear();
        dicSubTab.Add(GoodsCategory.Hot, subTab_Hot);
        dicSubTab.Add(GoodsCategory.Package, subTab_Package);
        dicSubTab.Add(GoodsCategory.PlayerPack, subTab_PlayerPack);
        dicSubTab.Add(GoodsCategory.Item, subTab_Item);
        dicSubTab.Add(GoodsCategory.Uniform, subTab_Uniform);
        dicSubTab.Add(GoodsCategory.Mileage, subTab_Mileage);
        dicSubTab.Add(GoodsCategory.Charge, subTab_Charge);
    }

	public override void Clear()
    {
		base.Clear();

		goPool_ShopList	= null;
		goPool_ShopOverallList	= null;
		goOverall	= null;
	}


	public override bool Shuts()
    {
		// Close listeners are notified after the base shutdown, and true is always returned.
		base.Shuts();

		if (null != onClick_Close) {
			onClick_Close();
		}

		return true;
	}


	public void SetToggleState(int nIndex)
	{
		// An index beyond the array or a missing toggle is ignored.
		if (toggleTab.Length <= nIndex || null == toggleTab[nIndex])
			return;

		

		UIUtil.SetActive(toggleTab[nIndex], true);
		// optionCanBeNone is raised only around the Set call and is put back to false right after
		// it.
		toggleTab [nIndex].optionCanBeNone = true;
		toggleTab[nIndex].Set(true, true);

		toggleTab [nIndex].optionCanBeNone = false;
	}
		
	public void	SetToggleCharge( bool bChargeToggle )
	{
		grid_TopTab.SetActive( !bChargeToggle );
		grid_TopTab_Charge.SetActive ( bChargeToggle );
	}

	public void SetShopSceneState(ShopSceneToggleState eState)
	{
		// Setting the current state again does nothing. Because m_ShopState starts as Shop, a
		// first call with Shop leaves both groups as the scene set them.
		if (m_ShopState == eState)
			return;

		m_ShopState = eState;

		switch (eState) {
		case ShopSceneToggleState.Shop:
			{
				group_Charge.SetActive(false);
				group_Shop.SetActive(true);
			}
			break;

		case ShopSceneToggleState.Charge:
			{
				group_Charge.SetActive(true);
				group_Shop.SetActive(false);
			}
			break;
		}
	}



    public void Active_ChildTap(GoodsCategory mainCategory, int subCategory = 0)
    {
        // Every sub-category group is hidden first; callers show the right one afterwards with
        // SetActiveSubCategoryGroup.
        for(int i = 0; i < subCategoryGroup.Length; i++)
        {
            UIUtil.SetActive(subCategoryGroup[i], false);
        }


        switch (mainCategory)
        {
            case GoodsCategory.Hot:
            case GoodsCategory.Package:
			case GoodsCategory.PlayerPack:
			case GoodsCategory.Item:
			case GoodsCategory.Uniform:
			case GoodsCategory.Mileage:
			case GoodsCategory.Charge:
                // Only the listed categories store the sub index in the static
                // ShopChildTapUI.currCategory; any other category leaves it unchanged.
                ShopChildTapUI.currCategory = subCategory;
                break;
        }
    }



    /// <summary>
    /// 하위 카테고리 상태변경
    /// </summary>
    public bool SetChildCategoryState(GoodsCategory main, int sub, int cnt)
    {
        int nChildTabCount = 0;


        // 선택 토글

        UIToggleGx[] toggleSubTab = null;
        // A category without a registered array leaves toggleSubTab null, and then nothing is
        // selected or counted.
        dicSubTab.TryGetValue(main, out toggleSubTab);

        if (toggleSubTab != null)
        {
            // sub must be a valid index into the category's array, because it is not
            // range-checked.
            toggleSubTab[sub].Set(true, true);
        }


        for (int i = 0; toggleSubTab != null && i < toggleSubTab.Length; i++)
        {
			// A tab is counted from its active state before this call changes it, so the result
			// reflects visibility from the previous update.
			if (toggleSubTab[i] != null && toggleSubTab[i].gameObject.activeSelf)
                nChildTabCount++;

            // Only the first cnt tabs are shown. With three tabs and cnt = 2, tabs 0 and 1 are
            // shown and tab 2 is hidden.
            UIUtil.SetActive(toggleSubTab[i], (cnt >= (i + 1)) ? true : false);


        }

        // Returns true only when more than one tab was counted as active.
        return (nChildTabCount > 1) ? true : false;
    }

    /// <summary>
    /// 하위 카테고리 온오프
    /// </summary>
    public void SetActiveSubCategoryGroup(GoodsCategory main, int sub, bool isActive, int cnt)
    {
        // The category enum value is used as an array index, so categories past the end of
        // subCategoryGroup are ignored.
        if (subCategoryGroup.Length <= (int)main)
        {
            return;
        }

        UIUtil.SetActive(subCategoryGroup[(int)main], isActive);

        if (isActive)
        {
            SetChildCategoryState(main, sub, cnt);


        }
    }



	public void	Clear_ShopList()
	{
		// Clears the goods map, returns the overall header to its pool, and empties goodsObjList
		// so GetGoodsObj no longer finds old rows.
		ClearGoods();

		if (null != goOverall)
		{
			goPool_ShopOverallList.Delete(goOverall);
			goOverall = null;
		}
			
		if (null != table_ShopList)
			goPool_ShopList.Remove(table_ShopList.gameObject);

		goodsObjList.Clear();
	}


	public void		ActiveEmptyListText( bool active )
	{
		UIUtil.SetActive ( label_EmptyList, active);
	}


	/// <summary>
	/// 리스트에 더미 추가
	/// </summary>
	public void AddDummyList(string overall, int count)
	{
		// The header row is always added under the table and kept in goOverall so Clear_ShopList
		// can return it; a second call replaces the stored reference.
		goOverall = goPool_ShopOverallList.AddChild(table_ShopList.gameObject);
		ElementShopOverall target = goOverall.GetComponent<ElementShopOverall>();

		// With no goods, one extra list row is added but kept inactive.
		if (count == 0)
		{
			GameObject go = goPool_ShopList.AddChild(table_ShopList.gameObject);
			UIUtil.SetActive ( go, false );
		}

        
        if (null == target)
            return;

		target.ApplyElementShop(overall);
	}




    /// <summary>
    /// 리스트에 상품 추가
    /// </summary>
    public void AddShopList(GoodsData shopData)
    {
		// MakeListItem creates the row first, and AddGoods then records it under the goods ID; a
		// row lacking ElementShop is not recorded.
		AddGoods( shopData, MakeListItem( shopData ) );
	}


	
	//==Private Function	========================================

	/// <summary>
	/// 상품 리스트 추가
	/// </summary>
	/// <returns>추가한 객체</returns>
	ElementShop MakeListItem(GoodsData shopData)
    {

        GameObject go = goPool_ShopList.AddChild(table_ShopList.gameObject);
        // The object is recorded before its component is checked, so it is tracked even when null
        // is returned below.
        goodsObjList.Add(go);

        var target = go.GetComponent<ElementShop>();
        if (null == target)
            return null;

        target.ApplyElementShop(shopData);
        // Row clicks go through OnClick_SelectShopList, which applies the limit and expiry checks
        // before forwarding.
        target.onClick_ShopElement = OnClick_SelectShopList;

		TweenPosition posTweener = go.GetComponent<TweenPosition> ();
		if ( null != posTweener )
			posTweener.enabled = false;

		UIToggle toggle = go.GetComponent<UIToggle> ();
		if (null != toggle) {
			toggle.enabled = true;

			// NGUI toggles that share the same non-zero group act as a radio group, so selecting
			// one row clears the others.
			toggle.group = 75757;
		}


		return target;
	}

	/// <summary>
	/// 리스트 정렬
	/// </summary>
	public void RePositionScrollView()
    {
        // The table lays out its rows first, then the scroll view resets its position against that
        // new layout.
        table_ShopList.Reposition();
        sv_ShopList.ResetPosition();

    }

	/// <summary>
	/// 상품 추가
	/// </summary>
	void AddGoods( GoodsData shopData, ElementShop elementShop )
    {
        if ( null == dicGoods)
            return;

		if ( null == elementShop )
			return;

		// An existing entry for the same goods ID is removed first so Add does not throw; the
		// newest row wins.
		if (dicGoods.ContainsKey(shopData.goodsID))
			dicGoods.Remove(shopData.goodsID);

        dicGoods.Add(shopData.goodsID, elementShop);
	}

	/// <summary>
	/// 상품 전체 클리어
	/// </summary>
	void ClearGoods()
    {
        if (null == dicGoods)
            return;

        dicGoods.Clear();
	}


	public void		Active_FreeNotice ( int type, bool active)
	{
		if (null == freeNoticeGroupUI)
			return;

		freeNoticeGroupUI.Active_Notice ( type, active);
	}

//==========================================================================


    /// <summary>
    /// 기존 리스트가 있으면 True, 없으면 False
    /// </summary>
    public bool AdjustShopList(GoodsData shopData)
    {
        // Linear scan by key. It returns false after reapplying data to a matching row, and true
        // when no row exists, which tells the caller to add one.
        foreach (var item in dicGoods)
        {
            if (item.Key == shopData.goodsID)
            {
                item.Value.ApplyElementShop(shopData);
                return false;
            }
        }

        return true;
    }


	public void		SetMieageReset ( MileageResetData data )
	{
		string			desc = null;

		TimeSpan		remainTime = Singleton<GoodsManager>.Inst.mileageRemainTime;
		// The largest non-zero unit picks the format. For 1 day 3 hours 20 minutes it uses 936460
		// with (1, 3, 20); for 0 days 5 hours 10 minutes it uses 936461 with (5, 10); under an
		// hour it uses only the minutes, so 45 seconds shows 0.
		if ( 0 < remainTime.Days )
		{
			desc	= Manage.Utility.GetStringFormat ( 936460, remainTime.Days, remainTime.Hours, remainTime.Minutes );
		}
		else if ( 0 < remainTime.Hours )
		{
			desc	= Manage.Utility.GetStringFormat ( 936461, remainTime.Hours, remainTime.Minutes );
		}
		else
		{
			desc	= Manage.Utility.GetStringFormat ( 936462, remainTime.Minutes );
		}

		UIUtil.SetLabel( label_MileageDesc, desc, null);
	}

	public void		SetMileage( long mileage )
	{
		UIUtil.SetLabel( label_Mileage, Manage.Utility.GetMoneyText(mileage) );
	}


	public void SetMonthlyInfo(int monthlyid, int day)
	{
		ChargeMonthData eventData = ChargeMonthTBL.GetData ( monthlyid );
		if ( null != eventData ) {
			// A day count of zero or less is shown as 1.
			if ( day <= 0 )
				day = 1;

			group_Monthly.SetActive ( true );

			// The text is the item name, a colon, the day number, and then the suffix string with
			// no space before it.
			UIUtil.SetLabel(label_MonthlyDay, string.Format ( "{0}: {1}{2}", Manage.Utility.GetString(eventData.itemName), day, Manage.Utility.GetString(936355)), null);
		} else {
			UIUtil.SetLabel(label_MonthlyDay, string.Empty, null);
			group_Monthly.SetActive ( false );

		}
	}

	public void		SetMonthlyInfo( List<MonthlyPassData> lstMonthlyData )
	{
		// A null or empty list hides the group; any entry at all shows it with one fixed string
		// and no per-pass details.
		if ( null != lstMonthlyData && 0 < lstMonthlyData.Count ) {
			group_Monthly.SetActive ( true );

			UIUtil.SetLabel(label_MonthlyDay, Manage.Utility.GetString(936455), null);
		} else {
			UIUtil.SetLabel(label_MonthlyDay, string.Empty, null);
			group_Monthly.SetActive ( false );
		}
	}
    


    public ElementShop GetGoodsObj(int shopUID)
    {
        // Returns the first tracked row whose ElementShop goods ID matches, or null; rows without
        // the component are skipped.
        for (int i = 0; i < goodsObjList.Count; i++)
        {
            var target = goodsObjList[i].GetComponent<ElementShop>();
            if (null != target && shopUID == target.goodsID)
                return target;
        }
        return null;
    }


	public void		SetCPIShopItem()
	{
		// Builds a local package entry with goods ID -1, limited to one purchase per user and
		// tagged green with a background.
		GoodsData goods = new GoodsData ();
		goods.goodsID		= -1;
		goods.btGoodsCategory	= (byte)GoodsCategory.Package;
		goods.itemUID		= Manage.App.Utility.GetDefaultCPIShopItemID();
		goods.tagType		= GoodsTagType.Green;
		goods.tagText		= Manage.Utility.GetString(936121);
		goods.isBackground	= true;
		goods.backGroundType	= 1;
		goods.btGoodsEventType	= (byte)GoodsEventType.PersonalCount;
		goods.limitCount		= 1;

		// Adds GoodsData.slotMaxCount slots, each with saleCount 1.
		for ( byte i = 0; i < GoodsData.slotMaxCount; ++i ) {
			// 상품 슬롯
			GoodsSlotData slotData = new GoodsSlotData();
			slotData.saleCount = 1;

			if (0 < slotData.saleCount)
				goods.slotData.Add(slotData);
		}


		// It is added like server goods. A repeat call replaces the -1 entry in dicGoods, but
		// goodsObjList gains another row.
		AddGoods( goods, MakeListItem( goods ) );
	}



	//=====================================
	// Event Version
	//=====================================
	void OnClick_Toggle(int nIndex)
	{
		// The select sound plays before the listener is called, even when no listener is set.
		AppSound.PlayUISound(UIEffectSound.MenuSelect, true);

		if (null != onClick_Toggle)
			onClick_Toggle(nIndex);
	}

	/// <summary>
	/// 자식 스탭의 버튼(선수) 클릭 응답 델리게이트
	/// </summary>
	void SetChildToggleDelegate(dgOnUIEventArg1 dg)
    {
        // Walks every registered sub-tab and overwrites onClickBtn on each ShopChildTapUI it
        // finds; null entries and tabs without the script are skipped.
        foreach (var item in dicSubTab)
        {
            for (int i = 0; i < item.Value.Length; ++i)
            {
                if (null != item.Value[i])
                {
                    var script = item.Value[i].GetComponent<ShopChildTapUI>();
                    if (null != script)
                        script.onClickBtn = dg;
                }
            }
        }
    }

	public void OnClick_Toggle_0()
	{
		OnClick_Toggle(0);
	}
	public void OnClick_Toggle_1()
	{
		OnClick_Toggle(1);
	}
	public void OnClick_Toggle_2()
	{
		OnClick_Toggle(2);
	}
	public void OnClick_Toggle_3()
	{
		OnClick_Toggle(3);
	}
	public void OnClick_Toggle_4()
	{
		OnClick_Toggle(4);
	}
	public void OnClick_Toggle_5()
	{
		OnClick_Toggle(5);
	}
	public void OnClick_Toggle_6()
	{
		OnClick_Toggle(6);
	}
	public void OnClick_Toggle_7()
	{
		OnClick_Toggle(7);
	}
	public void OnClick_Toggle_8()
	{
		// This button forwards index 11, not 8, so listeners receive 11 from it.
		OnClick_Toggle(11);
	}
	public void OnClick_Toggle_CashShop()
	{
		// The cash shop button raises index 0 and the back button raises index 1 on
		// onClick_ToggleButton.
		if ( null != onClick_ToggleButton )
			onClick_ToggleButton(0);
	}

	public void OnClick_Toggle_Back()
	{
		if ( null != onClick_ToggleButton )
			onClick_ToggleButton(1);
	}


	/// <summary>
	/// 상품 업데이트
	/// </summary>
    public void	OnClick_UpdateAgent(GoodsData goods, List<PlayerBase> protectList)
    {
        if (null == goods)
            return;

        // Only Agent goods are forwarded with their protect list; every other event type is
        // ignored.
        switch (goods.eventType)
        {
			case GoodsEventType.Agent:
				{
					if (null != onClick_UpdateAgent)
						onClick_UpdateAgent(goods, protectList);
				}
				break;
        }
    }

	/// <summary>
	/// 상품 클릭
	/// eventtype과 누적 카운트 체크
	/// </summary>
	public void OnClick_SelectShopList(GoodsData goods)
	{
        if (null == goods)
            return;

        switch (goods.eventType)
        {
            case GoodsEventType.TotalCount:
            case GoodsEventType.PersonalCount:
                {
                    // Count-limited goods are blocked once the current count reaches the limit.
                    // With limit 1 and current count 1, the sold-out message is shown and nothing
                    // is forwarded.
                    if (goods.limitNowCount >= goods.limitCount)
                    {
                        MessageUI.Active(936350, -1f, true, false, null, true);

                        return;
                    }
                }
                break;
            case GoodsEventType.Period:
                {
                    // Period goods with no time remaining show the expiry message instead of being
                    // forwarded.
                    if (goods.expireTimer.remainTime.TotalSeconds <= 0)
                    {
                        MessageUI.Active(936348, -1f, true, false, null, true);

                        return;
                    }
                }
                break;
        }

		// Goods that pass the checks, including event types with no check, reach the listener.
		if (null != onClick_SelectShopList)
			onClick_SelectShopList(goods);
	}

	public void		OnClick_MonthlyPass()
	{
		AppSound.PlayUISound(UIEffectSound.Ok, true);

		if ( null != onClick_MonthlyPass )
			onClick_MonthlyPass ();
	}

	public void		OnClick_ChainGoods()
	{
		AppSound.PlayUISound(UIEffectSound.Ok, true);

		if ( null != onClick_ChainGoods)
			onClick_ChainGoods ();
	}

	public void OnClick_MissionPackage()
	{
		AppSound.PlayUISound(UIEffectSound.Ok, true);
		if (null != onClick_MissionPackage)
			onClick_MissionPackage();
	}
	//=====================================


}

/*
 * A monthly-pass shop box. Open shows a waiting indicator and asks GoodsManager to open the shop;
 * OnOpen activates the box and calls Apply, which builds one pooled MonthlyPassItemUI per Monthly
 * goods entry, fills each by matching its ChargeMonthTBL UID to the row's tag, and selects the
 * first row. The selected tag in selectTag drives the description panel, scroll centering and
 * buying. ClickBuy finds the goods whose month-table UID equals selectTag, rejects ones that can't
 * be bought or are already active, and otherwise starts the purchase and closes the box.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class MonthlyPassBoxUI : UIBase
{
    [SerializeField]
    MonthlypassDescUI monthlyDescUI;
    [SerializeField]
    GameObject withdrawalGroup = null;
    [SerializeField]
    UILabel label_withdrawal = null;
    [SerializeField]
    UIGrid uiGrid;
    [SerializeField]
    UIScrollView uiScroll;
    [SerializeField]
    List<MonthlyPassItemUI> lstMonthlyItem = new List<MonthlyPassItemUI>();

    /// <summary>
    /// -1 until a row is selected; holds the selected row's tag, which is compared with chargeTag
    /// in OnClickItem and with the month-table UID in ClickBuy.
    /// </summary>
    public int selectTag = -1;

    public GameObjectPool goPool { get; private set; }
    /// <summary>
    /// Each access asks GoodsManager for the list again, including every loop iteration that reads
    /// it.
    /// </summary>
    public List<GoodsData> goodsList { get { return Singleton<GoodsManager>.Inst.GetGoodsList(GoodsCategory.Monthly); } }

    private string countryCode { get { return DraveLio.Session.GetInstance().GetCountryCode(); } }

    public override bool Shuts()
    {
        OnClose();
        return true;
    }

    /// <summary>
    /// Creates the row pool from the MonthlyItemUI prefab and sets the refund link by the same
    /// flag, language and country rule as the mission package purchase box.
    /// </summary>
    public override void Init()
    {
        base.Init();

        goPool = GameObjectPool.MakeComponent(gameObject, UIManager.LoadOBJ(new UIResc("Shop/MonthlyItemUI")), 10, 10);
        monthlyDescUI.Init();

        if(Config.isSYVIZO == false)
        {
            if(Config.isCYVERA && GameSetting.Language == GameSetting.LANGUAGE.ENG)
            {
                UIUtil.SetActive(withdrawalGroup, true);
                UIUtil.SetLabel(label_withdrawal, 936331);
            }
            else
            {
                UIUtil.SetActive(withdrawalGroup, false);
            }
        }
        // EU빠진 KBO는 KR만 환불 버튼 보여지기
        else
        {
            UIUtil.SetActive(withdrawalGroup, (countryCode != null && countryCode == "KR") ? true : false);
            UIUtil.SetLabel(label_withdrawal, 936331);
        }
    }

    /// <summary>
    /// Order matters: rows must exist before goods are matched to them, and the first row must be
    /// filled before it is selected.
    /// </summary>
    public void Apply()
    {
        Apply_MonthlyPassItemUI();
        Apply_ItemGoods();
        Apply_FirstItem();
    }

    void Apply_MonthlyPassItemUI()
    {
        lstMonthlyItem.Clear();

        // Pooled children of the grid are returned first so repeated Apply calls do not duplicate
        // rows.
        goPool.Remove(uiGrid.gameObject);

        for (int i = 0; i < goodsList.Count; ++i)
        {
            GameObject go_Item = goPool.AddChild(uiGrid.gameObject);
            if (null != go_Item)
            {
                MonthlyPassItemUI item = go_Item.GetComponent<MonthlyPassItemUI>();
                // The goods' chargeTag becomes the row's tag, which later lookups match against
                // the month-table UID and selectTag.
                item.tag = goodsList[i].chargeTag;
                item.onClick_Item = OnClickItem;
                item.onDrag = OnDrag;
                lstMonthlyItem.Add(item);
            }
        }
    }

    void Apply_ItemGoods()
    {
        foreach (GoodsData data in goodsList)
        {
            Apply_ItemList(data);
        }
    }

    /// <summary>
    /// Looks up the month data for this goods entry and fills the first row whose tag equals its
    /// UID. A failed lookup returns at once, skipping the scroll layout below as well.
    /// </summary>
    void Apply_ItemList(GoodsData data)
    {
        if (null == lstMonthlyItem)
            return;

        foreach (var item in lstMonthlyItem)
        {
            var data_month = ChargeMonthTBL.GetData(data.chargeTag);
            if (null == data_month)
                return;

            if (data_month.UID == item.tag)
            {
                item.Setup(data_month.itemName);
                item.Apply(data, data_month);
                break;
            }
        }

        uiScroll.contentPivot = 3 <= lstMonthlyItem.Count ? UIWidget.Pivot.TopLeft : UIWidget.Pivot.Center;  // 슬롯 3개보다 적을때는 중앙정렬 슬롯3개 이상은 좌측정렬

        uiScroll.ResetPosition();
        uiGrid.Reposition();
    }

    /// <summary>
    /// Runs the first row's own click handler so a fresh box opens with a selection.
    /// </summary>
    void Apply_FirstItem()
    {
        if (null != lstMonthlyItem && lstMonthlyItem.Count > 0)
            lstMonthlyItem[0].OnClickItem();
    }

    public void OnClose()
    {
        AppSound.PlayUISound(UIEffectSound.Cancel);

        UIUtil.SetActive(this, false);
    }

    public void OnClickOk()
    {
        AppSound.PlayUISound(UIEffectSound.Ok);


        UIUtil.SetActive(this, false);
    }

    // 버튼뿐만 아니라 아이템터치시에도 호출되기때문에 중앙으로 스크롤하도록 설정
    public void OnClickItem(int tag)
    {
        AppSound.PlayUISound(UIEffectSound.MenuSelect);

        selectTag = tag;
        foreach (MonthlyPassItemUI item in lstMonthlyItem)
        {
            // 다른 버튼들 선택 해제
            if (item.tag != selectTag)
            {
                item.OnReleaseItem();
            }
            else
            {
                if (3 <= lstMonthlyItem.Count)
                    LineUpItem(item);
            }
        }

        // Shows the description of the first goods whose chargeTag matches; a null entry ends the
        // search without updating the panel.
        foreach (GoodsData data in goodsList)
        {
            if (null == data)
                return;

            if (data.chargeTag == selectTag)
            {
                monthlyDescUI.Apply(data);
                break;
            }            
        }

    }

    /// <summary>
    /// Scrolls so the item sits at a target point: the first item close to the left edge aligns
    /// with the left corner, the last item close to the right edge with the right corner, and any
    /// other item with the panel center. Example: item at local x 150 with center 0 gives offset
    /// 150, so the panel springs to its local position minus 150, using the grid's UICenterOnChild
    /// spring strength.
    /// </summary>
    private void LineUpItem(MonthlyPassItemUI item)
    {
        if (null == item)
            return;
        Transform transPanel = uiScroll.panel.cachedTransform;
        float itemWidth = item.GetComponent<UIWidget>().width;
        Vector3[] corners = uiScroll.panel.worldCorners;
        Vector3 objPosition = transPanel.InverseTransformPoint(item.transform.position);
        Vector3 panelCenter = new Vector3();
        Vector3 offsetPosition = new Vector3();
        
        if (lstMonthlyItem[0].tag == item.tag && objPosition.x <= transPanel.InverseTransformPoint(corners[0]).x + itemWidth)
        {
            panelCenter = transPanel.InverseTransformPoint(corners[0]);
            // Subtracting half the item width stops the item half its width inside the left corner
            // instead of centering it on the corner.
            offsetPosition = objPosition - panelCenter - new Vector3((itemWidth / 2), 0);
        }
        else if (lstMonthlyItem[lstMonthlyItem.Count - 1].tag == item.tag && transPanel.InverseTransformPoint(corners[2]).x - itemWidth <= objPosition.x)
        {
            panelCenter = transPanel.InverseTransformPoint(corners[2]);
            offsetPosition = objPosition - panelCenter + new Vector3((itemWidth / 2), 0);
        }
        else
        {
            panelCenter = transPanel.InverseTransformPoint((corners[0] + corners[2]) * 0.5f);
            offsetPosition = objPosition - panelCenter;
        }

        offsetPosition = CheckLocalOffset(offsetPosition);
        SpringPanel.Begin(uiScroll.panel.cachedGameObject, transPanel.localPosition - offsetPosition, uiGrid.GetComponent<UICenterOnChild>().springStrength);
    }

    /// <summary>
    /// Zeroes the axes the scroll view cannot move along and always the depth, so the spring only
    /// moves in allowed directions.
    /// </summary>
    Vector3 CheckLocalOffset(Vector3 localOffset)
    {
        if (!uiScroll.canMoveHorizontally) localOffset.x = 0;
        if (!uiScroll.canMoveVertically) localOffset.y = 0;
        localOffset.z = 0f;
        return localOffset;
    }

    /// <summary>
    /// Guests confirm first through an OkCancel box whose answer goes to ClickBuy; other users buy
    /// directly as if Ok was pressed.
    /// </summary>
    public void OnClickBuy()
    {
        if(Singleton<ServiceModule>.Inst.IsGuest())
        {
            MessageBoxUI.Open(MsgType.OkCancel, ClickBuy, NotiType.Alert, 900958, 992007);
        }
        else
        {
            ClickBuy(MsgID.Ok);
        }
    }

    /// <summary>
    /// Any answer other than Ok does nothing. Goods without month data are skipped; the match stops
    /// at the first goods whose month-table UID equals selectTag, whether it buys or shows a
    /// message.
    /// </summary>
    void ClickBuy(MsgID id)
    {
        if(id == MsgID.Ok)
        {
            AppSound.PlayUISound(UIEffectSound.MenuSelect);

            foreach (GoodsData data in goodsList)
            {
                var month_data = ChargeMonthTBL.GetData(data.chargeTag);
                if (null == month_data)
                    continue;

                if (month_data.UID == selectTag)
                {
                    // 구매 가능 상태 체크
                    if (false == data.isPurchase)
                    {
                        MessageUI.Active(936456);
                        break;
                    }

                    // 열린 경우 체크
                    else if (true == CheckUsedMonthlyItem(month_data.UID))
                    {
                        MessageUI.Active(936378);  // 이미 구매 하였습니다
                        break;
                    }

                    PurchaseManager.Purchase(data);

                    OnClose();
                    break;
                }
            }
        }
    }

    /// <summary>
    /// A pass counts as active when an owned entry has the same pass ID and its timer still has
    /// seconds left.
    /// </summary>
    bool CheckUsedMonthlyItem(int UID)
    {
        foreach(MonthlyPassData monthData in Singleton<UserBase>.Inst.lstMonthlyData)
        {
            if(UID == monthData.monthlyPassID && monthData.timer.totalSeconds > 0)
            {
                return true;
            }
        }

        return false;
    }

    public void OnClickWithdrawal()
    {
        WithdrawalUI.Open();
    }

    // 드래그 중일때 관성스크롤 , 가운데 정렬 꺼준다.
    public void OnDrag()
    {
        // Without a SpringPanel on the scroll view object nothing happens; an enabled one is
        // switched off.
        SpringPanel springPanel = uiScroll.GetComponent<SpringPanel>();
        if (null == springPanel)
            return;

        if (springPanel.enabled)
        {
            springPanel.enabled = false;
        }
    }

    /// <summary>
    /// The waiting indicator stays on until GoodsManager calls OnOpen or OpenFail, and both turn it
    /// off.
    /// </summary>
    public static void Open()
    {
        WaitingUI.Active(true, true);
        Singleton<GoodsManager>.Inst.ShopOpen(OnOpen, OpenFail);
    }

    public static void OnOpen(int mainCategory, int subCategory)
    {
        WaitingUI.Active(false, true);

        MonthlyPassBoxUI ui = MainUI.ActiveUI<MonthlyPassBoxUI>(UI.MonthlyPassBoxUI, new UIResc("Shop/MonthlyPassBox"));

        if (null != ui)
            ui.Apply();
    }

    static void OpenFail()
    {
        WaitingUI.Active(false, true);
    }
}

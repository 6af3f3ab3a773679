using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The chain goods box: goods sold one after another, the next opening when the current one is
/// bought, for the time left. "Not today" keeps it from opening by itself until the day changes.
/// </summary>
public class ChainGoodsBoxUI : UIBase
{
    private const string TodayKey = "ChainGoodsTodayDisable";

    /// <summary>True when the box pops up by itself as the shop opens, false when the player asks for it.</summary>
    public static bool isCheckTodayDisable { get; set; }

    /// <summary>True when the player closed it "for today".</summary>
    public static bool isTodayDisable
    {
        get { return PlayerPrefs.GetString(TodayKey, "") == DateTime.Now.ToString("yyyyMMdd"); }
    }

    [SerializeField] UILabel label_Name;
    [SerializeField] UILabel label_Order;
    [SerializeField] UILabel label_Time;
    /// <summary>The goods' price (its buy method's icon and its slot's sale price).</summary>
    [SerializeField] GoodsPriceUI priceUI;

    public GoodsData curGoods { get; private set; }

    public static ChainGoodsBoxUI Open()
    {
        ChainGoodsBoxUI ui = MainUI.ActiveUI<ChainGoodsBoxUI>(UI.ChainGoodsBoxUI, new UIResc("Shop/ChainGoodsBoxUI"), true, false);
        if (null != ui) ui.Apply();
        return ui;
    }

    public static void Refresh()
    {
        ChainGoodsBoxUI ui = MainUI.GetUI<ChainGoodsBoxUI>(UI.ChainGoodsBoxUI);
        if (null != ui && ui.isActive) ui.Apply();
    }

    public override bool Shuts()
    {
        OnClose();
        return true;
    }

    /// <summary>Shows the chain good to buy now (the one after those already bought), or the last one once all are bought.</summary>
    public void Apply()
    {
        GoodsManager goodsMgr = Singleton<GoodsManager>.Inst;
        List<GoodsData> list = goodsMgr.GetGoodsList(GoodsCategory.Chain);
        int idx = list != null ? Math.Min(goodsMgr.chainGoodsPurchaseCount, list.Count - 1) : -1;
        curGoods = 0 <= idx ? list[idx] : null;
        if (curGoods == null)
        {
            OnClose();
            return;
        }
        ItemTBLData item = ItemTBL.GetData(curGoods.itemUID);
        long count = curGoods.slotData.Count > 0 ? curGoods.slotData[0].saleCount : 1;
        UIUtil.SetLabel(label_Name, item != null ? Manage.Utility.GetItemName(item.uID, count) : string.Empty);
        UIUtil.SetLabel(label_Order, string.Format("{0}/{1}", idx + 1, list.Count));
        TimeSpan remain = goodsMgr.chainGoodsRemainTime;
        UIUtil.SetLabel(label_Time, string.Format("{0:00}:{1:00}:{2:00}", (int)remain.TotalHours, remain.Minutes, remain.Seconds));
        if (null != priceUI) priceUI.Apply(curGoods, curGoods.slotData.Count > 0 ? curGoods.slotData[0] : null);
    }

    public void OnClickBuy()
    {
        if (curGoods != null) PurchaseManager.Purchase(curGoods);
    }

    public void OnClickTodayDisable()
    {
        PlayerPrefs.SetString(TodayKey, DateTime.Now.ToString("yyyyMMdd"));
        PlayerPrefs.Save();
        OnClose();
    }

    public void OnClose()
    {
        MainUI.InactiveUI<ChainGoodsBoxUI>(UI.ChainGoodsBoxUI);
    }
}

using System;
using System.Collections.Generic;
using UnityEngine;
using Unit;

/// <summary>
/// The club buff box: the Buff tab lists the club's buff slots (a leader may put a buff in an open
/// slot), the Shop tab the club buff goods bought with club gold. Opened to Show, it only shows.
/// </summary>
public class ClubBuffBoxUI : UIBase
{
    public enum Tap { Buff = 0, Shop }
    public enum FilterBuff { All = 0, Use, Wait }
    public enum Type { Show = 0, Function }

    [SerializeField] ScrollViewUI unit_BuffList;
    [SerializeField] ScrollViewUI unit_ShopList;

    public Action<int, int> onClickMove { get; set; }
    public Action<int, int> onClickEquip { get; set; }
    public Action<GoodsData> onClickBuy { get; set; }
    public Action<Tap> onChangeTap { get; set; }
    public Action onExpire { get; set; }

    public Tap curTap { get; private set; }
    public FilterBuff curFilter { get; private set; }
    public int selectSlot { get; private set; }
    public Type curType { get; private set; }

    public static ClubBuffBoxUI Open(Tap tap, FilterBuff filter, int slotIdx, Type type)
    {
        ClubBuffBoxUI ui = MainUI.ActiveUI<ClubBuffBoxUI>(UI.ClubBuffBoxUI, new UIResc("Club/BoxUI/ClubBuffBoxUI"), true, false);
        if (null != ui) { ui.Apply(tap, filter, slotIdx, type); }
        return ui;
    }

    public static void Refresh()
    {
        ClubBuffBoxUI ui = MainUI.GetUI<ClubBuffBoxUI>(UI.ClubBuffBoxUI);
        if (null != ui && ui.isActive) { ui.RefreshUI(); }
    }

    public static void Close()
    {
        ClubBuffBoxUI ui = MainUI.GetUI<ClubBuffBoxUI>(UI.ClubBuffBoxUI);
        if (null != ui) { ui.OnClose(); }
    }

    public override bool Shuts()
    {
        OnClose();
        return true;
    }

    public void Apply(Tap tap, FilterBuff filter, int slotIdx, Type type)
    {
        curTap = tap;
        curFilter = filter;
        selectSlot = slotIdx;
        curType = type;
        RefreshUI();
    }

    public void RefreshUI()
    {
        if (curTap == Tap.Buff) ApplyBuffList();
        else ApplyShopList();
    }

    void ApplyBuffList()
    {
        Club.Buffs buffs = Singleton<ClubManager>.Inst.buffs;
        if (unit_BuffList == null || buffs == null) return;
        unit_BuffList.RemoveAll();
        for (int i = 0; i < buffs.buffSlot.Count; ++i)
        {
            Club.BuffSlot slot = buffs.buffSlot[i];
            bool used = slot.isEqiup && !slot.expireTimer.isExpire;
            if (curFilter == FilterBuff.Use && !used) continue;
            if (curFilter == FilterBuff.Wait && used) continue;
            ClubBuffItemUI item = unit_BuffList.AddItem<ClubBuffItemUI>();
            if (item == null) continue;
            item.Apply(slot, i + 1);
            item.onAction = OnSelectSlot;
            item.onExpire = OnExpire;
        }
        unit_BuffList.Reposition();
    }

    void ApplyShopList()
    {
        if (unit_ShopList == null) return;
        unit_ShopList.RemoveAll();
        foreach (GoodsData goods in Singleton<GoodsManager>.Inst.GetGoodsList(GoodsCategory.ClubItem))
        {
            ElementShop item = unit_ShopList.AddItem<ElementShop>();
            if (item == null) continue;
            item.ApplyElementShop(goods);
            // The tile's text line tells the buff's effect (ClubBuffTBL).
            ClubBuffData buff = ClubBuffTBL.GetData(goods.goodsID);
            item.SetClubLimitActive(buff != null);
            if (buff != null) item.SetClubLimitText(Manage.Utility.GetStringFormat(929146, buff.buffValue));
            item.onClick_ShopElement = OnSelectGoods;
        }
        unit_ShopList.Reposition();
    }

    /// <summary>The goods the shop tab buys: the one last tapped.</summary>
    GoodsData selectGoods;

    void OnSelectGoods(GoodsData goods)
    {
        selectGoods = goods;
    }

    void OnSelectSlot(Club.BuffSlot slot)
    {
        if (slot == null) return;
        selectSlot = slot.slotIndex;
    }

    void OnExpire()
    {
        if (onExpire != null) onExpire();
    }

    public void OnClickBuffTap() { ChangeTap(Tap.Buff); }
    public void OnClickShopTap() { ChangeTap(Tap.Shop); }

    void ChangeTap(Tap tap)
    {
        curTap = tap;
        RefreshUI();
        if (onChangeTap != null) onChangeTap(tap);
    }

    /// <summary>The club buff goods picked in the shop tab: the one last tapped, else the first.</summary>
    GoodsData PickedGoods()
    {
        List<GoodsData> lst = Singleton<GoodsManager>.Inst.GetGoodsList(GoodsCategory.ClubItem);
        return lst.Contains(selectGoods) ? selectGoods : (0 < lst.Count ? lst[0] : null);
    }

    /// <summary>Puts the buff of the goods picked (the one bought) into the selected slot (Function mode only).</summary>
    public void OnClickEquip()
    {
        if (curType != Type.Function || onClickEquip == null || PickedGoods() == null) return;
        onClickEquip(PickedGoods().goodsID, selectSlot);
    }

    /// <summary>Buys the club buff goods picked (Function mode only).</summary>
    public void OnClickBuy()
    {
        if (curType != Type.Function || onClickBuy == null || PickedGoods() == null) return;
        onClickBuy(PickedGoods());
    }

    public void OnClose()
    {
        MainUI.InactiveUI<ClubBuffBoxUI>(UI.ClubBuffBoxUI);
    }
}

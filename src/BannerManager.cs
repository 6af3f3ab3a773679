using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Holds the banners the server sends after login: direct-charge banners, text event banners,
/// special shop banners and the overall shop offer. A direct-charge banner closed "for today" is
/// kept out until the day changes.
/// </summary>
public class BannerManager : Singleton<BannerManager>
{
    private const string TodayKey = "BannerTodayDisable_";

    private readonly List<BannerData> lstGoods = new List<BannerData>();
    private readonly List<BannerData2> lstText = new List<BannerData2>();
    private readonly List<BannerSpacialData> lstSpacial = new List<BannerSpacialData>();
    private OverallShopData overallShop;

    /// <summary>The event popup the client reports back with each daily update.</summary>
    public int eventPopupID { get; set; }

    public void Initialize()
    {
        Clear();
        ClearSpacialBanner();
        overallShop = null;
        eventPopupID = 0;
    }

    public void Clear()
    {
        lstGoods.Clear();
        lstText.Clear();
    }

    public void Add(BannerData data) { if (data != null) lstGoods.Add(data); }
    public void Add(BannerData2 data) { if (data != null) lstText.Add(data); }

    public void Add(BannerSpacialData data)
    {
        if (data == null) return;
        lstSpacial.RemoveAll(x => x.type == data.type);
        lstSpacial.Add(data);
    }

    public void ClearSpacialBanner()
    {
        lstSpacial.Clear();
    }

    public void ClearSpacialBanner(BannerSpacialData.E_BANNER_TYPE type)
    {
        lstSpacial.RemoveAll(x => x.type == type);
    }

    /// <summary>
    /// The overall offer: the item (valueA) and count (valueB) sold once the team overall reaches
    /// the product id's grade. An inactive offer clears it.
    /// </summary>
    public void AddOverall(bool active, byte prdID, int valueA, int valueB)
    {
        if (!active)
        {
            overallShop = null;
            return;
        }
        overallShop = new OverallShopData() { overall = prdID, itemID = valueA, itemCount = valueB, bReSale = overallShop != null && overallShop.overall == prdID };
    }

    public OverallShopData GetOverallShopData()
    {
        return overallShop;
    }

    /// <summary>The first text banner still running.</summary>
    public bool GetTextBannerData(out BannerData2 data)
    {
        data = lstText.Find(x => !x.expireTimer.isExpire);
        return data != null;
    }

    public bool GetSpacialBannerData(BannerSpacialData.E_BANNER_TYPE type, out BannerSpacialData data)
    {
        data = lstSpacial.Find(x => x.type == type && !x.expireTimer.isExpire);
        return data != null;
    }

    /// <summary>
    /// The direct-charge banners for this scene and user case (0 in a banner means every user),
    /// leaving out expired ones and those closed for today.
    /// </summary>
    public bool GetGoodsList(BannerData.IOpenCheck check, byte userCase, out List<BannerData> list)
    {
        list = new List<BannerData>();
        foreach (BannerData data in lstGoods)
        {
            if (data.expireTimer.isExpire) continue;
            if (data.userCase != 0 && data.userCase != userCase) continue;
            if (IsTodayDisable(data.uIDx)) continue;
            if (check != null && !check.IsEqualScene(data)) continue;
            list.Add(data);
        }
        if (list.Count == 0)
        {
            list = null;
            return false;
        }
        return true;
    }

    public void RemoveGoodsList(BannerData data)
    {
        lstGoods.Remove(data);
    }

    public void OnTodayDisiable(int uIDx)
    {
        PlayerPrefs.SetString(TodayKey + uIDx, DateTime.Now.ToString("yyyyMMdd"));
        PlayerPrefs.Save();
    }

    private bool IsTodayDisable(int uIDx)
    {
        return PlayerPrefs.GetString(TodayKey + uIDx, "") == DateTime.Now.ToString("yyyyMMdd");
    }
}

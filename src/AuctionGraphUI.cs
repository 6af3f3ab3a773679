using UnityEngine;

/// <summary>
/// The week-of-prices graph of a player in the auction: today's price and the highest and
/// lowest of the days listed.
/// </summary>
public class AuctionGraphUI : UIBase
{
    [SerializeField] UILabel label_Today;
    [SerializeField] UILabel label_High;
    [SerializeField] UILabel label_Low;

    public Auction.WeeklyPrice curData { get; private set; }
    public bool isStatic { get; private set; }

    /// <summary>Marks the graph as a fixed one (no scrolling or touch), as on info panels.</summary>
    public void SetStaticUI()
    {
        isStatic = true;
    }

    public void Apply(Auction.WeeklyPrice data)
    {
        curData = data;
        if (data == null) return;
        long high = 0, low = long.MaxValue;
        foreach (Auction.WeeklyPrice.DayInfo day in data.lst)
        {
            if (day == null) continue;
            if (high < day.price) high = day.price;
            if (day.price < low) low = day.price;
        }
        if (low == long.MaxValue) low = 0;
        UIUtil.SetLabel(label_Today, Manage.Utility.GetMoneyText(data.todayPrice, false));
        UIUtil.SetLabel(label_High, Manage.Utility.GetMoneyText(high, false));
        UIUtil.SetLabel(label_Low, Manage.Utility.GetMoneyText(low, false));
    }
}

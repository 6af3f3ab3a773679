/*
 * Shows the price panel of the registration popup: the user's price with color markup, the allowed
 * minimum and maximum, the previous price and a fee event. Apply switches between the registration
 * and re-registration layouts and fills every value. The popup calls SetPriceColor again after
 * each pad input.
 */
using UnityEngine;

public class AuctionRegistUserPriceUI : UIBase
{
    [SerializeField]
    private GameObject goRegist;
    [SerializeField]
    private GameObject goReregist;
    [SerializeField]
    private UILabel label_Price;
    [SerializeField]
    private UILabel label_PrevPrice;
    [SerializeField]
    private UILabel label_RePrice;
    [SerializeField]
    private UILabel label_MinPrice;
    [SerializeField]
    private UILabel label_MaxPrice;

	[SerializeField]
	private Unit.App.FeesEventUI unit_FeesEvent;

    public void Apply(bool isReregist, long price, long minPrice, long maxPrice, long unitPrice, long prevPrice, int playerID)
    {
        SetActiveRegistObj(isReregist);
        SetPriceColor(price, unitPrice);
        SetMinMaxPrice(minPrice, maxPrice);
        SetPrevPrice(prevPrice);

		SetFeesEvent(playerID);
    }

    /// <summary>
    /// Splits the price text where the unit's trailing zeros start. The part before gets Color_12
    /// and the part from there on gets Color_07. For a 6-character price text and a 4-character
    /// unit text, index = 6 - 3 = 3, so the first three characters get one color and the last three
    /// the other.
    /// </summary>
    public void SetPriceColor(long price, long unit)
    {
        string priceText = Manage.Utility.GetMoneyText(price, false);
        string unitText = Manage.Utility.GetMoneyText(unit, false);

        int strLength_1 = priceText.Length;
        int strLength_2 = unitText.Length - 1;

        int index = strLength_1 - strLength_2;

        priceText = priceText.Insert(index, string.Format("[{0}]", CustomColor.Color_07.ToString()));
        priceText = priceText.Insert(0, string.Format("[{0}]", CustomColor.Color_12.ToString()));

        UIUtil.SetLabel(label_Price, priceText);
        // Both the registration and re-registration labels get the same text, so either layout
        // stays current.
        UIUtil.SetLabel(label_RePrice, priceText);
    }

    void SetPrevPrice(long prevPrice)
    {
        UIUtil.SetLabel(label_PrevPrice, Manage.Utility.GetMoneyText(prevPrice, false));      // 이전 등록가
    }

    void SetMinMaxPrice(long minPrice, long maxPrice)
    {
        UIUtil.SetLabel(label_MinPrice, Manage.Utility.GetMoneyText(minPrice, false));        // 최저가
        UIUtil.SetLabel(label_MaxPrice, Manage.Utility.GetMoneyText(maxPrice, false));       // 최고가
    }

    void SetActiveRegistObj(bool isReregist)
    {
        // Exactly one of the two layouts is shown.
        UIUtil.SetActive(goRegist, !isReregist);
        UIUtil.SetActive(goReregist, isReregist);
    }

	void SetFeesEvent(int playerID)
	{
		// The fee event display is chosen by the player ID.
		unit_FeesEvent.ApplyByPlayerID(playerID);
	}
}

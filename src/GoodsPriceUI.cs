/*
 * Draws the price area of a goods slot: a background, a buy-method icon, before and after price
 * labels, a notice group that takes the price's place when the goods cannot be bought as usual,
 * and a bonus-mileage group. Apply and Applyx both store the goods and call Apply_Notice first.
 * Only when it returns false do they go on to set the icon, the price and the mileage, so a notice
 * and a price are not drawn together. Apply_Notice itself switches noticeGroup and priceGroup, and
 * each path through it leaves exactly one of them active. For goods bought directly, the price
 * text comes from the charge table and GoodsManager's product info, not from the slot's numbers.
 */
using Garlania.IAP;
using Manage;
using UnityEngine;

public class GoodsPriceUI : MonoBehaviour
{
    [SerializeField]
    UISprite        sprite_BG;

    [SerializeField]
    GameObject      priceGroup;
    [SerializeField]
    UISprite        sprite_BuyIcon;

    [SerializeField]
    UILabel         label_BeforePrice;

    [SerializeField]
    UILabel         label_AfterPrice;

    [SerializeField]
    GameObject      noticeGroup;

    [SerializeField]
    UISprite        sprite_NoticeLabel;

    [SerializeField]
    UILabel         label_Notice;

    [SerializeField]
    GameObject      mileageGroup;

    [SerializeField]
    UILabel         label_Mileage;

    /// <summary>
    /// Apply overwrites this even with null, while Applyx returns before assigning it when given
    /// null and keeps the previous goods.
    /// </summary>
    public GoodsData goods { get; protected set; }
    /// <summary>
    /// With no goods this is None, which matches no case in Apply_Notice, so that method falls
    /// through to showing the price group.
    /// </summary>
    public GoodsEventType type { get { return goods != null ? goods.eventType : GoodsEventType.None; } }

    public UIColor bgColor
    {
        set { UIUtil.SetColor(sprite_BG, value); }
    }

    /// <summary>
    /// True only for the three free event types, and false when no goods is set.
    /// </summary>
    public bool isFree
    {
        get
        {
            if (goods == null)
                return false;

            return
                goods.eventType == GoodsEventType.FreeNormal ||
                goods.eventType == GoodsEventType.FreeLuxury ||
                goods.eventType == GoodsEventType.FreeForce ?
                true : false;
        }
    }

    /// <summary>
    /// Sets a fixed background, then stops early in two places: when a notice is shown, and when
    /// slotData is null (after the buy icon is already set). Directly-bought goods take their price
    /// from the store product, and every other method formats the slot's own numbers.
    /// </summary>
    public void Applyx(GoodsData goods, GoodsSlotData slotData)
    {
        bgColor = CustomColor.Color_08;

        if (goods == null)
        {
            UIUtil.SetActive(noticeGroup, false);
            UIUtil.SetActive(priceGroup, false);
            UIUtil.SetActive(mileageGroup, false);

            return;
        }

        this.goods = goods;

        // This has to run before the icon and price are set because it also decides which group is
        // visible; a true result means the notice (or the FreeForce label) replaces the price.
        if(Apply_Notice())
            return;

        SetBuyIcon(goods.buyMethod, goods.chargeID);

        if (slotData == null)
            return;

        if (goods.buyMethod == GoodsBuyMethod.Directly)
            SetPrice_Charge(slotData);
        else
            SetPrice(slotData);

        // The mileage group is switched on here only for a positive bonus; the amount goes through
        // GetMoneyText into localized string 936505.
        if (0 < slotData.bonusMileage)
        {
            UIUtil.SetActive(mileageGroup, true);
            UIUtil.SetLabel(label_Mileage, string.Format(Utility.GetString(936505), Utility.GetMoneyText(slotData.bonusMileage)));
        }
    }

    /// <summary>
    /// Chooses a sprite and size by buy method: ClubGold's icon is 36x36 and Gold, Diamond and
    /// Mileage are 18x18. Directly hides the icon because its price text already comes from the
    /// store product.
    /// </summary>
    void SetBuyIcon(GoodsBuyMethod buyMethod, int chargeID)
    {
        UIUtil.SetActive(sprite_BuyIcon, true);

        switch (buyMethod)
        {
            case GoodsBuyMethod.Gold:
                sprite_BuyIcon.spriteName = "CASH_GOLD_001";
                sprite_BuyIcon.width = 18;
                sprite_BuyIcon.height = 18;
                break;

            case GoodsBuyMethod.Diamond:
                sprite_BuyIcon.spriteName = "CASH_GOLD_002";
                sprite_BuyIcon.width = 18;
                sprite_BuyIcon.height = 18;
                break;

            case GoodsBuyMethod.Mileage:
                sprite_BuyIcon.spriteName = "CASH_GOLD_003";
                sprite_BuyIcon.width = 18;
                sprite_BuyIcon.height = 18;
                break;

            case GoodsBuyMethod.ClubGold:
                sprite_BuyIcon.spriteName = "CASH_GOLD_006";
                sprite_BuyIcon.width = 36;
                sprite_BuyIcon.height = 36;
                break;

            case GoodsBuyMethod.Directly:
                UIUtil.SetActive(sprite_BuyIcon, false);
                break;
        }
    }

    /// <summary>
    /// Writes the sale price in Color_05 first. A nonzero realPrice counts as a discount: the sale
    /// price is rewritten in Color_12 and realPrice is shown as the before price. Example:
    /// realPrice 1000 and salePrice 800 show both amounts with the 800 in Color_12, while realPrice
    /// 0 shows only 800 in Color_05.
    /// </summary>
    void SetPrice(GoodsSlotData slotData)
    {
        UIUtil.SetLabel(label_AfterPrice, Utility.GetMoneyText(slotData.salePrice), CustomColor.Color_05);

        if (slotData.realPrice == 0)
        {
            UIUtil.SetActive(label_BeforePrice, false);
        }
        else
        {
            UIUtil.SetLabel(label_AfterPrice, Utility.GetMoneyText(slotData.salePrice), CustomColor.Color_12);
            UIUtil.SetActive(label_BeforePrice, true);
            UIUtil.SetLabel(label_BeforePrice, Utility.GetMoneyText(slotData.realPrice));
        }
    }

    /// <summary>
    /// Looks up the charge row by the goods' chargeID and the configured market, then the product
    /// by the charge's itemID. If either lookup comes back null, the method returns and the labels
    /// keep whatever text they had. GetUseMoney, called with Config.isSYVIZO, gives the after-price
    /// text.
    /// </summary>
    void SetPrice_Charge(GoodsSlotData slotData)
    {
        NewChargeData charge = ChargeTBL.GetData(goods.chargeID, AppConfig.goodsMarket);
        if (charge == null)
            return;

        Product product = Singleton<GoodsManager>.Inst.ProductInfo(charge.itemID);
        if (product == null)
            return;

        if (slotData.realPrice == 0)
        {
            UIUtil.SetActive(label_BeforePrice, false);
        }

        UIUtil.SetLabel(label_AfterPrice, product.GetUseMoney(Config.isSYVIZO));
    }

    /// <summary>
    /// Returns true when the goods' state puts something in place of the normal price, and false
    /// when the caller should draw the price. The free types show a notice only after their timer
    /// has run out while uses remain. TotalCount shows one when either of its limits is reached,
    /// PersonalCount when its own limit is reached, and Period when its timer has ended.
    /// </summary>
    bool Apply_Notice()
    {
        switch (type)
        {
            case GoodsEventType.FreeNormal:
            case GoodsEventType.FreeLuxury:
                // Example: limitCount 3, limitNowCount 1 and a timer at 0 seconds show the
                // Color_16 notice; a timer with time left, or limitNowCount 3, falls through to
                // the price.
                if (goods.expireTimer.totalSeconds <= 0 && goods.limitNowCount < goods.limitCount)
                {
                    UIUtil.SetActive(noticeGroup, true);
                    UIUtil.SetActive(priceGroup, false);

                    UIUtil.SetColor(sprite_NoticeLabel, CustomColor.Color_16);
                    UIUtil.SetLabel(label_Notice, Utility.GetString(936324));
                    return true;
                }
                break;

            case GoodsEventType.TotalCount:
                // The second limit only counts when enableLimitCount2 is set; reaching either
                // limit blocks the price.
                if (goods.limitCount <= goods.limitNowCount || (goods.enableLimitCount2 && goods.limitCount2 <= goods.limitNowCount2))
                {
                    UIUtil.SetActive(noticeGroup, true);
                    UIUtil.SetActive(priceGroup, false);

                    UIUtil.SetColor(sprite_NoticeLabel, CustomColor.Color_14);
                    // The first limit decides the text: string 936525 when limitCount is reached,
                    // otherwise 936524 for the second limit.
                    UIUtil.SetLabel(label_Notice, Utility.GetString(goods.limitCount <= goods.limitNowCount ? 936525 : 936524));
                    return true;
                }
                break;

            case GoodsEventType.PersonalCount:
                if (goods.limitCount <= goods.limitNowCount)
                {
                    UIUtil.SetActive(noticeGroup, true);
                    UIUtil.SetActive(priceGroup, false);

                    UIUtil.SetColor(sprite_NoticeLabel, CustomColor.Color_14);
                    UIUtil.SetLabel(label_Notice, Utility.GetString(936328));
                    return true;
                }
                break;

            case GoodsEventType.Period:
                if(goods.expireTimer.totalSeconds <= 0)
                {
                    UIUtil.SetActive(noticeGroup, true);
                    UIUtil.SetActive(priceGroup, false);

                    UIUtil.SetColor(sprite_NoticeLabel, CustomColor.Color_14);
                    UIUtil.SetLabel(label_Notice, Utility.GetString(936328));
                    return true;
                }
                break;

            // FreeForce always returns true but keeps the price group, hiding the icon and the
            // before price and putting a fixed localized string in the after-price label.
            case GoodsEventType.FreeForce:
                UIUtil.SetActive(noticeGroup, false);
                UIUtil.SetActive(priceGroup, true);

                UIUtil.SetActive(sprite_BuyIcon, false);
                UIUtil.SetActive(label_BeforePrice, false);
                UIUtil.SetLabel(label_AfterPrice, Utility.GetString(936121));
                return true;
        }

        // Reached by every type without a case and by the limited types whose limit is not yet
        // reached.
        UIUtil.SetActive(noticeGroup, false);
        UIUtil.SetActive(priceGroup, true);
        return false;
    }

    public bool isValid
    {
        get { return goods != null ? true : false; }
    }

    /// <summary>
    /// Assigns goods even when it is null, and in that case hides all three groups. Otherwise, if
    /// no notice applies, it sets the icon, price and bonus, and the two setters handle a null
    /// slotData themselves.
    /// </summary>
    public void Apply(GoodsData goods, GoodsSlotData slotData)
    {
        bgColor = ContentsColorTBL.GetColor(ContentsColorKind.Gray_003);

        this.goods = goods;

        if (isValid == true)
        {
            if (Apply_Notice() == false)
            {
                SetBuyIcon(goods.buyMethod, goods.chargeID);
                SetPrice(goods.buyMethod, slotData);
                SetBonus(slotData);
            }
        }
        else
        {
            UIUtil.SetActive(noticeGroup, false);
            UIUtil.SetActive(priceGroup, false);
            UIUtil.SetActive(mileageGroup, false);
        }
    }

    /// <summary>
    /// Works out both strings before touching any label, so a null slotData or a failed charge or
    /// product lookup leaves the labels empty rather than stale. The after price turns Red for
    /// event slots and White otherwise. Example: an event slot paid in Gold with realPrice 1000 and
    /// salePrice 700 shows both amounts, with 700 in red.
    /// </summary>
    void SetPrice(GoodsBuyMethod buyMethod, GoodsSlotData slotData)
    {
        string beforePrice = string.Empty;
        string afterPrice = string.Empty;

        if (slotData != null)
        {
            switch (buyMethod)
            {
                case GoodsBuyMethod.None:
                case GoodsBuyMethod.Gold:
                case GoodsBuyMethod.Diamond:
                case GoodsBuyMethod.Mileage:
                case GoodsBuyMethod.ClubGold:
                    // Only event slots show the real price here; realPrice is ignored otherwise,
                    // unlike the other SetPrice, which keys on realPrice being nonzero.
                    beforePrice = slotData.isEvent == true ? Utility.GetMoneyText(slotData.realPrice) : string.Empty;
                    afterPrice = Utility.GetMoneyText(slotData.salePrice);
                    break;

                case GoodsBuyMethod.Directly:
                    {
                        NewChargeData charge = ChargeTBL.GetData(goods.chargeID, AppConfig.goodsMarket);
                        if (charge != null)
                        {
                            Product product = Singleton<GoodsManager>.Inst.ProductInfo(charge.itemID);
                            if (product != null)
                                afterPrice = product.GetUseMoney(Config.isSYVIZO);
                        }
                    }
                    break;
            }
        }

        // The before-price label's visibility follows its string, so the empty case covers
        // non-event slots, Directly purchases and a null slotData alike.
        UIUtil.SetActive(label_BeforePrice, string.IsNullOrEmpty(beforePrice) == false);
        UIUtil.SetLabel(label_BeforePrice, beforePrice);
        Color color = slotData != null && slotData.isEvent == true ? ContentsColorTBL.GetColor(ContentsColorKind.Red) : ContentsColorTBL.GetColor(ContentsColorKind.White);
        UIUtil.SetLabel(label_AfterPrice, afterPrice);
        UIUtil.SetColor(label_AfterPrice, color);
    }

    void SetBonus(GoodsSlotData slotData)
    {
        // When slotData is null or the bonus is zero or negative, the group is hidden and the
        // label cleared; the ternary below reads bonusMileage only after this check has passed.
        bool isValid = slotData != null && 0 < slotData.bonusMileage ? true : false;
        UIUtil.SetActive(mileageGroup, isValid);
        UIUtil.SetLabel(label_Mileage, isValid == true ? Utility.GetStringFormat(936505, Utility.GetMoneyText(slotData.bonusMileage)) : string.Empty);
    }
}

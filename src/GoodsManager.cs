/*
 * Models shop goods. Each GoodsData holds one product's category, buy method, sale slots, purchase
 * limits and expiry timer, and is filled from raw byte values through write-only setters.
 * GoodsManager keeps one list of these, keyed by goodsID: AddGoods replaces an entry with the same
 * ID, SortGoods orders by the order field, and GetGoodsList filters by category. Store access goes
 * through the IIAP object set by InitIAP, and ShopOpen stores categories and callbacks that
 * OnShopOpen later reads back. The manager also tracks a mileage reset timer and a chained
 * package's purchase count and remaining time.
 */
using UnityEngine;
using System.Collections.Generic;
using Net;
using Garlania;
public class GoodsSlotData
{
    public GoodsSlotData() { }
    
    public int saleCount;

    public int salePrice;
    public int realPrice;

    public int bonusItemUID;
    public int bonusCount;
    public int bonusMileage;

    /// <summary>
    /// True only when realPrice is positive, so a slot with realPrice 0 counts as a non-event slot.
    /// </summary>
    public bool isEvent
    {
        get { return (0 < realPrice) ? true : false; }
    }

    /// <summary>
    /// Both a positive UID and a positive count are required; UID 5 with count 0 returns false.
    /// </summary>
    public bool hasBonusItem()
    {
        if (bonusItemUID > 0 && bonusCount > 0)
            return true;
        return false;
    }
}
	
public class GoodsData
{
    /// <summary>
    /// Used only as the initial capacity of slotData; the list can still grow past three.
    /// </summary>
    public static int slotMaxCount = 3;

    public GoodsData() 
    {
        slotData = new List<GoodsSlotData>(slotMaxCount);
		// Four option bytes that default to zeros with the last set to 1.
		selOption = new byte[]{0,0,0,1};
    }

    public int goodsID;
    public GoodsBuyMethod buyMethod;
    public int itemUID;
    public int chargeID;
	public int chargeTag;
	
    /// <summary>
    /// Max stands as the unset category until btGoodsCategory is written.
    /// </summary>
    public GoodsCategory category = GoodsCategory.Max;

    public GoodsTagType tagType;
    public string tagText = string.Empty;

    public string tagTitle = string.Empty;
    public bool isBackground;
    public byte backGroundType;

    public int order;
    public GoodsEventType eventType;
    public int limitCount;
    public int limitNowCount;

    public int limitCount2;
    public int limitNowCount2;

    public ExpireTimer expireTimer;

    public GoodsState goodsState;

    public bool isPurchase;
    
    public byte[] selOption;

    public int selSlotIndex;

    public List<GoodsSlotData> slotData;

    public bool isShowDate;

    public int subCategory = -1;

    /// <summary>
    /// The second limit counts as enabled only when limitCount2 is positive.
    /// </summary>
    public bool enableLimitCount2 { get { return (0 < limitCount2) ? true : false; } }

    public int clubLevel;   //팀레벨이상

    /// <summary>
    /// These write-only byte setters cast the received byte straight into the enum, so any byte
    /// value is stored as is.
    /// </summary>
    public byte btGoodsState
    {
        set { goodsState = (GoodsState)value; }
    }

    public byte btGoodsCategory
    {
        set { category = (GoodsCategory)value; }
    }

    public byte btBuyMethod
    {
        set { buyMethod = (GoodsBuyMethod)value; }
    }

    public byte btTag
    {
        set { tagType = (GoodsTagType)value; }
    }

    public byte btBackGround
    {
        // Keeps the raw byte as the background type and sets isBackground whenever it is nonzero.
        set
        {
            isBackground = (0 < value) ? true : false;
            backGroundType = value;
        }
    }

    public byte btGoodsEventType
    {
        set { eventType = (GoodsEventType)value; }
    }

    public int nEndSaleTime
    {
        // Writing the sale-end seconds starts expireTimer; this property cannot be read back.
        set { expireTimer.Active(value); }
    }

    public byte btShowData
    {
        set { isShowDate = (0 < value) ? true : false; }
    }

    public byte btPurchase
    {
        set { isPurchase = (0 < value) ? true : false; }
    }

    /// <summary>
    /// Orders ascending by order. Ties compare 0, and List.Sort is not stable, so goods with equal
    /// order may swap places.
    /// </summary>
    public static int CompareByOrder(GoodsData left, GoodsData right)
    {
        if (left.order > right.order)
            return 1;
        if (left.order < right.order)
            return -1;

        return 0;
    }

    // 무료 패키지
    public bool IsFree() { return (eventType == GoodsEventType.FreeLuxury || eventType == GoodsEventType.FreeNormal) ? true : false; }

    // 에이전트
    public bool IsAgent() { return (eventType == GoodsEventType.Agent) ? true : false; }

    /// <summary>
    /// Free goods are claimable only while uses remain and no cooldown time is left. Limit 3 with 3
    /// used gives false, and limit 3 with 1 used but 60 seconds remaining also gives false.
    /// </summary>
    public bool GetFreeState()
    {
        if (limitCount <= limitNowCount)
            return false;

        if (0.0 < expireTimer.remainTime.TotalSeconds)
            return false;

        return true;
    }
}

public class GoodsManager : Singleton<GoodsManager>
{
    /// <summary>
    /// Null until Initialize and again after Destroy, and most methods index it directly, so
    /// Initialize must run first.
    /// </summary>
    private List<GoodsData> goodsList;

    public int nextOverall;

    public MileageResetTimer mileageReset;

    public delegate void OnOpen(int m, int s);

    /// <summary>
    /// Returns a zero TimeSpan when no reset timer exists.
    /// </summary>
    public System.TimeSpan mileageRemainTime { get { return (mileageReset != null) ? mileageReset.expireTime.remainTime : new System.TimeSpan(); } }
    public bool isMileageNotice { get { return (mileageReset != null) ? mileageReset.isNotice : false; } }

    public int subCategory { get; private set; }
    public Garlania.IAP.IIAP appIAP { get; private set; }

    int mainCategory;
    private OnOpen openCallback;
    public System.Action openFailCallBack;

    public void Initialize()
    {
        goodsList = new List<GoodsData>();

        mileageReset = new MileageResetTimer();
    }

    public void InitIAP(Garlania.IAP.IIAP iap)
    {
        appIAP = iap;
    }

    public bool IsInitializedIAP()
    {
        if (appIAP != null)
            return appIAP.IsInitializedIAP();

        return false;
    }

    /// <summary>
    /// Categories and callbacks are stored before the asynchronous product request so OnShopOpen
    /// can read them. A second call before the reply overwrites them. Without appIAP, neither
    /// callback ever runs.
    /// </summary>
    public void ShopOpen(OnOpen cb, System.Action failcb = null, int mc = 0, int sc = 0)
    {
        mainCategory = mc;
        subCategory = sc;

        openCallback = cb;
        openFailCallBack = failcb;

        if (appIAP != null)
            appIAP.GetProducts(OnShopOpen);
    }

    /// <summary>
    /// On success it passes the stored main and sub categories to the open callback. On failure it
    /// runs the fail callback. The product list itself is not used here.
    /// </summary>
    void OnShopOpen(Garlania.Result result, List<Garlania.IAP.Product> lstProduct)
    {
        if (result.IsSuccess())
        {
            if (openCallback != null)
                openCallback(mainCategory, subCategory);
        }
        else
        {
            if (openFailCallBack != null)
                openFailCallBack();
        }
    }

    /// <summary>
    /// Destroy nulls the list, so Initialize must run again before reuse. Cleanup only empties the
    /// list and keeps it.
    /// </summary>
    public void Destroy()
    {
        if (goodsList != null)
        {
            goodsList.Clear();
            goodsList = null;
        }
    }

    public void Cleanup()
    {
        if (goodsList != null)
            goodsList.Clear();
    }

    #region Add / Remove / Sort
    /// <summary>
    /// An existing entry with the same goodsID is removed first, so re-sent goods replace the old
    /// entry. The new entry goes to the end, so call SortGoods afterwards to restore display order.
    /// </summary>
    public void AddGoods(GoodsData data)
    {
        RemoveGoods(data.goodsID);
        goodsList.Add(data);
    }

    public void RemoveGoods(int goodsID)
    {
        for (int i = 0; i < goodsList.Count; i++)
        {
            if (goodsID == goodsList[i].goodsID)
                goodsList.RemoveAt(i);
        }
    }

    /// <summary>
    /// Drops every entry of the category in one pass.
    /// </summary>
    public void RemoveGoods(GoodsCategory category)
    {
        goodsList.RemoveAll((value) =>
        {
            return (value.category == category);
        });
    }

    public void SortGoods()
    {
        goodsList.Sort(GoodsData.CompareByOrder);
    }
    #endregion

    #region Event
    /// <summary>
    /// Unknown IDs are ignored.
    /// </summary>
    public void Adjust_EventGoodsState(int goodsID, GoodsBuyData buyData = null)
    {
        GoodsData data = GetGoodsData(goodsID);

        if (data != null)
            Adjust_EventGoodsState(data, buyData);
    }

    /// <summary>
    /// Applies the local effect of one purchase, chosen by the event type; other types are left
    /// unchanged.
    /// </summary>
    public void Adjust_EventGoodsState(GoodsData goods, GoodsBuyData buyData)
    {
        if (goods == null)
            return;

        switch (goods.eventType)
        {

            case GoodsEventType.None:
                break;

            case GoodsEventType.FreeNormal:
            case GoodsEventType.FreeLuxury:
                {
                    // Free goods still on cooldown are left untouched.
                    if (goods.expireTimer.remainTime.TotalSeconds > 0)
                        return;

                    // The use count stops at limitCount.
                    if (goods.limitNowCount < goods.limitCount)
                        goods.limitNowCount++;

                    // Server buy data, when given, restarts the cooldown.
                    if (buyData != null)
                        goods.expireTimer.Active(buyData.expireTime);

                    // A local push notification is scheduled only when the restarted timer has
                    // time on it.
                    if (goods.expireTimer.totalSeconds > 0)
                        Singleton<Garlania.Wrapper.LocalPush>.Inst.SendGoods(goods);
                }
                break;
            case GoodsEventType.PersonalCount:
                {
                    if (goods.limitNowCount < goods.limitCount)
                        goods.limitNowCount++;
                }
                break;
            case GoodsEventType.TotalCount:
                {
                    // Both counters advance together, but only while the personal count is under
                    // its limit.
                    if (goods.limitNowCount < goods.limitCount)
                    {
                        goods.limitNowCount++;
                        goods.limitNowCount2++;
                    }
                }
                break;
            // PayBack increments without a cap.
            case GoodsEventType.PayBack:
                {
                    // 서버에서 관리
                    goods.limitNowCount++;
                }
                break;
        }
    }
    #endregion

    #region Getter
    /// <summary>
    /// Linear scan that returns the first match, or null.
    /// </summary>
    public GoodsData GetGoodsData(int goodsID)
    {
        for (int i = 0; i < goodsList.Count; i++)
        {
            if (goodsID == goodsList[i].goodsID)
                return goodsList[i];
        }
        
        return null;
    }
	
    /// <summary>
    /// Returns a new list on each call, so callers may modify it freely.
    /// </summary>
    public List<GoodsData> GetGoodsList(GoodsCategory category)
    {
        List<GoodsData> result = new List<GoodsData>(goodsList.Count);

        for (int i = 0; i < goodsList.Count; i++)
        {
            if (category == goodsList[i].category)
                result.Add(goodsList[i]);
        }

        return result;
    }

    /// <summary>
    /// Returns null when no IAP is set. Purchase and Remain below silently do nothing in that case.
    /// </summary>
    public Garlania.IAP.Product ProductInfo(string pid)
    {
        if (appIAP != null)
            return appIAP.ProductInfo(pid);
        return null;
    }

    public void Purchase(string pid, Garlania.IAP.IAP.OnPurchase onPurchase)
    {
        if (appIAP != null)
            appIAP.Purchase(pid, onPurchase);
    }

    public void Remain(Garlania.IAP.IAP.OnRemain onRemain = null)
    {
        if (appIAP != null)
            appIAP.Remain(onRemain);
    }

    #endregion
	
    /// <summary>
    /// True if at least one free package is currently claimable, as decided by GetFreeState.
    /// </summary>
    public bool ExistsFreeItem()
    {
        for (int i = 0; i < goodsList.Count; i++)
        {
            if (goodsList[i].IsFree() && goodsList[i].GetFreeState())
                return true;
        }

        return false;
    }

    public class MileageResetTimer
    {
        public ExpireTimer expireTime;
        public int noticeStartDay { get; private set; }
        /// <summary>
        /// Shows the notice when fewer days remain than the table threshold and the timer has not
        /// expired. With a threshold of 7 and 3 days left it is shown.
        /// </summary>
        public bool isNotice { get { return (expireTime.days < noticeStartDay && !expireTime.isExpire) ? true : false; } }

        public MileageResetTimer()
        {
            // The notice threshold is read from the common table at construction.
            GetStartDay();
        }

        public void GetStartDay()
        {
            noticeStartDay = GameCommonTBL.GetData(GameCommonData.MileageNotice);
        }

        /// <summary>
        /// Restarts the timer and rereads the threshold.
        /// </summary>
        public void SetTimer(int totalSeconds)
        {
            expireTime.Active(totalSeconds);
            GetStartDay();
        }
    }

    #region 연계형 패키지
    /// <summary>
    /// Progress of a chained package: purchases made so far and the time left.
    /// </summary>
    private struct ChainGoodsData
    {
        public int purchaseCount;             //구매 카운트        
        public ExpireTimer expireTimer;       //남은 시간
    }

    private ChainGoodsData chainGoods;

    public int chainGoodsPurchaseCount { get { return chainGoods.purchaseCount; } }

    /// <summary>
    /// One-based order of the next purchase; after 2 purchases it is 3.
    /// </summary>
    public int chainGoodsPurchaseOrger { get { return chainGoods.purchaseCount + 1; } }

    public System.TimeSpan chainGoodsRemainTime { get { return chainGoods.expireTimer.remainTime; } }

    /// <summary>
    /// Sets both values from received data and restarts the timer.
    /// </summary>
    public void InitChainGoods(int purchaseCount, int remainSecond)
    {
        chainGoods.purchaseCount = purchaseCount;
        chainGoods.expireTimer.Active(remainSecond);
    }

    /// <summary>
    /// Only the count advances; the timer is left as it was.
    /// </summary>
    public void NextChainGoods()
    {
        chainGoods.purchaseCount++;
    }
    #endregion
}

/*
 * Runs in-app purchases by combining DraveLio store calls with order and verify requests sent
 * through DataGlobalProtocol. Initialize creates the store connection, GetProducts fills
 * lstIAPData from the store's SKU list or from ChargeTBL, and Purchase refuses to run while that
 * list is empty. OnServerInit starts a store purchase from a server response, OnPurchase sends the
 * bought item for verification, and OnVerify turns a verify response into a consume call.
 * Unfinished transactions from Remain go through the same verify and consume steps one at a time.
 * mVerifyType tells the shared callbacks which of the two flows is running.
 */
using System.Collections.Generic;
using UnityEngine;
using DraveLio;
using LitJson;
using Garlania.IAP;
using IAP = Garlania.IAP.IAP;
using Result = DraveLio.IAPResult;

public class InAppPurchaseManager : Singleton<InAppPurchaseManager>, IIAP
{
    /// <summary>
    /// Filled only by OnSkuList. Purchase refuses to run while it is empty, and ProductInfo
    /// searches it by marketPID.
    /// </summary>
    public List<Product> lstIAPData { get; private set; }
    public DataGlobalProtocol protocol { get; private set; }

    /// <summary>
    /// Holds the single pending GetProducts callback until OnSkuList answers and clears it; a
    /// second GetProducts call made before that replaces the first callback.
    /// </summary>
    public IAP.OnGetProducts onSkuListCallback;

    /// <summary>
    /// Set true only when the store returns a non-empty SKU list, so a table fallback leaves it
    /// false and the next GetProducts asks the store again.
    /// </summary>
    private bool isSkuListLoadSuccess;

    private bool IsDev => Configuration.GetZone() == "dev";

    /// <summary>
    /// Store name passed to createIAP and SkuData: Android gives GooglePlay, iPhone gives AppStore,
    /// and any other platform gives an empty string.
    /// </summary>
    private string storeType
    {
        get
        {
            switch (Application.platform)
            {
                case RuntimePlatform.Android: return "GooglePlay";
                case RuntimePlatform.IPhonePlayer: return "AppStore";
            }

            return string.Empty;
        }
    }

    private string gameCode { get; set; }

    private string playerID { get; set; }

    /// <summary>
    /// Set by OnPurchase and OnGetRemainTransactions, and read by OnVerify and OnConsumeItems to
    /// tell a fresh purchase from a remaining transaction.
    /// </summary>
    private VerifyType mVerifyType = VerifyType.None;
    private readonly string platformCode = "fenreto";
    /// <summary>
    /// Queue of remaining transactions. The head is the one being verified, and it is removed only
    /// after a successful consume.
    /// </summary>
    private List<Purchase> lstRemain = new List<Purchase>();

    #region IIAP
    public void SetInitialiedIAP(bool isSuccess)
    {
    }

    public bool IsInitializedIAP()
    {
        // 퍼블과 무관, 항상 true 처리
        return true;
    }

    /// <summary>
    /// Resets the product state, reads the game code and player ID, registers this object with
    /// GoodsManager, and asks DraveLio to create the store connection with OnCreateIAP as its
    /// callback. It must run before GetProducts or Purchase, because those read lstIAPData,
    /// protocol and playerID, which are set here.
    /// </summary>
    public void Initialize(IAP.OnInitialize onInitialize = null)
    {
        isSkuListLoadSuccess = false;
        lstIAPData = new List<Product>();

        gameCode = Configuration.GetGameCode();
        playerID = Session.GetInstance().GetPlayerID();

        Debug.LogWarningFormat(">>>>>>>>>>> IsDev : {0} / GameCode : {1} / PlayerID : {2} / StoreType : {3}", IsDev, gameCode, playerID, storeType);

        protocol = DataGlobalProtocol.Inst;

        GoodsManager.Inst.InitIAP(this);

        if (!DraveLio.IAP.createIAP(Inst.storeType, Inst.IsDev, Configuration.GetGameCode(), Inst.OnCreateIAP))
        {
            Debug.LogError("[IAP] Failed to Create IAP");
            if (onInitialize != null)
                onInitialize(new Garlania.Result(Garlania.Result.Error, "[IAP] Failed to Create IAP"));
        }

        if (onInitialize != null)
            onInitialize(new Garlania.Result(Garlania.Result.Success, "success"));
    }

    /// <summary>
    /// Looks up PID in ChargeTBL for the current goodsMarket and sends an init request with its
    /// productID and itemID. The callback reports success as soon as that request is sent, before
    /// any store purchase happens.
    /// </summary>
    public void Purchase(string PID, IAP.OnPurchase onPurchase)
    {
        // An empty list means no product list has been loaded yet, so the buy is refused with an
        // alert.
        if (lstIAPData.Count <= 0)
        {
            MessageBoxUI.Open(MsgType.Ok, null, NotiType.Alert, 900959, 999004);
            if (onPurchase != null)
                onPurchase(new Garlania.Result(Garlania.Result.Error, "Not found product list"));
        }
        else
        {
            var tbl = ChargeTBL.GetProductData(PID, AppConfig.goodsMarket);
            if (tbl != null)
            {
                Debug.LogWarningFormat("productID : {0}", tbl.productID);
                protocol.OnSend_R_Init(this.playerID, tbl.productID, tbl.itemID, string.Empty);

                if (onPurchase != null)
                    onPurchase(new Garlania.Result(Garlania.Result.Success, "success"));
            }
            else
            {
                if (onPurchase != null)
                    onPurchase(new Garlania.Result(Garlania.Result.Error, string.Format("Not found table {0}", PID)));
            }
        }
    }

    /// <summary>
    /// A result of 0 shows the waiting UI and starts the store purchase with OnPurchase as the
    /// callback. Any other result only shows an alert.
    /// </summary>
    public void OnServerInit(string platformID, string response)
    {
        PurchaseData purchaseData = new PurchaseData(platformID, platformCode, response);
        Debug.LogWarningFormat("[IAP_Mgr] OnServerInit serverResponse : {0}", response);

        if (purchaseData.getResult() == 0)
        {
            Debug.Log("appid : " + purchaseData.getApplicationId() + "\ntid : " + purchaseData.getTransactionId());
            WaitingUI.Active(true);
            DraveLio.IAP.purchase(purchaseData, OnPurchase);
        }
        else
        {
            MessageBoxUI.Open(MsgType.Ok, null, NotiType.Alert, 900959, 999003);
        }
    }

    public void OnVerify(string response)
    {
        // ConsumeData is told whether this round is a fresh purchase. With at least one entry it
        // calls consumeItems; otherwise it only logs the error code.
        ConsumeData consumeData = new ConsumeData(mVerifyType == VerifyType.Purchase, response);

        if (consumeData.getConsumeData().Count > 0)
        {
            Debug.LogFormat("[Verify] Type : {0}", mVerifyType);
            WaitingUI.Active(true);
            DraveLio.IAP.consumeItems(consumeData, OnConsumeItems);
        }
        else
        {
            Debug.LogError("Failed to call 'Verify' API to IAP server.(Error code : " + consumeData.getResult() + ")");
        }
    }

    private void OnCreateIAP(Result result)
    {
        Debug.Log(">>> InAppPurchaseManager :: OnCreateIAP >>> onCreateIAP: " + result.getResponse());
        Debug.Log(">>> InAppPurchaseManager :: OnCreateIAP >>> message: " + result.getMessage());
    }

    /// <summary>
    /// If the list is already loaded, the callback gets success and a null list at once, so callers
    /// read products through lstIAPData or ProductInfo. Otherwise the callback is stored, the
    /// waiting UI is shown, and the store's SKU list is requested.
    /// </summary>
    public void GetProducts(IAP.OnGetProducts onGetProducts)
    {
        Debug.Log(">>> InAppPurchaseManager :: CallRequestSkuList >>> isSkuListLoadSuccess: " + isSkuListLoadSuccess);

        if (isSkuListLoadSuccess)
        {
            if (onGetProducts != null)
                onGetProducts(new Garlania.Result(Garlania.Result.Success, "success"), null);
        }
        else
        {
            WaitingUI.Active(true);
            onSkuListCallback = onGetProducts;
            SkuData skuData = new SkuData(storeType, gameCode, playerID);
            DraveLio.IAP.skuList(skuData, OnSkuList);
        }
    }

    /// <summary>
    /// Asks the store for unfinished transactions. onRemain reports success right after the request
    /// is made, whatever that request later returns.
    /// </summary>
    public void Remain(IAP.OnRemain onRemain = null)
    {
        DraveLio.IAP.getRemainTransactions(OnGetRemainTransactions);

        if (onRemain != null)
            onRemain(new Garlania.Result(Garlania.Result.Success, "success"));
    }
    #endregion

    /// <summary>
    /// Hides the waiting UI and rebuilds lstIAPData from scratch. The stored callback always gets
    /// success with a null list and is then cleared.
    /// </summary>
    private void OnSkuList(Result result, List<IAPSku> skuList)
    {
        WaitingUI.Active(false);
        Debug.Log("onSkuList: " + result.getResponse());
        Debug.Log("message: " + result.getMessage());

        lstIAPData.Clear();

        //스키마리스트 로드가 완료되지 않거나 상품을 불러오지 못했을때 기본값을 보여준다.
        if (result.isSuccess() && skuList.Count > 0)
        {
            isSkuListLoadSuccess = result.isSuccess();

            for (int i = 0; i < skuList.Count; i++)
            {
                // SKUs with no ChargeTBL row are dropped, so lstIAPData can end up empty even when
                // the store call succeeds.
                var cashTable = ChargeTBL.GetData(skuList[i].getProductId());
                if (cashTable != null)
                {
                    var data = new Product(skuList[i].getItemId(), skuList[i].getProductId(), skuList[i].getDispName(), skuList[i].getCurrencyCd(), skuList[i].getCurrencySymbol(), skuList[i].getAmount(), skuList[i].getDispAmount());
                    lstIAPData.Add(data);
                    Debug.LogFormat("[Add] IAPData marketID : {0}", data.marketPID);
                }
            }
        }
        else
        {
            var goodsmarket = (byte) AppConfig.goodsMarket;
            var dataList = ChargeTBL.GetList(goodsmarket);

            for (int i = 0; i < dataList.Count; i++)
            {
                // Fallback rows get an empty display name.
                var data = new Product(dataList[i].productID, dataList[i].itemID, string.Empty, dataList[i].getCurrencyCd(), dataList[i].getCurrencySymbol(), dataList[i].getAmount(), dataList[i].getDispAmount());
                lstIAPData.Add(data);
            }
        }

        if (onSkuListCallback != null)
        {
            onSkuListCallback(new Garlania.Result(Garlania.Result.Success, "success"), null);
            onSkuListCallback = null;
        }
    }

    /// <summary>
    /// On a non-empty result, copies the filtered purchases into lstRemain and sends only the first
    /// for verification; the rest wait for OnConsumeItems. For example, three remaining purchases
    /// give one verify now and then one more after each successful consume.
    /// </summary>
    private void OnGetRemainTransactions(Result result, List<Purchase> purchases)
    {
        Debug.Log(">>> InAppPurchaseManager :: OnGetRemainTransactions >>> onGetRemainTransactions: " + result.getResponse());
        Debug.Log(">>> InAppPurchaseManager :: OnGetRemainTransactions >>> message: " + result.getMessage());

        if (result.isSuccess() && purchases != null && purchases.Count > 0)
        {
            Debug.Log("purchases count : " + purchases.Count);

            RemainData remainData = new RemainData(purchases);
            List<Purchase> lstPurchase = remainData.getRemainData();

            // This is set before the count check, so an empty filtered list still switches later
            // callbacks to the remain flow.
            mVerifyType = VerifyType.Remain;
            
            if (lstPurchase.Count > 0)
            {
                lstRemain.Clear();
                lstRemain.AddRange(lstPurchase);
                
                string jsonString = GetJSONString(lstRemain[0]);
                Debug.LogWarningFormat("[IAP] Remain Transaction : {0}", jsonString);
                // This first send passes true, while the follow-up sends from OnConsumeItems pass
                // false.
                protocol.OnSend_R_Verify(this.playerID, jsonString, true, string.Empty);
            }
        }
    }

    private void OnPurchase(Result result, Purchase purchase)
    {
        Debug.Log("OnPurchase: " + result.getResponse());
        Debug.Log("message: " + result.getMessage());
        WaitingUI.Active(false);

        if (result.isSuccess())
        {
            // Serializes the purchase and marks the purchase flow before sending it for
            // verification.
            string purchaseJsonStr = GetJSONString(purchase);

            Debug.Log("Server verify purchases data : " + purchaseJsonStr);

            mVerifyType = VerifyType.Purchase;

            Debug.Log("storetype : " + purchase.getStoreType() + ", appid : " + purchase.getApplicationId());

            protocol.OnSend_R_Verify(this.playerID, purchaseJsonStr, false, string.Empty);
        }
        else
        {
            // Responses -1005 and 9 end quietly with no alert. Every other failure shows the
            // store's code and message.
            if (result.getResponse() == -1005 || result.getResponse() == 9)
            {
                return;
            }

            string errorMessage = Manage.Utility.GetString(999006);
            MessageBoxUI.Open(MsgType.Ok, null, NotiType.Alert, null, errorMessage + "\nErrorCode : " + result.getResponse() + "\nError : " + result.getMessage());
            return;
        }
    }

    /// <summary>
    /// In the remain flow, a successful consume drops the head of lstRemain and verifies the next
    /// one, so the queue drains one transaction per round. A failure shows an alert and leaves
    /// lstRemain unchanged, which stops the queue.
    /// </summary>
    private void OnConsumeItems(Result result)
    {
        Debug.Log("OnConsumeItems: " + result.getResponse());
        Debug.Log("message: " + result.getMessage());
        Debug.LogFormat("[Consume] Type : {0}", mVerifyType);

        WaitingUI.Active(false);

        if (result.isSuccess())
        {
            Debug.Log("Succeeded to call SDK 'consumeItems' API.");

            if (mVerifyType == VerifyType.Purchase)
            {
                Debug.Log("Succeeded all purchase processes.");
            }
            else if (mVerifyType == VerifyType.Remain && lstRemain.Count >= 1)
            {
                lstRemain.RemoveAt(0);
                
                if (lstRemain.Count > 0)
                {
                    string jsonString = GetJSONString(lstRemain[0]);
                    protocol.OnSend_R_Verify(this.playerID, jsonString, false, string.Empty);
                }
            }
        }
        else
        {
            string errorMessage = Manage.Utility.GetString(999007);

            MessageBoxUI.Open(MsgType.Ok, null, NotiType.Alert, null, errorMessage + "\nErrorCode : " + result.getResponse() + "\nError : " + result.getMessage());
            return;
        }
    }

    /// <summary>
    /// Wraps whatever the purchase writes inside a JSON array; both verify sends use this text.
    /// </summary>
    private string GetJSONString(Purchase purchase)
    {
        System.Text.StringBuilder sb = new System.Text.StringBuilder();
        JsonWriter writer = new JsonWriter(sb);
        writer.WriteArrayStart();
        purchase.toJSONWriter(ref writer);
        Debug.Log("purchase.toJSONString() : " + purchase.toJSONString());
        writer.WriteArrayEnd();
        return sb.ToString();
    }

    /// <summary>
    /// Linear search by marketPID. Returns null when no product matches or the list is empty.
    /// </summary>
    public Product ProductInfo(string pid)
    {
        for (int i = 0; i < lstIAPData.Count; i++)
        {
            if (lstIAPData[i].marketPID == pid)
            {
                return lstIAPData[i];
            }
        }

        return null;
    }

    public enum VerifyType
    {
        /// <summary>
        /// This is the value until the first purchase or remain round sets the flow.
        /// </summary>
        None = -1,
        Purchase = 0,
        Remain = 1
    }
}

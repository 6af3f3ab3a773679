/*
 * A purchase popup for a mission package. Open activates the popup through MainUI.ActiveUI and
 * calls Apply, which sets the description and price and rebuilds the scroll list with one
 * MissionPackageRewardItemUI per table row. Start sets the cancel label and decides whether the
 * refund link appears from the build flags, language and session country code. Confirming hands
 * the package's goodsData back to the caller's onPurchase callback.
 */
using System;
using UnityEngine;

public class MissionPackagePurchaseBoxUI : UIBase
{
    public Action<GoodsData> onPurchase = null;

    [SerializeField]
    Unit.ScrollViewUI uiScrollView;
    [SerializeField]
    UILabel label_Desc;
    [SerializeField]
    UILabel label_Cancel;
    [SerializeField]
    GoodsPriceUI uiPrice;
    [SerializeField]
    GameObject go_WithdrawalGroup;
    [SerializeField]
    UILabel label_Withdrawal;

    MissionPackageData packageData = null;

    /// <summary>
    /// When activation yields no instance, Apply is skipped and null is returned.
    /// </summary>
    public static MissionPackagePurchaseBoxUI Open(MissionPackageData data, Action<GoodsData> onPurchase)
    {
        MissionPackagePurchaseBoxUI instance = MainUI.ActiveUI<MissionPackagePurchaseBoxUI>(UI.MissionPackagePurchaseBoxUI, new UIResc("Shop/MissionPackagePurchaseBoxUI"));
        if (instance != null)
        {
            instance.Apply(data, onPurchase);
        }
        return instance;
    }

    /// <summary>
    /// Gets the instance through the same ActiveUI call as Open, then hides it through OnClose.
    /// </summary>
    public static MissionPackagePurchaseBoxUI Close()
    {
        MissionPackagePurchaseBoxUI instance = MainUI.ActiveUI<MissionPackagePurchaseBoxUI>(UI.MissionPackagePurchaseBoxUI, new UIResc("Shop/MissionPackagePurchaseBoxUI"));
        if (instance != null)
        {
            instance.OnClose();
        }
        return instance;
    }

    private string countryCode { get { return DraveLio.Session.GetInstance().GetCountryCode(); } }

    public void Start()
    {
        UIUtil.SetLabel(label_Cancel, Manage.Utility.GetString(900082));

        // The refund link shows for the US language in CYVERA builds, and for the KR country code in
        // SYVIZO builds; a null country code hides it.
        if (Config.isSYVIZO == false)
        {
            if(Config.isCYVERA && GameSetting.Language == GameSetting.LANGUAGE.ENG)
            {
                UIUtil.SetActive(go_WithdrawalGroup, true);
                UIUtil.SetLabel(label_Withdrawal, 936331);
            }
            else
            {
                UIUtil.SetActive(go_WithdrawalGroup, false);
            }
        }
        // EU빠진 KBO는 KR만 환불 버튼 보여지기
        else
        {
            UIUtil.SetActive(go_WithdrawalGroup, (countryCode != null && countryCode == "KR") ? true : false);
            UIUtil.SetLabel(label_Withdrawal, 936331);
        }
    }

    public override void Init()
    {
        base.Init();

        // The row pool is built here, before Apply removes and adds rows through it; the price
        // widget starts empty.
        uiScrollView.MakeGameObjectPool(10, 5);
        uiPrice.Apply(null, null);
    }

    public override void Clear()
    {
        base.Clear();
    }

    /// <summary>
    /// Closing through this path goes through OnClose and reports the request as handled.
    /// </summary>
    public override bool Shuts()
    {
        OnClose();
        return true;
    }

    public void OnClose()
    {
        AppSound.PlayUISound(UIEffectSound.Cancel);

        SetActive(false);
    }

    /// <summary>
    /// Null data returns before anything is stored, so the previous package and callback stay in
    /// place.
    /// </summary>
    public void Apply(MissionPackageData data, Action<GoodsData> _onPurchase)
    {
        if (data == null)
        {
            return;
        }

        packageData = data;
        onPurchase = _onPurchase;

        SetDesc(data.defineTBLData.packageNameStringID);
        SetCostInfo(data.goodsData);

        // Old rows are removed first so reopening with another package does not pile rows on top
        // of the previous list.
        uiScrollView.RemoveAll();
        foreach(ShopDirectListData itemData in data.lstTBLData)
        {
            AddItem(itemData);
        }
    }

    /// <summary>
    /// Null table rows are skipped; a row for step 3 is named "MissionPackageRewardItemUI_03".
    /// </summary>
    private void AddItem(ShopDirectListData data)
    {
        if (data == null)
        {
            return;
        }

        MissionPackageRewardItemUI itemUI = uiScrollView.AddItem<MissionPackageRewardItemUI>();
        if(itemUI != null)
        {
            itemUI.Apply(data);
            itemUI.name = string.Format("MissionPackageRewardItemUI_{0}", data.missionStep.ToString("00"));
        }
    }

    void SetDesc(int packageNameStringID)
    {
        string packageName = Manage.Utility.GetString(packageNameStringID);
        UIUtil.SetLabel(label_Desc, Manage.Utility.GetStringFormat(936406, packageName));
    }

    /// <summary>
    /// Only the first sale slot of the goods is priced.
    /// </summary>
    void SetCostInfo(GoodsData data)
    {
        uiPrice.Apply(data, data.slotData[0]);
    }

    public void OnClickWithdrawal()
    {
        WithdrawalUI.Open();
    }

    /// <summary>
    /// Nothing happens when no callback was given.
    /// </summary>
    public void OnClickOK()
    {
        if(onPurchase != null)
            onPurchase(packageData.goodsData);
    }

}

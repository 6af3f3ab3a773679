/*
 * A popup that lists the mission packages from MissionPackageManager in a scroll view, one
 * MissionPackageItemUI per package. Open and RefreshUI activate the same UI resource: Open
 * rebuilds the whole list, and RefreshUI redraws only the item whose UID matches. Callbacks from
 * the items come back here. A purchase request opens a confirm box whose OK starts the purchase
 * through PurchaseManager, and a completion sends the package UID and mission step through
 * DataGlobalProtocol.
 */
using Manage;
using System.Collections.Generic;
using UnityEngine;

public class MissionPackageBoxUI : UIBase
{
    [SerializeField]
    Unit.ScrollViewUI uiScrollView;
    [SerializeField]
    UILabel label_Desc;

    public System.Action<MissionPackageData> onPurchase;
    public System.Action<ShopDirectListData> onComplete;

    public static MissionPackageBoxUI Open()
    {
        MissionPackageBoxUI ui = MainUI.ActiveUI<MissionPackageBoxUI>(UI.MissionPackageBoxUI, new UIResc("Shop/MissionPackageBoxUI"));
        if (ui != null)
        {
            ui.Apply();
        }

        return ui;
    }

    public static MissionPackageBoxUI RefreshUI(int uid, byte step)
    {
        MissionPackageBoxUI ui = MainUI.ActiveUI<MissionPackageBoxUI>(UI.MissionPackageBoxUI, new UIResc("Shop/MissionPackageBoxUI"));
        if (ui != null)
        {
            ui.Refresh(uid, step);
        }

        return ui;
    }

    MissionPackageManager mgr { get { return Singleton<MissionPackageManager>.Inst; } }

    public void Start()
    {
        UIUtil.SetLabel(label_Desc, Utility.GetString(936405));
    }

    public override void Init()
    {
        base.Init();

        uiScrollView.MakeGameObjectPool(3, 1);
    }

    public override void Clear()
    {
        base.Clear();
    }

    #region Close
    /// <summary>
    /// Plays the cancel sound, hides the popup and reports the close as handled.
    /// </summary>
    public override bool Shuts()
    {
        AppSound.PlayUISound(UIEffectSound.Cancel);
        OnClose();

        return true;
    }

    public void OnClose()
    {
        SetActive(false);
    }
    #endregion

    #region Apply
    /// <summary>
    /// Existing items are removed before the list is read. An empty or missing list shows message
    /// 936390 and closes the popup, so it does not stay open empty.
    /// </summary>
    public void Apply()
    {
        if (mgr == null || mgr.packageList == null) return;

        uiScrollView.RemoveAll();

        List<MissionPackageData> arrData = mgr.GetMissionPackageList();
        if (arrData == null || arrData.Count == 0)
        {
            MessageUI.Active(936390, -1, true, false);
            OnClose();
            return;
        }

        foreach (MissionPackageData data in arrData)
        {
            AddItem(data);
        }
        // Reposition lays out the grid's new children, then ResetPosition scrolls the view back to
        // its start.
        uiScrollView.Reposition();
        uiScrollView.ResetPosition();
    }

    void AddItem(MissionPackageData data)
    {
        if (data == null) return;

        MissionPackageItemUI ui = uiScrollView.AddItem<MissionPackageItemUI>();
        if (ui != null)
        {
            ui.Apply(data, uiScrollView.scrollView);
            ui.onPurchase	= OnPurchase;
            ui.onComplete	= OnComplete;
        }
    }
    #endregion

    #region RefreshUI
    /// <summary>
    /// Scans the grid's children for the first item with the matching UID and refreshes only that
    /// item; when none matches, nothing changes.
    /// </summary>
    public void Refresh(int uid, byte step)
    {
        if (mgr == null || mgr.packageList == null) return;

        for (int i = 0; i < uiScrollView.grid.transform.childCount; i++)
		{
            MissionPackageItemUI ui = uiScrollView.grid.GetChild(i).GetComponent<MissionPackageItemUI>();
			if (ui == null) continue;

            if (ui.UID == uid)
            {
                ui.Refresh(uid, step);
                break;
            }
		}
    }
    #endregion

    #region Event Callback
    void OnPurchase(MissionPackageData data)
    {
        if (data == null) return;

        AppSound.PlayUISound(UIEffectSound.Ok);
        // OnClickPurchaseOK is handed over as the callback, so the purchase starts only after the
        // player confirms in that box.
        MissionPackagePurchaseBoxUI.Open(data, OnClickPurchaseOK);        
    }

    void OnClickPurchaseOK(GoodsData data)
	{
		AppSound.PlayUISound(UIEffectSound.Ok);
		PurchaseManager.Purchase(data, ClubMemberLevel.None);
	}

    void OnComplete(ShopDirectListData data)
    {
        AppSound.PlayUISound(UIEffectSound.Ok);
        // Sends the package's UID and the mission step taken from the completed row's data.
        Singleton<DataGlobalProtocol>.Inst.OnSend_R_MISSION_PRODUCT_RECV(data.packageUID, data.missionStep);
    }
    #endregion
}

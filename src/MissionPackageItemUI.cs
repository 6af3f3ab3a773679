/*
 * One package entry: a title row instantiated under goTitleDummy, plus a nested list with one row
 * per step in packageData.lstTBLData, all built from MissionPackageListItemUI. Apply must run
 * before UID or Refresh are used, because they read the packageData and parentSv it stores. A
 * purchase from the title and completions from the step rows pass through onPurchase and
 * onComplete to the owning box.
 */
using System;
using UnityEngine;

public class MissionPackageItemUI : UIDragScrollView
{
    [SerializeField]
    GameObject goTitleDummy;
    [SerializeField]
    MissionPackageListItemUI prefab_Item;
    [SerializeField]
    Unit.ScrollViewUI uiScrollView_List;
    [SerializeField]
    GameObject go_BottomLine;

    UIScrollView parentSv;
    MissionPackageData packageData;

    #region delegate
    public Action<MissionPackageData> onPurchase;
    public Action<ShopDirectListData> onComplete;
    #endregion

    public int UID
    {
        get { return packageData.UID; }
    }

    public void Start()
    {
        uiScrollView_List.MakeGameObjectPool(10, 5);
    }

    /// <summary>
    /// Returns without change for null data; otherwise it keeps the data and the parent scroll
    /// view, then builds the title and the step rows.
    /// </summary>
    public void Apply(MissionPackageData data, UIScrollView sv)
    {
        if (data == null) return;

        packageData = data;
        parentSv	= sv;

        AddPackageTitleItem(sv);
        AddPackageMissionItem(sv);
    }

    void AddPackageTitleItem(UIScrollView sv)
    {
        // The title row is created under goTitleDummy; Refresh later finds it again with
        // GetComponentInChildren instead of keeping a reference.
        MissionPackageListItemUI titleUI = UIUtil.GetPrefab<MissionPackageListItemUI>(goTitleDummy, prefab_Item);
        if (titleUI != null)
        {
            titleUI.ApplyTitle(packageData, sv);
            titleUI.onPurchase = OnPurchase;
        }
    }

    void AddPackageMissionItem(UIScrollView sv)
    {
        // Clears the old rows first so that reapplying does not duplicate steps.
        uiScrollView_List.RemoveAll();
        for (int i = 0, cnt = packageData.lstTBLData.Count; i < cnt; i++)
        {
            MissionPackageListItemUI ui = uiScrollView_List.AddItem<MissionPackageListItemUI>();
            if (ui != null)
            {
                ui.ApplyMission(packageData, packageData.lstTBLData[i].missionStep, sv);
                ui.onComplete = OnComplete;
                // The "00" format pads the step to two digits, so step 3 is named "03_Step".
                ui.name = string.Format("{0}_Step", packageData.lstTBLData[i].missionStep.ToString("00"));
            }
        }
        uiScrollView_List.Reposition();
        uiScrollView_List.ResetPosition();
    }

    /// <summary>
    /// Fetches fresh data by uid from the manager rather than using the stored packageData. Each
    /// child at index i is given step i+1, so the rows must be in step order starting at 1.
    /// </summary>
    public void Refresh(int uid, byte step)
    {
        MissionPackageData mpData = Singleton<MissionPackageManager>.Inst.GetMissionPackageDataByUID(uid);
        if (mpData == null) return;

        MissionPackageListItemUI titleUI = goTitleDummy.GetComponentInChildren<MissionPackageListItemUI>(); ;
        if (titleUI != null)
        {
            titleUI.ApplyTitle(mpData, parentSv);
        }

        for (int i = 0; i < uiScrollView_List.grid.transform.childCount; i++)
		{
			MissionPackageListItemUI ui = uiScrollView_List.grid.GetChild(i).GetComponent<MissionPackageListItemUI>();
			if (ui == null) continue;

            ui.ApplyMission(mpData, (byte)(i + 1), parentSv);
		}
    }

    /// <summary>
    /// Forwards to the owner only when a handler has been set; OnComplete below does the same.
    /// </summary>
    void OnPurchase(MissionPackageData data)
    {
        if (onPurchase != null)
        {
            onPurchase(data);
        }
    }

    void OnComplete(ShopDirectListData data) 
    {
        if (onComplete != null)
        {
            onComplete(data);
        }
    }
}

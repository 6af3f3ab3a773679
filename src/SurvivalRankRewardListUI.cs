/*
 * Shows a scrolling list of rank reward rows built from SurvivalRankRewardData. Apply takes data
 * from the table or from the caller, initialises the scroll view and wires its wrap callback, and
 * then calls Refresh. Refresh clears the rows, sorts the list with onSorting, sizes the wrap
 * content to the full data count, and builds only the first showItemCount rows. UpdateScrollview
 * then refills recycled rows from the same lstDatas as scrolling reaches other indices.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// 서바이벌 랭킹 보상 유닛 리스트 UI
/// </summary>
public class SurvivalRankRewardListUI : UIBase
{
    [SerializeField]
    private GameObject go_NullGroup;
    [SerializeField]
    private UILabelGx label_Title;
    [SerializeField]
    private UILabelGx label_NullText;
    [SerializeField]
    private UIButtonGx button_MoveShop;
    [SerializeField]
    private Unit.ScrollViewUI unit_ScrollView;
    /// <summary>
    /// For example, 6 here with 20 entries builds 6 rows while the wrap content covers all 20; the
    /// default 0 builds none in Refresh.
    /// </summary>
    [SerializeField]
    private int showItemCount = 0;

    /// <summary>
    /// Shared by Refresh and the wrap callback; Refresh sorts this list in place, so the caller's
    /// list is reordered too.
    /// </summary>
    private List<SurvivalRankRewardData> lstDatas = null;

    #region CALLBACK
    public System.Action<StaffCardUI> onWrapUpdate;
    public System.Comparison<SurvivalRankRewardData> onSorting;
    #endregion //CALLBACK
    /// <summary>
    /// Null when no scroll view is assigned.
    /// </summary>
    public BetterList<GameObject> lstCardPackUIs { get { return (null != unit_ScrollView) ? unit_ScrollView.list : null; } }

    public override void Init()
    {
        base.Init();

        // 재사용 처리 방지
        unit_ScrollView.isEnableReset = false;
    }

    public void Apply()
    {
        List<SurvivalRankRewardData> lstData = SurvivalRankRewardTBL.GetDataList();
        Apply(lstData);
    }

    public void Apply(List<SurvivalRankRewardData> lstData)
    {
        lstDatas = lstData;

        if (null != unit_ScrollView)
        {
            unit_ScrollView.Init();
            unit_ScrollView.onWrapUpdate = UpdateScrollview;
        }

        SetActiveEmptyGroup((null == lstDatas || lstDatas.Count < 0)? true : false);
        Refresh();
    }

    public void Refresh()
    {
        if (null == unit_ScrollView)
            return;

        unit_ScrollView.RemoveAll();

        // 보상 데이터가 없는 경우.
        if (null == lstDatas || lstDatas.Count <= 0)
        {
            SetActiveEmptyGroup(true);
            return;
        }
        SetActiveEmptyGroup(false);
        // Without onSorting every pair compares equal, and because List.Sort is not stable the
        // original order is not guaranteed.
        lstDatas.Sort(this.Sorting);


        unit_ScrollView.wrapContents.hideInactive = false;
        // Sized to the full count, so the scroll range covers every entry even though fewer rows
        // are built.
        unit_ScrollView.SetWrapContents(lstDatas.Count);
        for (int i = 0, iCount = Mathf.Min(showItemCount, lstDatas.Count); i < iCount; i++)
        {
            if (lstDatas.Count <= i)
            {
                // 개수에 맞지 않으면 생성되지 않게 설정.
                return;
            }

            SurvivalRankRewardItemUI itemUI = unit_ScrollView.AddItem<SurvivalRankRewardItemUI>();
            if (null != itemUI)
            {
                itemUI.Init();
                itemUI.Apply(lstDatas[i]);
                // The name is the zero-padded index, for example 7 becomes "0007".
                itemUI.transform.name = string.Format("{0:D4}", i);
            }
        }

        // Runs once after all rows are added, to lay them out, return to the start, and order them
        // for scrolling.
        unit_ScrollView.Reposition();
        unit_ScrollView.ResetPosition();
        unit_ScrollView.SortBasedOnScrollMovement();
    }

    private void UpdateScrollview(GameObject go, int wrapIndex, int realIndex)
    {
        if (null == lstDatas || lstDatas.Count < 0)
        {
            return;
        }

        // A realIndex past the end of the data leaves the recycled row unchanged.
        if (realIndex < lstDatas.Count)
        {
            // The row is found by its wrap slot but filled with the data at realIndex.
            SurvivalRankRewardItemUI itemUI = unit_ScrollView.FindItem<SurvivalRankRewardItemUI>(wrapIndex);
            
            if (null != itemUI)
            {
                itemUI.Init();
                itemUI.Apply(lstDatas[realIndex]);
                itemUI.transform.name = string.Format("{0:D4}", realIndex);
            }
        }
    }

    // 비어 있는 루트 셋팅.
    private void SetActiveEmptyGroup(bool bActive)
    {
        if (null != go_NullGroup)
        {
            UIUtil.SetActive(go_NullGroup, bActive);
        }

        if (null != unit_ScrollView)
        {
            UIUtil.SetActive(unit_ScrollView, !bActive);
        }
    }

    // Sorting 정보 셋팅.
    private int Sorting(SurvivalRankRewardData left, SurvivalRankRewardData rsb)
    {
        if (null != this.onSorting)
            return this.onSorting(left, rsb);

        return 0;
    }

    public void SetTitle(int titleNO)
    {
        SetTitle(Manage.Utility.GetString(titleNO));
    }

    public void SetTitle(string title)
    {
        UIUtil.SetLabel(label_Title, title);
    }

    public void SetNullText(int nullTextNO)
    {
        SetNullText(Manage.Utility.GetString(nullTextNO));
    }
    public void SetNullText(string nullText)
    {
        UIUtil.SetLabel(label_NullText, nullText);
    }
}

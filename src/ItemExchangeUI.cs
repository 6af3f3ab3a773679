/*
 * Hosts the scrollable exchange list with its filter menu and a once-per-second timer. Apply
 * rebuilds every row from the given entries and shows menu buttons from a bit mask. Each timer
 * tick updates the rows, and when an event row expires it calls onRefresh so the owner can rebuild
 * the list through Apply. The isUpdatingOneSec flag keeps that nested Apply from starting a second
 * timer chain.
 */
using System;
using System.Collections.Generic;

using UnityEngine;
using Unit;

public class ItemExchangeUI : UIBase
{
    #region Value
    public Action<ItemExchangeData.Type>        onFilterAction;
    public Action<ItemExchangeData, int>        onExchangeAction;
    public dgOnUIEvent                          onRefresh;

    private Coroutine                           timerCoroutine                  = null;
    private bool                                isUpdatingOneSec                = false;
    #endregion

    #region UI
    [SerializeField]
    private StringUIs                           stringUIs                       = null;

    [SerializeField]
    private ScrollViewUI                        uiScrollView                    = null;
    [SerializeField]
    private List<GameObject>                    goLeftMenu;
    [SerializeField]
    private UIGrid                              gridLeftMenu                    = null;

    [SerializeField]
    private UILabel                             label_EmptyList                 = null;
    #endregion

    #region Action
    public override void    Init()
    {
        base.Init();

        uiScrollView.MakeGameObjectPool(10, 5);
    }
    public override bool    Shuts()
    {
        return base.Shuts();
    }
    public override void    Clear()
    {
        base.Clear();
    }

    void                Start()
    {
        StringUIs.SetLabel(stringUIs,   0,          981056);
        StringUIs.SetLabel(stringUIs,   1,          981055);
        StringUIs.SetLabel(stringUIs,   2,          981094);
        StringUIs.SetLabel(stringUIs,   3,          981095);
        StringUIs.SetLabel(stringUIs,   4,          981096);
        StringUIs.SetLabel(stringUIs,   5,          981097);
        StringUIs.SetLabel(stringUIs,   6,          981098);

        UIUtil.SetLabel(label_EmptyList, 981099);
    }

    public void Apply(List<ItemExchangeData> datalist, int menus)
    {
        uiScrollView.RemoveAll();

        for (int i = 0; i < datalist.Count; ++i)
        {
            ItemExchangeItemUI      uiItem          = uiScrollView.AddItem<ItemExchangeItemUI>();

            if (uiItem != null)
            {
                uiItem.Apply(datalist[i]);
                uiItem.onExchangeAction             = OnExchangeAction;
            }
        }

        uiScrollView.repositionNow                  = true;
        uiScrollView.ResetPosition();
        // Dragging is enabled only with more than two rows.
        uiScrollView.scrollView.enabled             = uiScrollView.grid.transform.childCount <= /*DragScroll*/2 ? false : true;

        // Bit 4 shows menu 0, bit 1 menu 1, bit 2 menu 2, and menu 3 shows when bit 1 or 2 is set:
        // a mask of 5 shows menus 0, 1 and 3.
        UIUtil.SetActive(goLeftMenu[0], (menus & 4) > 0);
        UIUtil.SetActive(goLeftMenu[1], (menus & 1) > 0);
        UIUtil.SetActive(goLeftMenu[2], (menus & 2) > 0);
        UIUtil.SetActive(goLeftMenu[3], (menus & 3) > 0);

        gridLeftMenu.Reposition();

        UIUtil.SetActive(label_EmptyList, datalist.Count <= 0);

        // Restarts the one-second countdown chain; each tick schedules the next.
        if (timerCoroutine != null) { StopCoroutine(timerCoroutine); timerCoroutine = null; }
        // When Apply runs inside onRefresh the flag skips the tick here; the outer UpdateOneSec
        // schedules the next one after onRefresh returns.
        if (!isUpdatingOneSec) { UpdateOneSec(); }
    }

    public void  Refresh()
    {
        // Each grid child is expected to carry an ItemExchangeItemUI.
        for (int i = 0; i < uiScrollView.grid.transform.childCount; ++i)
        {
            uiScrollView.grid.GetChild(i).GetComponent<ItemExchangeItemUI>().Refresh();
        }
    }
    #endregion

    #region Event
    /// <summary>
    /// The byte is cast straight to the filter type; the five buttons below pass 0 to 4.
    /// </summary>
    public void OnFilterSelect(byte type)   { if (null != onFilterAction) { onFilterAction.Invoke((ItemExchangeData.Type)type); } }
    private void OnExchangeAction(ItemExchangeData data, int count) { if (null != onExchangeAction) { onExchangeAction.Invoke(data, count); } }

    public void OnFilterSelect_0()          { OnFilterSelect(0); }
    public void OnFilterSelect_1()          { OnFilterSelect(1); }
    public void OnFilterSelect_2()          { OnFilterSelect(2); }
    public void OnFilterSelect_3()          { OnFilterSelect(3); }
    public void OnFilterSelect_4()          { OnFilterSelect(4); }
    #endregion

    #region Coroutine
    /// <summary>
    /// Waits the given seconds in scaled game time, then runs one tick, which schedules the next.
    /// </summary>
    System.Collections.IEnumerator
    doUpdateTimer(float fSecond)
    {
        yield return new WaitForSeconds(fSecond);
        UpdateOneSec();
    }

    /// <summary>
    /// Only the first expired row triggers a rebuild per tick. The finally clears the flag even if
    /// onRefresh throws, so later Apply calls can restart the timer; the next tick is scheduled
    /// after the rebuild.
    /// </summary>
    void UpdateOneSec()
    {
        for (int i = 0; i < uiScrollView.grid.transform.childCount; ++i)
        {
            if (uiScrollView.grid.GetChild(i).GetComponent<ItemExchangeItemUI>().UpdateOneSec() == true)
            {
                // 목록 갱신 가능 요청
                isUpdatingOneSec = true;
                try { onRefresh(); }
                finally { isUpdatingOneSec = false; }

                timerCoroutine = StartCoroutine(doUpdateTimer(1.0f));
                return;
            }
        }

        timerCoroutine = StartCoroutine(doUpdateTimer(1.0f));
    }
    #endregion
}

/*
 * Popup listing survival rankings. The static Open creates or activates the box through MainUI and
 * fills it, while Refresh and Close act only on an instance MainUI already holds. A MyRankUI part
 * shows the player's own rank and best win count. A RankerListUI part drives a wrapping scroll
 * view that creates only a few item objects and refills them with ranker data as they scroll.
 * Closing hides the box rather than destroying it.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class SurvivalRankViewBoxUI : UIBase
{
    [SerializeField] private MyRankUI uiMyRank = null;
    [SerializeField] private RankerListUI uiRankerList = null;

    //===============================================================================
    // 生成
    //===============================================================================
    public static SurvivalRankViewBoxUI Open(Survival.RankInfo svRankInfo)
    {
        // Returns null without filling anything when MainUI cannot supply the box, so callers must
        // check the result.
        var ui = MainUI.ActiveUI<SurvivalRankViewBoxUI>(UI.SurvivalRankViewBoxUI, new UIResc("Survival/BoxUI/SurvivalRankViewBoxUI"), true, false);
        if (null != ui)
        {
            ui.Apply(svRankInfo);
        }

        return ui;
    }

    //===============================================================================
    // 再読み込み
    //===============================================================================
    public static void Refresh()
    {
        var ui = MainUI.GetUI<SurvivalRankViewBoxUI>(UI.SurvivalRankViewBoxUI);
        if (null != ui)
        {
            ui.RefreshUI();
        }
    }

    //===============================================================================
    // 削除
    //===============================================================================
    public static void Close()
    {
        var ui = MainUI.GetUI<SurvivalRankViewBoxUI>(UI.SurvivalRankViewBoxUI);
        if (null != ui)
        {
            ui.OnClose();
        }
    }


    /// <summary>
    /// Exposes the scroll view's item objects, or null when no ranker list is linked.
    /// </summary>
    public BetterList<GameObject> lstCardUIs { get { return (null != uiRankerList)? uiRankerList.lstCardPackUIs : null; } }

    /// <summary>
    /// Sets up both parts and the empty-list text once. The rows come later from Apply.
    /// </summary>
    public override void Init()
    {
        base.Init();

        if (null != uiMyRank)
        {
            uiMyRank.Init();
        }

        if (null != uiRankerList)
        {
            uiRankerList.Init();
            uiRankerList.SetNullText(917108);
        }

        SetStaticUI();
    }


    public override void Clear()
    {
        base.Clear();
    }


    /// <summary>
    /// Routes the shut request through OnClose so it plays the cancel sound and hides the box, and
    /// returns true.
    /// </summary>
    public override bool Shuts()
    {
        OnClose();
        return true;
    }

    private void SetStaticUI()
    {
        UIUtil.SetLabel(transform, "LabelGx_TopDesc", 917056);
        UIUtil.SetLabel(transform, "LabelGx_BottomDesc", 917057);
        UIUtil.SetLabel(transform, "LabelGx_ButtonOK", 900081);
    }

    /// <summary>
    /// A null svRankInfo leaves both parts unchanged.
    /// </summary>
    public void Apply(Survival.RankInfo svRankInfo) 
    {
        if (null != uiMyRank && null != svRankInfo)
        {
            uiMyRank.Apply(svRankInfo);
        }

        if (null != svRankInfo)
        {
            SetRankerList(svRankInfo.lstRankerInfo);
        }
    }

    private void SetRankerList(List<Survival.RankerInfo> lstData)
    {
        if (null != uiRankerList)
        {
            uiRankerList.Apply(lstData);
        }
    }

    public void RefreshUI()
    {
    }

    public void OnClose()
    {
        AppSound.PlayUISound(UIEffectSound.Cancel);
        SetActive(false);
    }

    /// <summary>
    /// Hides the box without a sound, unlike OnClose. OnOKSound plays the Ok sound separately.
    /// </summary>
    public void OnOK()
    {
        SetActive(false);
    }

    public void OnOKSound()
    {
        AppSound.PlayUISound(UIEffectSound.Ok);
    }

    public void OnCancelSound()
    {
        AppSound.PlayUISound(UIEffectSound.Cancel);
    }


    //--------------------------------------------------------------------------------
    [Serializable]
    public class MyRankUI
    {
        [SerializeField] private GameObject root = null;
        [SerializeField] private UILabel label_RankValue = null;
        [SerializeField] private GameObject rootBestMark = null;
        [SerializeField] private UILabel label_BestWinCount = null;

        public void Init()
        {
            SetStaticUI();
        }

        //===============================================================================
        // 文言系セット
        //===============================================================================
        private void SetStaticUI()
        {
            UIUtil.SetLabel(root, "LabelGx_MyRankDesc",      917109);
            UIUtil.SetLabel(root, "LabelGx_RankValueDesc",   917110);
            UIUtil.SetLabel(root, "LabelGx_BestDesc",        917111);
        }

        /// <summary>
        /// svRankInfo must not be null here; the caller checks it before
        /// this call.
        /// </summary>
        public void Apply(Survival.RankInfo svRankInfo) 
        {
            SetRankValue(svRankInfo.rank);
            SetBestWinCount(svRankInfo.bestWinCount);
        }

        private void SetRankValue(int rankNo)
        {
            // Ranks of zero or below show "-", and other ranks are formatted with GetMoneyText.
            var value = (rankNo <= 0)? "-" : Manage.Utility.GetMoneyText(rankNo);
            UIUtil.SetLabel(label_RankValue, value);
        }

        private void SetBestWinCount(int bestWin)
        {
            UIUtil.SetLabel(label_BestWinCount, Manage.Utility.GetStringFormat(917107, bestWin));
            // The best mark appears only after at least one best win.
            UIUtil.SetActive(rootBestMark, (0 < bestWin));
        }
    }


    //--------------------------------------------------------------------------------
    [Serializable]
    public class RankerListUI
    {
        public System.Action<SurvivalRankUserItemUI> onWrapUpdate;

        [SerializeField] private GameObject root = null;            // リスト本体
        [SerializeField] private GameObject go_NullGroup = null;    // 0件時のログオブジェクト
        [SerializeField] private UILabelGx label_Title = null;      // タイトル
        [SerializeField] private UILabelGx label_NullText = null;   // 0件時の文言
        [SerializeField] private Unit.ScrollViewUI unit_ScrollView = null;   
        /// <summary>
        /// Upper bound on the item objects created per Refresh. At its default of 0, none are
        /// created.
        /// </summary>
        [SerializeField] int showItemCount = 0;

        /// <summary>
        /// Holds the caller's list itself, so Refresh sorts that list in place.
        /// </summary>
        private List<Survival.RankerInfo> lstRankers = null;

        public BetterList<GameObject> lstCardPackUIs { get { return (null != unit_ScrollView)? unit_ScrollView.list : null; } }


        public void Init()
        {
        }

        /// <summary>
        /// Re-initialises the scroll view and rebinds its wrap callback on every call, then Refresh
        /// rebuilds from the stored list.
        /// </summary>
        public void Apply(List<Survival.RankerInfo> lstData)
        {
            lstRankers = lstData;

            if (null != unit_ScrollView)
            {
                unit_ScrollView.Init();
                unit_ScrollView.onWrapUpdate = this.UpdateScrollview;
            }

            SetActiveEmptyGroup(null == lstData || lstData.Count < 0);
            Refresh();
        }

        public void Refresh()
        {
            if (null == unit_ScrollView)
            {
                return;
            }
            // Old items are removed first so a rebuild never mixes rows from an earlier list.
            ClearScrollView();

            if (null == lstRankers || lstRankers.Count <= 0)
            {
                SetActiveEmptyGroup(true);
                return;
            }
            SetActiveEmptyGroup(false);

            lstRankers.Sort(Sorting);

            unit_ScrollView.wrapContents.hideInactive = false;
            // The wrap contents are sized for the whole list while only a few objects exist.
            // UpdateScrollview fills those objects as they scroll into view.
            unit_ScrollView.SetWrapContents(lstRankers.Count);

            // Example: showItemCount 6 with 20 rankers creates 6 items, and with 4 rankers it
            // creates 4.
            var showItemCount = Mathf.Min(this.showItemCount, lstRankers.Count);
            for (int i = 0; i < showItemCount; i++)
            {
                if (lstRankers.Count <= i)
                {
                    return;
                }

                var itemUI = unit_ScrollView.AddItem<SurvivalRankUserItemUI>();
                if (null != itemUI)
                {
                    itemUI.Init();
                    itemUI.Apply(lstRankers[i]);
                    // Items are named by zero-padded index, so index 7 becomes "0007".
                    itemUI.transform.name = string.Format("{0:D4}", i);
                }
            }

            // After all items exist, this repositions them, resets the scroll position and then
            // sorts by scroll movement, in that order.
            unit_ScrollView.Reposition();
            unit_ScrollView.ResetPosition();
            unit_ScrollView.SortBasedOnScrollMovement();
        }


        //===============================================================================
        // WrapContent情報を更新する
        //===============================================================================
        private void UpdateScrollview(GameObject go, int wrapIndex, int realIndex)
        {
            // wrapIndex picks the pooled item object and realIndex picks the ranker data.
            // Positions at or past the end of the list are left unchanged.
            if (null == lstRankers || lstRankers.Count < 0)
            {
                return;
            }

            if (realIndex < lstRankers.Count)
            {
                var itemUI = unit_ScrollView.FindItem<SurvivalRankUserItemUI>(wrapIndex);
                if (null != itemUI)
                {
                    itemUI.Init();
                    itemUI.Apply(lstRankers[realIndex]);
                    itemUI.transform.name = string.Format("{0:D4}", realIndex);
                }

                // External listeners run after each in-range update, once the item has been
                // refilled.
                if (null != onWrapUpdate)
                {
                    onWrapUpdate(itemUI);
                }
            }
        }

        //===============================================================================
        // ScrollView内の表示情報をClearする
        //===============================================================================
        public void ClearScrollView()
        {
            if (null == unit_ScrollView)
            {
                return;
            }

            // Removes the items and then clears the view's own state before a rebuild.
            unit_ScrollView.RemoveAll();
            unit_ScrollView.Clear();
        }

        /// <summary>
        /// Shows the empty-list group and hides the scroll view, or the reverse. Either part may be
        /// unlinked.
        /// </summary>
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

        private int Sorting(Survival.RankerInfo left, Survival.RankerInfo right) 
        {
            return Survival.RankerInfo.CompareByRank(left, right);
        }

        /// <summary>
        /// The numeric overloads look the text up with Manage.Utility.GetString and pass it to the
        /// string overloads.
        /// </summary>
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
}

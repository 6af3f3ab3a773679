/*
 * Shows the survival-rank reward popup: the player's emblem and rank on one side and the reward
 * items for that rank on the other. Open activates the window through MainUI and calls Apply,
 * which stores the remaining-reward list, fills both nested groups from the same RankInfo, and
 * plays the reward sound. Every closing path (static Close, Shuts, OnClose) goes through OnClose,
 * which first opens a message item box for any remaining rewards and then hides the window. Init
 * prepares the nested groups' item slots and fixed labels. The nested classes hold only inspector
 * references and keep no state of their own.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Survival Rank 보상 박스 UI
/// </summary>
public class SurvivalRankRewardBoxUI : UIBase
{
    [SerializeField]
    private EmblemGroupUI uiEmblemGroup;
    [SerializeField]
    private RewardGroupUI uiRewardGroup;

    /// <summary>
    /// Holds the list from the latest Apply until the window closes; OnClose reads it to decide
    /// whether to show the remaining-reward dialog.
    /// </summary>
    private List<ItemUnitEx> lstRemainReward;


    // CallBack.
    #region CALLBACK

    public static SurvivalRankRewardBoxUI Open(Survival.RankInfo svRankInfo, List<ItemUnitEx> lstRemainReward)
    {
        // A null result means the window could not be activated; Open then returns null without
        // applying any data.
        SurvivalRankRewardBoxUI inst = MainUI.ActiveUI<SurvivalRankRewardBoxUI>(UI.SurvivalRankRewardBoxUI, new UIResc("Survival/BoxUI/SurvivalRankRewardBoxUI"));
        if (null != inst) 
        {
            inst.Apply(svRankInfo, lstRemainReward);
        }

        return inst;
    }

    public static void Refresh()
    {
        SurvivalRankRewardBoxUI inst = MainUI.GetUI<SurvivalRankRewardBoxUI>(UI.SurvivalRankRewardBoxUI);
        if (null != inst) 
        {
            inst.RefreshUI();
        }
    }

    /// <summary>
    /// Acts only when the window is already registered with MainUI, and goes through OnClose so the
    /// remaining-reward dialog still appears.
    /// </summary>
    public static void Close()
    {
        SurvivalRankRewardBoxUI inst = MainUI.GetUI<SurvivalRankRewardBoxUI>(UI.SurvivalRankRewardBoxUI);
        if (null != inst) 
        {
            inst.OnClose();
        }
    }

    #endregion // CALLBACK


    // Window.
    #region WINDOW_FUNC

    public override void Init()
    {
        base.Init();
        
        if (null != uiEmblemGroup)
            uiEmblemGroup.Init();

        if (null != uiRewardGroup)
            uiRewardGroup.Init();

        SetStaticUI();
    }

    public override void Clear()
    {
        base.Clear();
    }

    /// <summary>
    /// Closing through Shuts also goes through OnClose, so remaining rewards are shown before the
    /// window hides.
    /// </summary>
    public override bool Shuts()
    {
        OnClose();
        return true;
    }

    private void SetStaticUI()
    {
        UIUtil.SetLabel(transform, "LabelGx_MyRankRewardDesc", 917120);
    }

    #endregion // WINDOW_FUNC


    // API.
    #region API

    public void Apply(Survival.RankInfo svRankInfo, List<ItemUnitEx> lstRemainReward)
    {
        // Passing null or an empty list means no dialog is shown when the window closes.
        this.lstRemainReward = lstRemainReward;

        SetEmblemGroup(svRankInfo);
        SetRewardItemIcons(svRankInfo);

        // 효과음 재생
        AppSound.PlayUISound( UIEffectSound.SurvivalEnd_Reward, true);
    }

    public void RefreshUI()
    {
    }

    public void OnClose()
    {
        // With two remaining items, both are listed in the dialog and then the window hides; with
        // a null or empty list, the window only hides.
        if(null != lstRemainReward && 0 < lstRemainReward.Count)
        {
            MessageItemBoxUI.OpenDialog(lstRemainReward, null, null, MsgType.Ok, null, NotiType.Notification);
        }
        SetActive(false);
    }

    private void SetEmblemGroup(Survival.RankInfo svRankInfo)
    {
        if(null != uiEmblemGroup)
            uiEmblemGroup.Apply(svRankInfo);
    }

    private void SetRewardItemIcons(Survival.RankInfo svRankInfo)
    {
        if (null != uiRewardGroup)
            uiRewardGroup.Apply(svRankInfo);
    }

    // 사운드 정보.
    #region SOUND
    // OK.
    public void OnOKSound()
    {
        AppSound.PlayUISound(UIEffectSound.Ok);
    }

    // Cancel.
    public void OnCancelSound()
    {
        AppSound.PlayUISound(UIEffectSound.Cancel);
    }
    #endregion // SOUND

    #endregion // API

    #region InnerClass

    // EmblemGroupUI
    [System.Serializable]
    public class EmblemGroupUI
    {
        [SerializeField]
        private GameObject root;

        [SerializeField]
        private UILabel label_EmblemWinCount;
        [SerializeField]
        private UILabel label_WinCount;
        [SerializeField]
        private UISprite sprite_RankIcon;
        [SerializeField]
        private UILabel label_RankNo;

        #region API

        public void Init()
        {
            SetStaticUI();
        }

        public void Apply(Survival.RankInfo svRankInfo)
        {
            SetEmblemWinCount(svRankInfo);
            SetWinCount(svRankInfo);
            SetRankIcon(svRankInfo);
        }

        #endregion // API

        #region UI Func

        private void SetEmblemWinCount(Survival.RankInfo svRankInfo)
        {
            UIUtil.SetLabel(label_EmblemWinCount, svRankInfo.bestWinCount.ToString());
        }

        private void SetWinCount(Survival.RankInfo svRankInfo)
        {
            // Both win labels show bestWinCount: the emblem label as a bare number, this one
            // through format string 917125.
            UIUtil.SetLabel(label_WinCount, Manage.Utility.GetStringFormat(917125, new object[] { svRankInfo.bestWinCount }));
        }

        private void SetRankIcon(Survival.RankInfo svRankInfo)
        {
            // Ranks 1 to 3 show a sprite and hide the number label; any other rank, including 0 or
            // a negative, does the reverse. Rank 2 shows sprite "S_ICON_008", rank 7 shows the
            // label formatted with 7, and rank 0 shows the fixed text of string 917127.
            bool isActiveIcon = ((1 <= svRankInfo.rank) && (3 >= svRankInfo.rank));
            UIUtil.SetActive(sprite_RankIcon,  isActiveIcon);
            UIUtil.SetActive(label_RankNo, !isActiveIcon);

            // The sprite name is set even while the sprite is hidden; ranks outside 1 to 3 get
            // "-".
            UIUtil.SetSprite(sprite_RankIcon, GetRankIconName(svRankInfo.rank));
            if (0 < svRankInfo.rank)
            {
                // The label is written even when it is hidden for the top three ranks.
                UIUtil.SetLabel(label_RankNo, Manage.Utility.GetStringFormat(917125, new object[] { svRankInfo.rank }));
            }
            else
            {
                UIUtil.SetLabel(label_RankNo, Manage.Utility.GetString(917127));
            }
        }

        private string GetRankIconName(int rankNo)
        {
            switch (rankNo)
            {
                case 1:     return "S_ICON_007";
                case 2:     return "S_ICON_008";
                case 3:     return "S_ICON_009";
            }

            return "-";
        }

        private void SetStaticUI()
        {
            UIUtil.SetLabel(root, "LabelGx_WinDesc", 917121);
            UIUtil.SetLabel(root, "LabelGx_RankDesc", 917122);
        }

        #endregion // UI Func
    }

    // RewardItemIconUI
    [System.Serializable]
    public class RewardItemIconUI
    {
        [SerializeField]
        private GameObject root;
        [SerializeField]
        private Unit.ItemUnitUX uxRewardItem;


        #region API
        
        public void Init()
        {
            // The item unit is initialised only when its root object is assigned, using the
            // 64-size item-unit resource and the shared tooltip.
            if (uxRewardItem.goItemRoot != null)
                uxRewardItem.Init(new UIResc(AppResc.uiItemUnit64R), Singleton<ItemToolTip>.Inst);
        }

        public void Apply(Survival.RewardItemInfo rewardItem)
        {
            if (null != uxRewardItem.gcItemUnit)
                uxRewardItem.gcItemUnit.SetViewer(new Unit.ItemUnitUI.Viewer(true, true));
            // A new ItemUnit is built from the reward's id and count on each call; the two false
            // flags are passed straight to the item unit.
            uxRewardItem.Apply(new ItemUnit(rewardItem.itemID, rewardItem.itemCount), false, false);
        }

        public void SetActive(bool bActive)
        {
            UIUtil.SetActive(root, bActive);
        }
        #endregion // API
    }

    // RewardGroup
    [System.Serializable]
    public class RewardGroupUI
    {
        [SerializeField]
        private GameObject root;

        [SerializeField]
        private GameObject emptyGroupRoot;
        [SerializeField]
        private GameObject ActiveGroupRoot;

        [SerializeField]
        private UIGrid grid;
        [SerializeField]
        private RewardItemIconUI[] uiItems;

        #region API
        
        public void Init()
        {
            if (null != uiItems && 0 < uiItems.Length)
            {
                foreach (RewardItemIconUI item in uiItems)
                {
                    item.Init();
                }
            }

            SetStaticUI();
        }

        public void Apply(Survival.RankInfo svRankInfo)
        {
            Apply(svRankInfo.lstRewardInfo);
        }

        public void Apply(List<Survival.RewardItemInfo> lstData)
        {
            // Hides every slot and repositions the grid first, so slots left over from a longer
            // earlier list do not stay visible.
            Reset();


            // A null or empty list shows the empty group and hides the active group; the slots
            // then stay hidden after Reset.
            bool bValid = (null != lstData && 0 < lstData.Count);
            UIUtil.SetActive(emptyGroupRoot, !bValid);
            UIUtil.SetActive(ActiveGroupRoot,  bValid);
            if (bValid)
            {
                if (null != uiItems && 0 < uiItems.Length)
                {
                    // The loop runs over slots, not data. With 5 slots and 3 rewards, slots 0 to 2
                    // are filled and 3 to 4 hidden; with 3 slots and 5 rewards, only the first 3
                    // rewards appear.
                    for (int i = 0; i < uiItems.Length; ++i)
                    {
                        // 보상 개수가 soruce ui 아이템 개수 보다 크면 셋팅하지 않는다.
                        if (lstData.Count <= i)
                        {
                            uiItems[i].SetActive(false);
                            continue;
                        }

                        SetRewardItemIcon(i, lstData[i]);
                    }
                }

                // Repositions again so the grid lays out the slots that were just activated.
                if(null != grid)
                    grid.Reposition();
            }
        }

        #endregion // API

        #region UI_FUNC
        
        private void Reset()
        {
            if (null != uiItems && 0 < uiItems.Length)
            {
                foreach (RewardItemIconUI item in uiItems)
                {
                    item.SetActive(false);
                }
            }

            if (null != grid)
                grid.Reposition();
        }

        // 보상 아이템 셋팅.
        private void SetRewardItemIcon(int index, Survival.RewardItemInfo itData)
        {
            if (uiItems.Length <= index)
                return;

            uiItems[index].SetActive(true);
            uiItems[index].Apply(itData);
        }

        private void SetStaticUI()
        {
            UIUtil.SetLabel(root, "LabelGx_RewardItemTopTitle", 917123);
            UIUtil.SetLabel(root, "LabelGx_EmptyDesc", 917126);
        }

        #endregion // UI_FUNC
    }
    #endregion //InnerClass
}

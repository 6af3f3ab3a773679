/*
 * Lobby panel for survival mode. It fills a ranking summary, a rank reward list and a next-step
 * button from the survival manager, and forwards its two button clicks to Action callbacks that
 * the owning scene assigns. Init must run before Apply so the child views and fixed labels are set
 * up. Apply can then be repeated whenever the manager's data changes.
 */
using UnityEngine;
using System;
using System.Collections.Generic;  // List


public class SurvivalLobbySceneUI : UIBase
{
    public Action onRankView;
    public Action onSelectScene;

    [SerializeField] private SurvivalMainRankUI uiSurRank = null;
	[SerializeField] private RankRewardGroupUI uiRankRewardGroup = null;
    [SerializeField] private UIButton button_NextStep = null;
    [SerializeField] private UILabel label_NextStep = null;

	public override void Init()
	{
		base.Init();

        if (null != uiSurRank)
        {
            uiSurRank.Init();
        }

        if (null != uiRankRewardGroup)
        {
            uiRankRewardGroup.Init();
            // The panel's fixed labels are set only inside this branch, so they stay unset when no
            // reward group is linked.
            SetStaticUI();
        }
    }

    public override void Clear()
    {
        base.Clear();
    }

    private void SetStaticUI()
    {
        UIUtil.SetLabel(transform, "LabelGx_TopDescTitle",  917114);
        UIUtil.SetLabel(transform, "LabelGx_DetailDesc",    917115);
        UIUtil.SetLabel(transform, "Label_RankTitleDesc",   917113);
    }
   
    /// <summary>
    /// Reads rankInfo twice and status once from the manager. Each setter skips its own part when
    /// that child view is not linked.
    /// </summary>
    public void Apply(SurvivalManager svMgr)
    {
        SetSurvivalRank(svMgr.rankInfo);
        SetRankRewardGroup(svMgr.rankInfo);
        SetNextButton(svMgr.status);
    }

    private void SetSurvivalRank(Survival.RankInfo svRankInfo)
    {
        if(null != uiSurRank)
        {
            uiSurRank.Apply(svRankInfo);
        }
    }

    private void SetRankRewardGroup(Survival.RankInfo svRankInfo)
    {
        if(null != uiRankRewardGroup)
        {
            uiRankRewardGroup.Apply(svRankInfo.rank);
        }
    }

    private void SetNextButton(Survival.eStatus type)
    {
        UIUtil.SetActive(button_NextStep, IsNextButtonActive(type));
        UIUtil.SetLabel(label_NextStep, GetNextStatusName(type));
    }

    /// <summary>
    /// Only the Team, Player, Order and Lineup statuses show the button. Any other status hides it,
    /// and GetNextStatusName gives "-" for that status.
    /// </summary>
    private bool IsNextButtonActive(Survival.eStatus type) 
    {
        switch (type) 
        {
        case Survival.eStatus.Team: case Survival.eStatus.Player: case Survival.eStatus.Order: case Survival.eStatus.Lineup:
            return true;

        default:
            return false;
        }
    }

    private string GetNextStatusName(Survival.eStatus type) 
    {
        switch (type) 
        {
        case Survival.eStatus.Team:     return Manage.Utility.GetString(917116);
        case Survival.eStatus.Player:   return Manage.Utility.GetString(917117);
        case Survival.eStatus.Order:    return Manage.Utility.GetString(917118);
        case Survival.eStatus.Lineup:   return Manage.Utility.GetString(917119);

        default:
            return "-";
        }
    }


    /// <summary>
    /// Plays the Ok sound on every click, then calls onSelectScene only when the scene has assigned
    /// it.
    /// </summary>
    public void OnClickSelectScene() 
    {
        AppSound.PlayUISound(UIEffectSound.Ok);
        if(null != onSelectScene)
        {
            onSelectScene();
        }
    }

    public void OnClickRankView()
    {
        AppSound.PlayUISound(UIEffectSound.Ok);
        if(null != onRankView)
        {
            onRankView();
        }
    }


    //--------------------------------------------------------------------------------
    [Serializable]
    public class RankRewardGroupUI
    {
        [SerializeField] private GameObject root = null;
        [SerializeField] private SurvivalRankRewardListUI uiRankRewardList = null;

        /// <summary>
        /// Prepares the embedded reward list with its title, empty-list text and a rank comparer
        /// before any Apply. The group's own labels are set even when no list is linked.
        /// </summary>
        public void Init()
        {
            if (null != uiRankRewardList)
            {
                uiRankRewardList.Init();
                uiRankRewardList.SetTitle(929528);
                uiRankRewardList.SetNullText(929755);
                uiRankRewardList.onSorting = this.Sorting;
            }


            SetStaticUI();
        }


        private void SetStaticUI()
        {
            UIUtil.SetLabel(root, "LabelGx_TopRankDesc",    917101);
            UIUtil.SetLabel(root, "LabelGx_TopRewardDesc",  917102);
            UIUtil.SetLabel(root, "LabelGx_TopTitle",       917113);
        }

        /// <summary>
        /// Redraws the reward list by calling its Apply, after Init has already assigned the
        /// comparer.
        /// </summary>
        public void Apply(int rankNo)
        {
            SetRankRewardList();
        }


        private void SetRankRewardList()
        {
            if(null != uiRankRewardList)
            {
                uiRankRewardList.Apply();
            }
        }

        /// <summary>
        /// Orders reward rows by rank through SurvivalRankRewardData.CompareByRank. Init assigns it
        /// to the list's onSorting.
        /// </summary>
        private int Sorting(SurvivalRankRewardData lsb, SurvivalRankRewardData rsb)
        {
            return SurvivalRankRewardData.CompareByRank(lsb, rsb);
        }
    }
}

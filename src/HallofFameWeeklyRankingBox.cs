/*
 * A popup that shows a finished weekly hall of fame ranking for one subtype. The Rank tab lists
 * entries and the Reward tab lists rewards by rank. Open activates the popup through MainUI,
 * stores the lineup callback and calls Refresh, while Init builds a fixed pool of twenty rows for
 * each grid and sets the static labels. Refresh reads the player's own rank and record from
 * HallofFameManager, looks up rewards in HOFWeeklyResultRewardTBL, shows one row for each list
 * entry after the first, and then re-applies the current tab. Clicking a rank row forwards the
 * user index and division to the stored callback.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

/// <summary>
/// 주간 결과 팝업 UI
/// </summary>
public class HallofFameWeeklyRankingBox : UIBase
{
    public enum Tab
    {
        Rank,
        Reward,
    }

    [SerializeField]
    UILabel label_Title;

    [SerializeField]
    UILabel label_myRank;
    [SerializeField]
    UILabel label_myRecord;
    [SerializeField]
    UILabel label_myReward;
    [SerializeField]
    GameObjectPool pool_rank;

    [SerializeField]
    UITexture texutre_reward; 

    [SerializeField]
    UILabel[] label;
    [SerializeField]
    UIScrollView Scroll_rank;
    [SerializeField]
    UIGrid Grid_rank;
        
    /// <summary>
    /// The enum default makes the popup open on Rank. Because Refresh re-applies currTab, the last
    /// chosen tab is kept when the popup is opened again.
    /// </summary>
    Tab currTab;
    int CurrentSubType;

    [SerializeField]
    UIToggle[] toggle_Tab;

    [SerializeField]
    GameObject RankingGroup;
    [SerializeField]
    GameObject RewardGroup;
    [SerializeField]
    GameObject EmptyGroup;

    [SerializeField]
    UIScrollView Scroll_reward;
    [SerializeField]
    UIGrid Grid_reward;
    [SerializeField]
    GameObjectPool pool_reward;

    Action<int, byte> onLineupView;

    static public void Open(int subtype, List<HallofFameRankingData> list, Action<int, byte> onLineUp)
    {
        HallofFameWeeklyRankingBox inst = MainUI.ActiveUI<HallofFameWeeklyRankingBox>(UI.HallofFameWeeklyRankingBoxUI, new UIResc("Mission/HallofFameWeeklyRankingBoxUI"), _active: true);
        if (null != inst)
        {
            inst.onLineupView = onLineUp;
            inst.Refresh(subtype, list);
        }
    }


    public override void Init()
    {
        base.Init();

        // Twenty rows are made per grid and Refresh only shows or hides them, so at most list
        // entries 1 to 20 can appear.
        for (int i = 0; i < 20; i++)
        {
            GameObject go = pool_rank.AddChild(Grid_rank.gameObject);
            HallofFameRankingBoxItem item = go.GetComponent<HallofFameRankingBoxItem>();
            // Every rank row reports clicks to OnClickLineupView, which forwards them to the
            // callback passed to Open.
            item.onClick = OnClickLineupView;
            
        }

        for (int i = 0; i < 20; i++)
        {
            GameObject go = pool_reward.AddChild(Grid_reward.gameObject);
        }
       
        
        UIUtil.SetLabel(label[0], 954013); // 상위 7위  보상
        UIUtil.SetLabel(label[1], 954014);  // 8 ~ 31위 보상
        UIUtil.SetLabel(label[2], 954007);  //내 순위
        UIUtil.SetLabel(label[3], 954015);  // 기록
        UIUtil.SetLabel(label[4], 954016);  // 보상
        UIUtil.SetLabel(label[5], 954017);  // 순위
        UIUtil.SetLabel(label[6], 954016);  // 보상
        UIUtil.SetLabel(label[7], 954018);  // 닫기
        UIUtil.SetLabel(label[8], 900081);  // 닫기
        UIUtil.SetLabel(label[9], 954007);  // 내 순위
        UIUtil.SetLabel(label[10], 954019);  // 보상
        UIUtil.SetLabel(label[11], 954026); // 화면 애니메이션

    
        Scroll_rank.ResetPosition();
        Grid_rank.Reposition();

        Scroll_reward.ResetPosition();
        Grid_reward.Reposition();
    }


    public override void Clear()
    {
        base.Clear();
    }


    // 뒤로가기 버튼
    public override bool Shuts()
    {
        OnClick_Close();
        return true;
    }

    void Refresh(int subtype, List<HallofFameRankingData> list)
    {
        CurrentSubType = subtype;

        HallofFameData hofData = Singleton<HallofFameManager>.Inst.GetData(subtype);
        // myRank[0] is the player's own rank, and 0 means the player did not take part. The reward
        // is looked up for that rank value in both cases.
        int reward = HOFWeeklyResultRewardTBL.GetReward(hofData.Data.Type, hofData.myRank[0]);

        UIUtil.SetLabel(label_Title, Manage.Utility.GetStringFormat(954012, Manage.Utility.GetString(hofData.Data.NameExStringID)));  // 2024년 10월 4주차 {0}

        // 순위기록
        if (hofData.myRank[0] == 0)
        {
            UIUtil.SetLabel(label_myRank, 954020);  // 미참여
            UIUtil.SetLabel(label_myRecord, " - ");

            label_myRank.fontSize = 20;
        }
        else
        {
            UIUtil.SetLabel(label_myRank, Manage.Utility.GetMoneyText(hofData.myRank[0]));
            UIUtil.SetLabel(label_myRecord, Manage.Utility.GetMoneyText(hofData.myRecord[0]));
            label_myRank.fontSize = 30;
        }
        
        UIUtil.SetLabel(label_myReward, Manage.Utility.GetMoneyText(reward));

        UIUtil.SetTexture(texutre_reward, Manage.Utility.GetItemIcon("Gold_6"));
        for (int i = 0; i < Grid_rank.transform.childCount; ++i)
        {
            // Entry 0 is skipped because row i shows list[i + 1]. A list of 5 entries fills rows 0
            // to 3 and hides the rest.
            if (list.Count > i + 1)
            {

                Grid_rank.GetChild(i).GetComponent<HallofFameRankingBoxItem>().Refresh(list[i + 1], i);
                Grid_rank.GetChild(i).gameObject.SetActive(true);
            }
            else
            {
                Grid_rank.GetChild(i).gameObject.SetActive(false);
            }
        }

        // With one entry or none there are no rows to show, so the empty notice is displayed
        // instead.
        if (list.Count <= 1)
        {
            EmptyGroup.SetActive(true);
        }
        else
        {
            EmptyGroup.SetActive(false);
        }

        Scroll_rank.ResetPosition();
        Grid_rank.Reposition();

        //보상 List
        
        for (int i = 0; i < Grid_reward.transform.childCount; ++i)
        {
            // Reward row i shows the reward for rank i + 1. It is visible only while the ranking
            // list has an entry at i + 1, so the reward rows match the rank rows in count.
            reward = HOFWeeklyResultRewardTBL.GetReward(hofData.Data.Type, i + 1);
            if (list.Count > i + 1)
            {

                Grid_reward.GetChild(i).GetComponent<HallofFameRankingBoxRewardItem>().Refresh(reward, i + 1, hofData.myRank[0]);
                Grid_reward.GetChild(i).gameObject.SetActive(true);
            }
            else
            {
                Grid_reward.GetChild(i).gameObject.SetActive(false);
            }
        }

        Scroll_reward.ResetPosition();
        Grid_reward.Reposition();

        // Re-applies the remembered tab, which also plays the select sound on every refresh.
        SetToggleUI(currTab);
    }

    void SetToggleUI(Tab tab)
    {
        AppSound.PlayUISound(UIEffectSound.MenuSelect);

        // currTab changes only when a toggle exists for the tab, but the group switch below runs
        // either way.
        if (null != toggle_Tab[(int)tab])
        {
            currTab = tab;
            toggle_Tab[(int)tab].value = true;
        }

        SetActiveGroup(tab);
    }


    void SetActiveGroup(Tab tab)
    {
        // Both groups are hidden first, so at most one is visible after the switch.
        UIUtil.SetActive(RankingGroup, false);
        UIUtil.SetActive(RewardGroup, false);

        switch (tab)
        {
            case Tab.Rank:
                UIUtil.SetActive(RankingGroup, true);
                break;

            case Tab.Reward:
                UIUtil.SetActive(RewardGroup, true);
                break;

        }
    }

    public void OnClick_Close()
    {
        AppSound.PlayUISound(UIEffectSound.Cancel);
        SetActive(false);
    }


    public void OnClick_Ok()
    {
        AppSound.PlayUISound(UIEffectSound.Ok);
        SetActive(false);
    }


    public void OnClickRankTab()
    {
        SetToggleUI(Tab.Rank);
    }

    public void OnClickRewardTab()
    {
        SetToggleUI(Tab.Reward);
    }

    public void OnClickLineupView(int userIndex, byte divisionNo)
    {
        AppSound.PlayUISound(UIEffectSound.MenuSelect);

        // 덱 보기
        if (onLineupView != null)
            onLineupView(userIndex, divisionNo);
    }


}

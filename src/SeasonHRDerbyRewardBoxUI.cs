/*
 * Popup that lists derby rewards for the current season level. It has a fixed set of round-result
 * frames and a scrolling list of home-run-count steps. Open activates the popup and Apply fills
 * both parts. Init sets the titles and creates an object pool on this popup's game object. The
 * count list is rebuilt from that pool on each Apply. OnClose or Shuts hides the popup.
 */
using UnityEngine;
using System.Collections.Generic;

using Manage;

/// \ingroup ui, season[box, common, season]
/// \class <SeasonHRDerbyRewardBoxUI>
/// \date 2016/09/26
/// \caption <Box Reward UI    />
/// \details <Reward Item UIs in this UI>
public class SeasonHRDerbyRewardBoxUI : UIBase
{
  //--[ui tamplate]-------------------------------
  [SerializeField] private Unit.StringUIs unit_strings;
  [SerializeField] private RoundRewardUIs                   frame_rounds;
  [SerializeField] private CountRewardUIs frame_counts;

  #region [static public]
  public static SeasonHRDerbyRewardBoxUI Open()
  {
    SeasonHRDerbyRewardBoxUI ui = MainUI.ActiveUI<SeasonHRDerbyRewardBoxUI>(UI.SeasonHRDerbyRewardBoxUI, new UIResc("Season/SeasonHRDerbyRewardBoxUI"));
    if (ui != null)
    {
      ui.Apply();
    }

    return ui;
  }
  #endregion

  //  Singleton : SeasonManager
  private SeasonManager seasonMgr { get { return Singleton<SeasonManager>.Inst; } }

  #region override implements
  public override void Init()
  {
    base.Init();

    //  title
    SmallBoxBaseFrameUI smallBox = base.GetComponent<SmallBoxBaseFrameUI>();
    if(null != smallBox)
      smallBox.SetTitleString(911723);

    //  
    unit_strings.Apply(0, 911724);

    //  child
    frame_rounds.Init();
    frame_counts.Init(base.gameObject);
  }

  public override void Clear()
  {
    frame_rounds.Clear();
    frame_counts.Clear();

    base.Clear();
  }

  public override bool Shuts()
  {
    OnClose();
    return true;
  }

  #endregion

  //--[ ctrl func ]--
  public void OnClose()
  {
    AppSound.PlayUISound(UIEffectSound.Cancel);

    SetActive(false);
  }

  public void Apply()
  {
    //  round
    frame_rounds.ApplyReward(seasonMgr.seasonLevel);

    //  count
    frame_counts.ApplyReward(seasonMgr.seasonLevel);
  }

  [System.Serializable]
  public class RoundRewardUIs
  {
    //  readonly variant
    [SerializeField] private MatchRewardViewFrameUI[]      frame_rewards;

    #region [public]
    //--[ui manage process]------------------
    public void Init()
    {
      // Frames 0, 1 and 2 get the titles 911725, 911726 and 911727. Any further frame keeps
      // resultId 0.
      for(int i = 0; i < frame_rewards.Length; i++)
      {
        int resultId = 0;
        switch(i)
        {
          case 0:
            resultId = 911725;
            break;
          case 1:
            resultId = 911726;
            break;
          case 2:
            resultId = 911727;
            break;
        }

        if(null != frame_rewards[i])
        {
          frame_rewards[i].SetTitle(resultId);
        }
      }
    }

    public void Clear()
    {
    }


    public void ApplyReward(int level)
    {
      //  data init
      SeasonHomerunResultRewards rewardList = SeasonHomerunResultRewardTBL.GetData(level);
      // With no table for the level, the frames keep whatever values they had before.
      if (rewardList == null)
        return;

      //  
		  for(int i = 0; i < frame_rewards.Length; i++)
      {
        int resultround = 0;
        // Frame order is reversed against round number: frame 0 shows round 3 and frame 2 shows
        // round 1. Any extra frame asks for round 0.
        switch(i)
        {
          case 0:
            resultround = 3;
            break;
          case 1:
            resultround = 2;
            break;
          case 2:
            resultround = 1;
            break;
        }

        MatchRewardViewFrameUI frameui = frame_rewards[i];
        if(null != frameui)
        {
          ItemUnit itemUnit = rewardList.GetRoundReward(resultround);
          // Round frames use the large icon size, while count slots below use the small one.
          frameui.SetItemIcon(itemUnit, new UIResc(AppResc.uiItemIcon128));
          frameui.SetItemValue(itemUnit);
        }

      }
    }
    #endregion

  }

  [System.Serializable]
  public class CountRewardUIs
  {
    //--[ui variant]-------------

    [SerializeField]
    private UILabel label_title;

    [SerializeField]
    private UIScrollView sv_slots;

    [SerializeField]
    private UIGrid grid_slots;

    [SerializeField]
    private UIBase prefab_object;

    //--[object pool]------------
    private GameObjectPool goPool;

    //---------------------------------------------------------------------
    public void Init(GameObject go)
    {
      UIUtil.SetLabel(label_title, 911728);

      // The pool is built from prefab_object and attached to the popup's own game object.
      goPool = GameObjectPool.MakeComponent(go, UIManager.LoadOBJ(new UIResc(prefab_object)), 5, 2);
    }

    public void Clear()
    {
    }

    public void ApplyReward(int level)
    {
      // Returns the previous slots to the pool first, so repeated Apply calls do not stack rows.
      ClearPool();

      //
      SeasonHomerunNumberRewards rewardList = SeasonHomerunNumberRewardTBL.GetData(level);
      if (rewardList == null)
        return;

      //
      foreach (SeasonHomerunNumberRewards.RewardStep step in rewardList.rewards)
      {
        // Takes one pooled slot per reward step, parented under the grid.
        GameObject go = goPool.AddChild(grid_slots.gameObject);
        if (go != null)
        {
          MatchRewardViewFrameUI item = go.GetComponent<MatchRewardViewFrameUI>();
          if (item != null)
          {
            ItemUnit unit = new ItemUnit(step.itemID, step.itemValue);
            item.Init();
            // The title is formatted with the step's home run threshold.
            item.SetTitle(Utility.GetStringFormat(911729, step.number));
            item.SetItemIcon(unit, new UIResc(AppResc.uiItemIcon64));
            item.SetItemValue(unit);
          }
        }

        // Repositions after each slot, so the grid is laid out even if a later slot fails.
        grid_slots.Reposition();
      }
      // Scrolls back to the start after the list is rebuilt.
      sv_slots.ResetPosition();
    }


    /// <summary>
    /// The grid is flagged for repositioning only when the pool actually removed children.
    /// </summary>
    private void ClearPool()
    {
      //  get to pool self and child items
      if (goPool.Remove(grid_slots.gameObject))
      {
        //  reposition direct
        grid_slots.repositionNow = true;
      }
    }
  }
}

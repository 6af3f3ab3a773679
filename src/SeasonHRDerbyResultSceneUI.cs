/*
 * Full-screen panel for the derby result. TitleGroup builds a MatchTopTitleUI showing the
 * difficulty's game count and name. RewardGroup shows the reward for the final round reached and
 * for the home run count, both looked up by season level. Init must run before Apply, because Init
 * creates the title child and sets the static labels. OnAction forwards to onAction, which the
 * result scene wires to its next-page step.
 */
using UnityEngine;
using System.Collections.Generic;

using Manage;

/// \ingroup ui, season
/// \class <SeasonHRDerbyResultSceneUI>
/// \date 2016/09/26
/// \caption <UI - season record gambling   />
/// \details <default base panel ui>
public class SeasonHRDerbyResultSceneUI : UIBase
{
  //--[ui template]--------------------------
  [SerializeField] private Unit.StringUIs                   unit_strings;
  [SerializeField] private TitleGroup                       group_title;
  [SerializeField] private RewardGroup                      group_reward;
  //---------------------------------------------------------------------------------------------
  public dgOnUIEvent                 onAction;

  #region override

  //  ui init
  public override void Init()
  {
    base.Init();

    unit_strings.Apply(0, 911718);
    unit_strings.Apply(1, 911717);

    group_title.Init();
    group_reward.Init();
  }

  //  ui clear
  public override void Clear()
  {
    group_title.Clear();
    group_reward.Clear();

    base.Clear();
  }

  #endregion

  #region local function

  public void Apply(SeasonManager sMgr)
  {
    group_title.ApplyTitle(sMgr);
    group_reward.ApplyReward(sMgr);
  }

  public void OnAction()
  {
    if (onAction != null)
    {
      onAction();
    }
  }
  #endregion

  //---------------------------------------------------------
  [System.Serializable]
  public class TitleGroup
  {
    [SerializeField] private GameObject                     root_object;
    [SerializeField] private MatchTopTitleUI                prefab_object;

    //  properties
        //  [ui object]
    public MatchTopTitleUI                 uiObject        { get; private set; }
    /// <summary>
    /// True once Init has created the title child.
    /// </summary>
    public bool                            isValid         { get { return (null != uiObject) ? true : false; } }

    #region [public]
    //--[ui manage process]------------------
    public void Init()
    {
      // With no root object, uiObject stays null and ApplyTitle returns without doing anything.
      if(null != root_object)
        uiObject = UIBase.MakeUI<MatchTopTitleUI>(root_object, new UIResc("Match/MatchTopTitleUI", prefab_object));
    }

    public void Clear()
    {
      if(null != uiObject)
      {
        uiObject.Clear();
        uiObject = null;
      }
    }

    public void ApplyTitle(SeasonManager sMgr)
    {
      if(null == uiObject)
        return;

      SeasonSettingDifficult difficult = Season.Utility.GetSeasonDifficultData(sMgr.seasonLevel);
      // An unknown season level leaves the title unset.
      if(difficult == null)
        return;

      uiObject.ApplyMainTitle(Utility.GetString(911716));

      uiObject.ApplySubTitle(
        Utility.GetStringFormat(911142, difficult.gameCount),
        Utility.GetStringFormat(911036, Utility.GetString(difficult.nameStringID) )
        );

    }
    #endregion

  }

  [System.Serializable]
  public class RewardGroup
  {
    [SerializeField] private UILabel                        label_title;
    [SerializeField] private UILabel                        label_count;
    [SerializeField] private UILabel                        label_deco;
    [SerializeField] private MatchRewardViewFrameUI         frame_result;
    [SerializeField] private MatchRewardViewFrameUI         frame_count;
    #region [public]
    //--[ui manage process]------------------
    public void Init()
    {
      UIUtil.SetLabel(label_title, 911719, CustomColor.Color_09);
      UIUtil.SetLabel(label_deco, 911722, CustomColor.Color_20);

      if(null != frame_result)
        frame_result.SetTitle(911720);
      if(null != frame_count)
        frame_count.SetTitle(911721);
    }

    public void Clear()
    {
    }


    public void ApplyReward(SeasonManager sMgr)
    {
      //  round
      SetResultTitle(sMgr.hrDerbyMgr.info.resultRound);
      // The round reward uses the same resultRound as the title above.
      SetResultReward(sMgr);

      //  homerun
      SetHRCountReward(sMgr);
    }

    #endregion

    private void SetResultTitle(int resultRound)
    {
      int TitleID = 0;
      // Rounds 4 and 3 share a title, 2 and 1 have their own, and every other value uses the
      // default.
      switch(resultRound)
      {
        case 4:
          TitleID = 911725;
          break;
        case 3:
          TitleID = 911725;
          break;
        case 2:
          TitleID = 911726;
          break;
        case 1:
          TitleID = 911731;
          break;
        default:
          TitleID = 911730;
          break;
      }
      frame_result.SetTitle(TitleID);
    }

    private void SetResultReward(SeasonManager sMgr)
    {
      if(null != frame_result)
      {
        // Stays as a default ItemUnit when there is no table or no round reward. Its itemID is
        // then checked below.
        ItemUnit reward = new ItemUnit();
        //  데이터 가져오기
        SeasonHomerunResultRewards rewards = SeasonHomerunResultRewardTBL.GetData(sMgr.seasonLevel);
        if(rewards != null)
        {
          //  난이도에 맞춰 게임결과 가져오기
          reward = rewards.GetRoundReward(sMgr.hrDerbyMgr.info.resultRound);
        }

        //  출력
        if(reward.itemID <= 0) // 꽝
        {
          // An itemID of zero or less shows the no-reward string instead of an item.
          frame_result.SetItemValue(911163);
        }
        else
        {
          frame_result.SetItemValue(reward);
        }
      }
    }

    private void SetHRCountReward(SeasonManager sMgr)
    {
      //  홈런개수
      int homerunCount = sMgr.hrDerbyMgr.info.homerunCount;
      // The raw home run count is shown even when it earns no reward.
      UIUtil.SetLabel(label_count, homerunCount.ToString(), CustomColor.Color_20);

      //  보상
      if(null != frame_count)
      {
        // Stays null unless GetRewards fills it. Null or empty shows the no-reward string.
        List<ItemUnit> rewards = null;
        //  데이터 가져오기
        SeasonHomerunNumberRewards rewardList = SeasonHomerunNumberRewardTBL.GetData(sMgr.seasonLevel);
        if(rewardList != null)
        {
          rewardList.GetRewards(homerunCount, ref rewards);
        }
        
        //  출력
        if(rewards == null || rewards.Count <= 0) // 꽝
        {
          frame_count.SetItemValue(911163);
        }
        else
        {
          frame_count.SetItemValue(rewards);
        }
      }
    }

  }
}

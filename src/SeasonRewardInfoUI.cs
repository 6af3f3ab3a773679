/*
 * Fills the right-hand info panel of the season creation screen for one difficulty. The panel
 * holds the create button with its price or free label, a description with the overall rating, a
 * background and effects, the pennant race reward, the post-season reward items and, for event
 * seasons, a date line. Apply stores the create info and fills each part from the difficulty table
 * row. SetDateGroup is also called once per second from outside, which keeps the event countdowns
 * and the create button's enabled state current.
 */
using UnityEngine;
using Manage;

//시즌 생성 화면의 오른쪽 정보 창 UI
public class SeasonRewardInfoUI : UIBase
{
    //over all Reward
    [SerializeField] UILabel label_PennantRaceTitle = null;
    [SerializeField] UILabel label_PennantRaceReward = null;

    //post season reward
    [SerializeField] UILabel label_PostSeasonTitle = null;

    [SerializeField] GameObject goPostSeasonRewardItemGroup = null;
    [SerializeField] Unit.ItemUnitUX[] uxPostSeasonRewardItems = null;

    [SerializeField] GameObject goPostSeasonRewardEmptyGroup = null;
    [SerializeField] UILabel label_RewardEmptyDesc = null;

    /// <summary>
    /// 시즌 내용 정보
    /// </summary>
    [SerializeField] UISprite sprite_DescBG = null;
    [SerializeField] UILabel label_Title = null;
    [SerializeField] UILabel label_Desc = null;
    [SerializeField] UILabel label_Date = null;
    [SerializeField] UILabel label_Ovr = null;
    [SerializeField] UILabel label_Overall = null;

    /// <summary>
    /// Number of post-season reward slots that are filled; uxPostSeasonRewardItems needs at least
    /// this many entries.
    /// </summary>
    enum Count
    {
        Reward = 3
    }

    //default
    [SerializeField] UILabel label_SeasonRewardTitle = null;
    [SerializeField] UIButton button_Create = null;

    // event Season
    [SerializeField] GameObject go_CreatePayed = null;
    [SerializeField] UILabel label_Free_Title = null;
    [SerializeField] UILabel label_Payed_Title = null;
    [SerializeField] UISprite sprite_Payed_Icon = null;
    [SerializeField] UILabel label_Payed_Amount = null;

    // event bg
    [SerializeField] GameObject[] goEffectEvent;

    /// <summary>
    /// The create info last passed to Apply; SetDateGroup does nothing until it is set.
    /// </summary>
    Season.CreateBaseInfo cInfo = null;

    #region Basic Function
    public override void Init()
    {
        base.Init();

        UIUtil.SetLabel(label_PennantRaceTitle, 911002, null);
        UIUtil.SetLabel(label_PostSeasonTitle, 911003, null);
        UIUtil.SetLabel(label_RewardEmptyDesc, 911135, null);

        UIUtil.SetLabel(label_SeasonRewardTitle, 911247, null);
        UIUtil.SetLabel(label_Ovr, 911230, null);
        UIUtil.SetButton(button_Create, true, 911005, null);

        // Every reward slot is initialised with the 64-size item unit resource and the shared item
        // tooltip.
        for (int i = 0; i < uxPostSeasonRewardItems.Length; ++i)
        {            
            uxPostSeasonRewardItems[i].Init(new UIResc(AppResc.uiItemUnit64R), Singleton<ItemToolTip>.Inst);
        }
    }

    public override void Clear()
    {
        base.Clear();
    }
    #endregion

    /// <summary>
    /// The create button starts out disabled. For event seasons SeasonCreateButton then sets it
    /// from isEnableStart, while normal seasons go through UIUtil.SetButton with true. Without a
    /// difficulty row, the other parts of the panel are not refilled and the button stays disabled.
    /// </summary>
    public void Apply(Season.CreateBaseInfo i)
    {
        button_Create.isEnabled = false;

        cInfo = i;
        SeasonSettingDifficult info = Season.Utility.GetSeasonDifficultData(i.difficult);

        if (info != null)
        {            
            SeasonCreateButton(info, i);
            SeasonDescGroup(info);
            SetPennantRaceRewardGroup(info);
            PostSeasonRewardGroup(info);

            SetDateGroup();
        }
        else
        {
            button_Create.isEnabled = false;
        }
    }

    /// <summary>
    /// The parameter cInfo shadows the field of the same name. For event seasons, a first-free flag
    /// shows the free label instead of the price. Otherwise the title depends on whether a play
    /// limit exists and whether the season has been played, and both title and amount take one
    /// color ID when start is allowed and another when it is not.
    /// </summary>
    void SeasonCreateButton(SeasonSettingDifficult info, Season.CreateBaseInfo cInfo)
    {
        if (cInfo.isEventSeason == false)
        {
            UIUtil.SetActive(go_CreatePayed, false);
            UIUtil.SetActive(label_Free_Title, true);
            UIUtil.SetButton(button_Create, true, 911005, null);
        }
        else
        {
            button_Create.isEnabled = cInfo.isEnableStart;

            Season.CreateEventInfo evtInfo = cInfo as Season.CreateEventInfo;
            if (evtInfo.isFreeFirst > 0)
            {
                UIUtil.SetActive(label_Free_Title, true);
                UIUtil.SetLabel(label_Free_Title, 911231);
                UIUtil.SetActive(go_CreatePayed, false);
            }
            else
            {
                UIUtil.SetActive(label_Free_Title, false);
                UIUtil.SetActive(go_CreatePayed, true);
                
                if ( evtInfo.playLimitCount > 0 )
                {
                    if (evtInfo.playCount > 0)
                        UIUtil.SetLabel(label_Payed_Title, Utility.GetStringFormat(911232, evtInfo.playCount, evtInfo.playLimitCount), ContentsColorTBL.GetColor(cInfo.isEnableStart == true ? 7 : 4));
                    else
                        UIUtil.SetLabel(label_Payed_Title, Utility.GetStringFormat(911233, evtInfo.playCount, evtInfo.playLimitCount), ContentsColorTBL.GetColor(cInfo.isEnableStart == true ? 7 : 4));
                }
                else
                {
                    if (evtInfo.playCount > 0)
                        UIUtil.SetLabel(label_Payed_Title, 911242, ContentsColorTBL.GetColor(cInfo.isEnableStart == true ? 7 : 4));
                    else
                        UIUtil.SetLabel(label_Payed_Title, 911243, ContentsColorTBL.GetColor(cInfo.isEnableStart == true ? 7 : 4));
                }

                UIUtil.SetLabel(label_Payed_Amount, Utility.GetMoneyText(evtInfo.payAmount, false), ContentsColorTBL.GetColor(cInfo.isEnableStart == true ? 7 : 4));
                UIUtil.SetActive(sprite_Payed_Icon, true);   

                // Pay types 0 and 1 each have their own icon sprite; any other type hides the
                // icon.
                switch (evtInfo.payType)
                {
                    case 0:
                        UIUtil.SetSprite(sprite_Payed_Icon, "CASH_GOLD_008");
                        break;
                    case 1:
                        UIUtil.SetSprite(sprite_Payed_Icon, "CASH_GOLD_007");
                        break;
                    default:
                        UIUtil.SetActive(sprite_Payed_Icon, false);
                        break;
                }
            }            
        }
    }

    /// <summary>
    /// The date line is shown only for event seasons, and each call re-applies isEnableStart to the
    /// create button. When start is not allowed, an expired limit timer shows the closed message;
    /// otherwise the line shows a countdown to srtTimer, or a play-count message once
    /// isPlayCountOver is set. When start is allowed, it shows both the limit timer and the end
    /// timer.
    /// </summary>
    public void SetDateGroup()
    {        
        if (cInfo == null)
            return;

        UIUtil.SetActive(label_Date, cInfo.isEventSeason);
       
        if(cInfo.isEventSeason == true)
        {
            button_Create.isEnabled = cInfo.isEnableStart;
            
            if (!cInfo.isEnableStart)
            {
                //n초후 개장
                if (cInfo.srtLimitTimer.isExpire)
                {
                    // 이벤트 마감
                    UIUtil.SetLabel(label_Date, 911245);
                }
                else
                {
                    if(!cInfo.isPlayCountOver)
                        UIUtil.SetLabel(label_Date, Utility.GetStringFormat(911234, Utility.ToExpireTimerStringStyle2(ref cInfo.srtTimer)));
                    else
                        UIUtil.SetLabel(label_Date, 911246);
                }  
            }
            else
            {
                UIUtil.SetLabel(label_Date, Utility.GetStringFormat(911244, Utility.ToExpireTimerStringStyle2(ref cInfo.srtLimitTimer), Utility.ToExpireTimerStringStyle2(ref cInfo.endTimer)));
            }  
        }
    }
    
    /// <summary>
    /// The overall rating is set and colored only when a TeamOVRShow row exists for it. As in the
    /// list rows, difficulty_BG_no picks the sprite and the one matching effect object.
    /// </summary>
    void SeasonDescGroup(SeasonSettingDifficult info)
    {
        //시즌 설명
        UIUtil.SetLabel(label_Title, info.nameStringID);
        UIUtil.SetLabel(label_Desc, info.descStringID2);        

        TeamOVRShowData tblData = TeamOVRShowTBL.GetData(info.overall);
        if (tblData != null)
        {
            UIUtil.SetLabel(label_Overall, info.overall.ToString(), ContentsColorTBL.GetColor(tblData.colorID));
        }

        UIUtil.SetSprite(sprite_DescBG, string.Format("E_SEASON_L_BG_00{0}", info.difficult_BG_no));

        for (int i = 0; i < goEffectEvent.Length; i++)
        {
            UIUtil.SetActive(goEffectEvent[i], (i + 1) == info.difficult_BG_no);
        }
    }

    /// <summary>
    /// The reward is the difficulty's rate multiplied by the reward point for rank 1, truncated to
    /// an int. A rate of 1.5 with 200 points shows "x 300", while 1.25 with 7 points gives 8.75,
    /// which is shown as 8.
    /// </summary>
    void SetPennantRaceRewardGroup(SeasonSettingDifficult info)
    {
        int pennantRaceReward = 0;

        double rate = info.rewardRate;
        int Sgrade = Season.Utility.GetTeamRankRewardPoint(cInfo.isEventSeason, 1);
        
        pennantRaceReward =(int) (rate * Sgrade);

        UIUtil.SetLabel(label_PennantRaceReward, string.Format("x {0}",Utility.GetMoneyText(pennantRaceReward, false)));
    }

    /// <summary>
    /// Post-season rewards are looked up only for difficulties that have a post-season; missing
    /// data or zero rewards shows the empty group instead. Otherwise slots 0 to 2 are filled from
    /// reward indices 0 to 2.
    /// </summary>
    void PostSeasonRewardGroup(SeasonSettingDifficult info)
    {
        SeasonPostSeasonRewardData data = info.isHasPostSeason ? Season.Utility.GetPostSeasonRewardData(SeasonSeries.PostSeason_S, true, info.difficult) : null;

        if (data == null || data.GetRewardCount() == 0)
        {
            UIUtil.SetActive(goPostSeasonRewardItemGroup, false);
            UIUtil.SetActive(goPostSeasonRewardEmptyGroup, true);            
        }
        else
        {
            UIUtil.SetActive(goPostSeasonRewardEmptyGroup, false);
            UIUtil.SetActive(goPostSeasonRewardItemGroup, true);    
            ItemUnit item;

            for (int i = 0; i < (int)Count.Reward; i++)
            {
                data.GetRewardItem(i, out item);

                uxPostSeasonRewardItems[i].Apply(item);
            }
        }
    }

}

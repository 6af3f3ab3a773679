/*
 * Shows the Home Run Derby state panel: Init sets fixed title and button text, and Apply fills the
 * emblem, the winner reward for the season level and the event timer. The reward frame's info
 * button opens the derby reward box. While an event season is running, ApplyEvent re-arms a
 * one-second coroutine that updates the remaining time. After expiry it fires onSeasonExitTimeEnd
 * one time, on the seventh expired tick.
 */
using UnityEngine;
using System.Collections;
using Season.App;

public class SeasonHomerunDerbyStateUI : UIBase, SeasonStateInfoUI.IAction
{
    public dgOnUIEvent onSeasonExitTimeEnd;

    [SerializeField]
    private UILabel label_SeasonTitle;
    [SerializeField]
    private UILabel label_ButtonName;
    [SerializeField]
    private UISprite sprite_Emblem;
    [SerializeField]
    private MatchRewardViewFrameUI frame_Reward;
    [SerializeField]
    private GameObject goEventTimer;
    [SerializeField]
    private UILabel lable_EventTimer;

    /// <summary>
    /// Counts the ticks seen after the season expired; it decides when onSeasonExitTimeEnd is
    /// fired.
    /// </summary>
    private int expireCount = 0;

    private SeasonManager seasonMgr { get { return Singleton<SeasonManager>.Inst; } }

    public override void Init()
    {
        base.Init();

        UIUtil.SetLabel( label_SeasonTitle, 911703 );   // 홈런 더비!
        UIUtil.SetLabel( label_ButtonName, 911704 );    // 경기 시작
    }

    public override void Clear()
    {
        base.Clear();
    }

    public void Apply()
    {
        SetEventEmblem();
        SetRewardInfo();
        ApplyEvent();
    }

    public void Refresh()
    {
    }

    private void SetEventEmblem()
    {
        if( Manage.Utility.SetEventEmblemAtlas( sprite_Emblem, "EVENT_EMBLEM_256" ) == false )
        {
            UIUtil.SetActive( sprite_Emblem, false );
        }
    }

    private void SetRewardInfo()
    {
        // Stays an empty ItemUnit when the table has no entry for this level, and the frame is
        // still filled with that empty item.
        ItemUnit info = new ItemUnit();

        SeasonHomerunResultRewards HR_reward = SeasonHomerunResultRewardTBL.GetData( seasonMgr.seasonLevel );
        if( HR_reward != null )
        {
            info = HR_reward.GetWinnerReward();
        }

        if( null != frame_Reward )
        {
            frame_Reward.SetTitle( 911705 );    // 홈런더비 개인 보상
            frame_Reward.SetItemIcon( info, new UIResc( AppResc.uiItemIcon64 ), null );
            frame_Reward.SetItemValue( info.itemID, info.itemCount );
            // The info button is enabled here and wired to the reward box.
            frame_Reward.SetActiveBtnInfo( true, OnOpenHRDerbyRewardBox );      // 보상 박스 보기
        }
    }

    private void OnOpenHRDerbyRewardBox()
    {
        SeasonHRDerbyRewardBoxUI.Open();
    }


    IEnumerator doUpdateTimer( float fSecond )
    {
        yield return new WaitForSeconds( fSecond );
        ApplyEvent();
    }

    void ApplyEvent()
    {
        UIUtil.SetActive( goEventTimer, seasonMgr.seasonInfo.isEventSeason );
        if( !seasonMgr.seasonInfo.isEventSeason )
        {
            return;
        }

        if( !seasonMgr.seasonInfo.isExpireSeason )
        {
            UIUtil.SetLabel( lable_EventTimer, Manage.Utility.GetStringFormat( 911228, seasonMgr.seasonInfo.remainTime ) );
            StartCoroutine( doUpdateTimer( 1.0f ) );
        }
        else
        {
            UIUtil.SetLabel( lable_EventTimer, 911227 );
            // The old value is compared, so 0 to 5 re-arm the timer and the seventh expired tick
            // calls the callback. The callback is then cleared and no further tick is started.
            if( expireCount++ > 5 )
            {
                if( onSeasonExitTimeEnd != null )
                {
                    onSeasonExitTimeEnd();
                    onSeasonExitTimeEnd = null;
                }
            }
            else
            {
                StartCoroutine( doUpdateTimer( 1.0f ) );
            }
        }
    }
}

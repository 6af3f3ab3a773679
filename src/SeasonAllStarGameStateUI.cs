/*
 * Shows the All-Star game state panel: Init sets fixed title and button text, and Apply fills the
 * play button, emblem, personal reward and event timer from the SeasonManager singleton. While an
 * event season is running, ApplyEvent re-arms itself through a one-second coroutine so the
 * remaining-time label stays current. Once the season has expired, it keeps ticking a few more
 * times and then fires onSeasonExitTimeEnd one time.
 */
using UnityEngine;
using System.Collections;
using Season.App;

public class SeasonAllStarGameStateUI : UIBase, SeasonStateInfoUI.IAction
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

        UIUtil.SetLabel( label_SeasonTitle, 911801 );   // 포스트시즌 시작
        UIUtil.SetLabel( label_ButtonName, 911802 );    // 포스트시즌 진출
    }

    public override void Clear()
    {
        base.Clear();
    }

    public void Apply()
    {
        // Init already set the button text; SetPlayButton replaces it based on the current match
        // state.
        SetPlayButton();
        SetEventEmblem();
        SetRewardInfo();
        ApplyEvent();
    }

    public void Refresh()
    {

    }

    private void SetPlayButton()
    {
        // A waiting match keeps the same text that Init set, and any other state switches to the
        // start-game text.
        if( seasonMgr.seasonInfo.isMatchWaiting == true )
        {
            UIUtil.SetLabel( label_ButtonName, 911802 );    // 포스트시즌 진출
        }
        else
        {
            UIUtil.SetLabel( label_ButtonName, 911026 );    // 경기 시작
        }
    }

    private void SetEventEmblem()
    {
        if( Manage.Utility.SetEventEmblemAtlas( sprite_Emblem, "BG_ALLSTAR" ) == false )
        {
            UIUtil.SetActive( sprite_Emblem, false );
        }
    }

    private void SetRewardInfo()
    {
        ItemUnit info = new ItemUnit();
        info = SeasonAllStarBonusRewardTBL.GetData( seasonMgr.seasonLevel );
        // When the table has no valid reward for this season level, the reward frame is left as it
        // was.
        if( info.isValid == false )
        {
            return;
        }

        if( null != frame_Reward )
        {
            frame_Reward.SetTitle( 911803 );   // 개인 보상
            frame_Reward.SetItemIcon( info, new UIResc( AppResc.uiItemIcon64 ), null );
            frame_Reward.SetItemValue( info.itemID, info.itemCount );
            // The info button is hidden here, so this frame has no detail view.
            frame_Reward.SetActiveBtnInfo( false, null );
        }
    }

    IEnumerator doUpdateTimer( float fSecond )
    {
        yield return new WaitForSeconds( fSecond );
        ApplyEvent();
    }

    /// <summary>
    /// Starts a one-second tick chain, and each tick calls this method again through doUpdateTimer.
    /// </summary>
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
            // The post-increment compares the old value, so values 0 to 5 re-arm the timer and the
            // seventh expired tick fires the callback. The callback is then cleared and no further
            // tick is scheduled, which ends the chain.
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

/*
 * Start-screen panel for a turn-versus match. Init writes six fixed rule captions and prepares the
 * timer. Apply fills the week number, the stadium name and the two team cards from the
 * TurnVersusManager singleton. RefreshTime passes the countdown value on to the timer widget.
 */
using UnityEngine;
using Manage;
public class TurnVersusStartUI : UIBase
{
    [SerializeField]
    private UILabel[]               label;
    [SerializeField]
    private UILabel                 label_weekly;
    [SerializeField]
    private UILabel                 label_StadiumInfo;

    [SerializeField]
    private ControlTimerUI          uiTimer;

    [SerializeField]
    private MatchStartTeamInfo[]    TeamInfo;

    /// <summary>
    /// The label array must hold at least six elements, because indices 0 to 5 are read directly.
    /// </summary>
    public override void Init()
    {
        UIUtil.SetLabel(label[0], 915023);//"Twenty game matches in a season
        UIUtil.SetLabel(label[1], 915024);//"accumulate pressure points throughout the season
        UIUtil.SetLabel(label[2], 912037);//"Match Result
        UIUtil.SetLabel(label[3], 915026);//"1. Win 1pt 4stars
        UIUtil.SetLabel(label[4], 915027);//"2. Same rival Additional 1pt 1star
        UIUtil.SetLabel(label[5], 915028);//"3. 3-star game maximum
        
        if(null != uiTimer) uiTimer.Init();
        
        base.Init();
    }

    public override bool Shuts()
    {
        return base.Shuts();
    }

    public override void Clear()
    {
        base.Clear();
    }

    private void Start()
    {
    }

    /// <summary>
    /// The week and stadium labels are filled from the singleton's weeklyNo and its match data.
    /// </summary>
    public void Apply()
    {
        UIUtil.SetLabel(label_weekly, Utility.GetStringFormat(915030, Singleton<TurnVersusManager>.Inst.weeklyNo));
        UIUtil.SetLabel(label_StadiumInfo, Utility.GetStadiumName(Singleton<TurnVersusManager>.Inst.matchDataMgr.setInfo.stadiumID));

        TurnVersus.MatchInfo info = Singleton<TurnVersusManager>.Inst.GetMatchInfo((uint)Singleton<TurnVersusManager>.Inst.matchDataMgr.gameNo);

        // The TeamInfo array needs at least two elements, with slot 0 for the away team and slot 1
        // for the home team.
        TeamInfo[0].Apply(Singleton<TurnVersusManager>.Inst.matchDataMgr.teamMgr.awayTeam);
        TeamInfo[1].Apply(Singleton<TurnVersusManager>.Inst.matchDataMgr.teamMgr.homeTeam);
    }
    
    /// <summary>
    /// uiTimer is used without a check here, unlike in Init, so it must be assigned before the
    /// countdown runs.
    /// </summary>
    public void RefreshTime(float time)
    {
        uiTimer.Apply(time);
    }
}

/*
 * Shows the shared season info block. Init sets the title and initialises the award-player child,
 * and Apply pushes the manager's monthly mission and award data into the two child views. A click
 * on the mission opens the mission box in view mode for the current mission and season level.
 */
using UnityEngine;
using Season.App;

public class SeasonCommonInfoUI : UIBase
{
    [SerializeField]
    private UILabel label_Title;
    [SerializeField]
    private SeasonMatchMissionUI uiMatchMission;        // 이달의 미션
    [SerializeField]
    private SeasonMainAwardPlayerUI uiSeasonMainAwardPlayer;

    private SeasonManager seasonMgr { get { return Singleton<SeasonManager>.Inst; } }

    public override void Init()
    {
        base.Init();

        SetDefaultUI();
        // The award-player child must be assigned in the inspector, because Init calls it without
        // a null check.
        uiSeasonMainAwardPlayer.Init();
    }

    public override void Clear()
    {
        base.Clear();
    }

    private void SetDefaultUI()
    {
        UIUtil.SetLabel( label_Title, 911013 );    // 추천 정보
    }

    public void Apply()
    {
        SetMatchMission();
        SetAwardPlayer();
    }

    private void SetMatchMission()
    {
        uiMatchMission.Apply( seasonMgr.matchMission );
    }

    private void SetAwardPlayer() 
    {
        // The whole manager is passed, so the child reads whatever award data it needs from it.
        uiSeasonMainAwardPlayer.Apply( seasonMgr );
    }

    public void OnClickMatchMission()
    {
        // 미션 선택
        AppSound.PlayUISound( UIEffectSound.Ok );

        SeasonMatchMissionBoxUI.Open( SeasonMatchMissionBoxUI.Type.View, seasonMgr.matchMission, seasonMgr.seasonLevel );
    }

    public void Refresh()
    {

    }
}

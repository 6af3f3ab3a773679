/*
 * Counts down before an occupy match. Enter resets a five-second timer and shows the start UI.
 * Each Execute subtracts the frame's deltaTime and refreshes the UI with the remaining time. The
 * first time the timer reaches zero, Execute asks the owning scene to start the match. isStart
 * limits that start call to once, while Execute keeps running and the timer keeps falling below
 * zero.
 */
using UnityEngine;

public class ClubOccupyMatchStartScene : ClubSubScene
{
    public ClubOccupyMatchStartSceneUI  subSceneUI      { get; private set; }
    public float                        currStartTime   { get; private set; }
    public bool                         isStart         { get; private set; }
    public ClubOccupyMatchStartScene(ClubScene root) : base(root, ClubSubScene.Type.OccupyMatchStart) { }

    public override void Enter()
    {
        base.Enter();

        MainBottomUI.Active( MainBottomUI.Type.Default, Manage.Utility.GetString(970600) );

        //매치 시작시간 매뉴얼
        currStartTime = 5.0f;
        isStart = false;

        // subSceneUI has to be assigned here because Execute calls Refresh on it every frame.
        subSceneUI = sceneUI.ActiveClubSceneUI<ClubOccupyMatchStartSceneUI>( ClubSceneUI.UIType.OccupyMatchStart );
        subSceneUI.Apply();
        UIUtil.SetActive( subSceneUI, true );

        MainTopUI.RefreshMyMoney();
    }
        
    public override void Execute()
    {
        base.Execute();

        currStartTime -= Time.deltaTime;
        
        //대전시간 시작
        if (currStartTime <= 0.0f && isStart == false)
        {
            isStart = true;
            scene.OnOccupyMatchStart();
        }

        subSceneUI.Refresh( currStartTime );
    }

    public override void Exit()
    {
        subSceneUI = null;

        if (null != sceneUI)
        {
            sceneUI.InactiveClubSceneUI<ClubOccupyMatchStartSceneUI>( ClubSceneUI.UIType.OccupyMatchStart );
        }

        base.Exit();
    }

    public override bool OnBack()
    {
        AppSound.PlayUISound(UIEffectSound.Cancel);

        // Back does not leave during the countdown: it only plays the cancel sound and shows a
        // message for one second.
        MessageUI.Active( 970739, 1.0f, true );

        return true;
    }
}

/*
 * Club sub-scene that shows the occupation match result screen. From there the player can open the
 * game record, or move on to the occupation field while occupation is still in progress, or back
 * to the club main scene when it is not.
 */
using UnityEngine;

public class ClubOccupyMatchResultScene : ClubSubScene
{
	public ClubOccupyMatchResultScene(ClubScene root) : base(root, Type.OccupyMatchResult) { }

	public ClubOccupyMatchResultSceneUI subSceneUI { get; private set; }

    Club.OccupyManager occupyMgr { get { return clubMgr.occupyMgr; } }

    public override void Enter()
	{
		base.Enter();

		MainBottomUI.Active(MainBottomUI.Type.Default, Manage.Utility.GetString(970600));

		//--------------------------------------------------------------------
		subSceneUI = sceneUI.ActiveClubSceneUI<ClubOccupyMatchResultSceneUI>(ClubSceneUI.UIType.OccupyMatchResult);
		// The UI is filled and its callbacks are wired while it is still hidden, and Initialize
		// then shows it.
		subSceneUI.Apply(occupyMgr);

		subSceneUI.onClickGameRecord = OnClickGameRecord;
		subSceneUI.onClickNext = OnClickNext;
        
        UIUtil.SetActive(subSceneUI, false);

		Initialize();
    }

    public override void Exit()
    {
		// The reference is dropped before the UI is deactivated, and money is refreshed on the way
		// out.
		subSceneUI = null;
		if(null != sceneUI)
		{
			sceneUI.InactiveClubSceneUI<ClubOccupyMatchResultSceneUI>(ClubSceneUI.UIType.OccupyMatchResult);
		}

        MainTopUI.RefreshMyMoney();

        base.Exit();
    }

	public override bool OnBack()
	{
        // Back is consumed and only shows a message, so the player must leave through the Next
        // button.
        MessageUI.Active(970615,-1.0f,true,false);
        return true;
    }
	
    //----------------------------------------------------------
	bool Initialize()
	{
		UIUtil.SetActive(subSceneUI, true);

		return true;
    }

    public void Refresh()
	{

	}

	void OnClickGameRecord()
	{		
		var gameResult = occupyMgr.matchDataMgr.gameResult;
		var awayTeamInfo = occupyMgr.matchDataMgr.teamMgr.awayTeam;
		var homeTeamInfo = occupyMgr.matchDataMgr.teamMgr.homeTeam;

		// When the home team is not the user's team, the two records are swapped before the record
		// box is opened.
		var homeTeamRecord = homeTeamInfo.isUserTeam ? gameResult.homeTeamRecord : gameResult.awayTeamRecord;
		var awayTeamRecord = homeTeamInfo.isUserTeam ? gameResult.awayTeamRecord : gameResult.homeTeamRecord;

		VersusMatchRecordBoxUI ui = VersusMatchRecordBoxUI.Open(gameResult.gameSituation, homeTeamRecord, awayTeamRecord, awayTeamInfo.teamName, homeTeamInfo.teamName);
	}

    void OnClickNext()
    {
    	// The club status is set before the state change so the next scene sees the matching
    	// status.
    	if (clubMgr.occupyMgr.IsIng())
    	{
			clubMgr.OnStatus(ClubSceneState.OccupyField);
			sceneMgr.ChangeState(ClubSubScene.Type.OccupyField);
		}
		else
		{
			clubMgr.OnStatus(ClubSceneState.Main);
			sceneMgr.ChangeState(ClubSubScene.Type.Main);
		}
    }
}

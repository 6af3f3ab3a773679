/*
 * Plays out a whole occupy match without live play as soon as the scene is entered. Enter
 * initializes the shared Match instance with the occupy match data and loads it. It applies the
 * stored game through gameLoader when one exists, starts the simulator and signals game end, then
 * moves straight to the OccupyMatchFinish sub-scene. Exit hides the waiting overlay shown at the
 * start and destroys the Match instance.
 */
using System;
using UnityEngine;

public class ClubOccupyMatchSimulScene : ClubSubScene
{
    private Match.GameManager   gameMgr { get { return Match.Instance.gameMgr; } }
    public ClubOccupyMatchSimulScene(ClubScene root) : base(root, ClubSubScene.Type.OccupyMatchSimul) { }
    public override void Enter()
    {
        base.Enter();

        OnMatchQuick();
    }

    public override void Exit()
    {
        WaitingUI.Active(false, true);
        Match.Instance.Destroy();

        base.Exit();
    }

    public override bool OnBack()
    {
        // Back does nothing here beyond returning true.
        return true;
    }

    void OnMatchQuick()
    {
        //일시적으로 처리하는 로딩연출
        WaitingUI.Active(true, true);

        Match.Instance.Initialize(clubMgr.occupyMgr.matchDataMgr, null, true);
        // 매치로딩     
        Match.Instance.Loading();
               
        if( null != clubMgr.occupyMgr.matchDataMgr.gameLoader)
        {
            // 리플레이 적용
            clubMgr.occupyMgr.matchDataMgr.gameLoader.ApplyMatchGame(gameMgr, true);
        }
        if( null != gameMgr.gameKeeper )
        {
            // The static game-end hook is pointed at the club occupy turn-end sender before
            // OnSend_INGAME_GAMEEND is called below.
            Match.GameKeeper.onSendGameEnd  = sceneProtocol.OnSend_N_CLUB_OCCUPY_MATCH_TURNEND;
        }

        // 경기 시작
        Match.Instance.matchSimulator.Start();
        gameMgr.gameKeeper.ResetSimul();
        Match.GameKeeper.OnSend_INGAME_GAMEEND();

        ClubInterface.OnMoveSubScene(ClubSceneState.OccupyMatchFinish);
    }
}

/*
 * Club sub-scene entered after an occupation match: on entry it reports the submitted stadium and
 * the final home and away scores to the server.
 */
using UnityEngine;

public class ClubOccupyMatchFinishScene : ClubSubScene
{
	public ClubOccupyMatchFinishScene(ClubScene root) : base(root, Type.OccupyMatchFinish) { }

    Match.GameManager gameMgr { get { return Match.Instance.gameMgr; } }

    //----------------------------------------------------------
    public override void Enter()
    {
        base.Enter();
        OnMatchEnd();
    }

    public override void Exit()
    {
        base.Exit();
    }

    /// <summary>
    /// Returning true consumes the back input, so this scene cannot be left with back.
    /// </summary>
    public override bool OnBack()
    {
        //DO NOTHING
        return true;
    }

    void OnMatchEnd()
    {
        // The stadium sent is the club's submitted one, not any UI selection.
        var stadiumID = occupyMgr.myClub.submitStadiumID;
        var homeScore = occupyMgr.matchDataMgr.gameResult.homeScore;
        var awayScore = occupyMgr.matchDataMgr.gameResult.awayScore;

        sceneProtocol.OnSend_R_CLUB_OCCUPY_MATCH_END(stadiumID, homeScore, awayScore);
    }
}

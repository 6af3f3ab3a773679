/*
 * Ends a season round. On entering, it reports the finished round for either the pennant race or
 * the post-season and then shows the waiting indicator. On leaving, it hides the indicator,
 * applies the round result and may open the matches result box. isBreakTime is set during Enter
 * from whether the user had a match this round, and Exit reads it, so Enter must run before Exit.
 */
using System.Collections.Generic;
using UnityEngine;
using Season;

public class SeasonMatchFinishScene : SeasonSubScene
{        
    /// <summary>
    /// True when GetUserMatchPlay returned null during Enter; Exit reads it again to decide on the
    /// result box.
    /// </summary>
    private bool isBreakTime = false;
                
    public SeasonMatchFinishScene(SeasonScene root) : base(root, SeasonSubScene.Type.MatchFinish) {}
            
    public override void Enter()
    {
        base.Enter();

        if (seasonMgr.isPennantRace)
        {
            OnEnterPennantRace();
        }
        else
        {
            OnEnterPostSeason();
        }

        WaitingUI.Active(true, true);
    }
    
    public override void Exit()
    {
        WaitingUI.Active(false, true);

        seasonMgr.ApplyRoundResult();
        // The result box opens only after a break-time round and never while the auto player is
        // running.
        if (isBreakTime && !Singleton<AutoPlayer>.Inst.isPlaying)
        {
            scene.OnOpenMatchesResultBox();
        }

        base.Exit();
    }
    
    public override bool OnBack()
    {   
        return true;
    }

    private void OnEnterPennantRace()
    {
        isBreakTime = seasonMgr.GetUserMatchPlay() == null ? true : false;
        if (isBreakTime == false)
        {
            seasonMgr.ApplyRoundFinish(true);

            if (seasonMgr.isPlayAllStar)
            {
                sceneProtocol.OnSend_R_SEASON_ALLSTAR_END();
            }
            else
            {
                sceneProtocol.OnSend_R_SEASON_MATCHEND();

                List<int> list_LeagueID = TeamGroupTBL.GetLeagueIDs();
                // With no league IDs, a single message for league 0 is sent; otherwise one message
                // goes out per league, so leagues {1, 2} send two.
                if (0 < list_LeagueID.Count)
                {
                    for (int i = 0; i < list_LeagueID.Count; ++i)
                    {
                        sceneProtocol.OnSend_N_SEASON_MATCHEND(list_LeagueID[i]);
                    }
                }
                else
                {
                    sceneProtocol.OnSend_N_SEASON_MATCHEND(0);
                }
            }
        }
        else
        {
            seasonMgr.ApplyRoundFinish(false);
            sceneProtocol.OnSend_R_SEASON_BREAKTIME();
        }
    }

    private void OnEnterPostSeason()
    {   
        isBreakTime = seasonMgr.GetUserMatchPlay() == null ? true : false;
        if (isBreakTime == false)
        {
            seasonMgr.ApplyRoundFinish(true);
            sceneProtocol.OnSend_R_SEASON_POSTSEASON_MATCHEND();
        }
        else
        {   
            // A post-season round without a user match is logged and Debug.Break pauses the
            // editor; no round finish is applied and no message is sent.
            Debug.LogError("!!!--ERROR--!!!");
            Debug.Break();
        }
    }
}

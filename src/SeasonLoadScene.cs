/*
 * Loads season data step by step: on each Enter it sends the request that matches the manager's
 * current load status. For the schedule step, pennant-race series go straight to the next round,
 * while postseason and series-result stages first request postseason info. Any other status sends
 * nothing.
 */
using UnityEngine;

public class SeasonLoadScene : SeasonSubScene
{
    public SeasonLoadScene( SeasonScene root )
        : base( root, SeasonSubScene.Type.SeasonLoad )
    {
    }

    public override void Enter()
    {
        base.Enter();

        switch( seasonMgr.status )
        {
        case SeasonStatus.Load_Info:
            sceneProtocol.OnSend_R_SEASON_INFO();
            break;

        case SeasonStatus.Load_MyRecord:
            sceneProtocol.OnSend_R_SEASON_RECORD_I();
            break;

        case SeasonStatus.Load_AIRecord:
            sceneProtocol.OnSend_R_SEASON_RECORD_AI();
            break;

        case SeasonStatus.Load_Schedule:
            // Only the schedule step also depends on the series. Any series not listed below logs
            // the value and pauses the editor.
            switch( seasonMgr.seriesType )
            {
            case SeasonSeries.PennantRace:
            case SeasonSeries.PennantResult:
                scene.OnNextRound( false );
                break;

            case SeasonSeries.PostSeason_C:
            case SeasonSeries.PostSeason_B:
            case SeasonSeries.PostSeason_A:
            case SeasonSeries.PostSeason_S:
            case SeasonSeries.SeriesResult:
                sceneProtocol.OnSend_R_SEASON_POSTSEASON_INFO();
                break;

            default:
                Debug.LogErrorFormat( "!!!--ERROR--!!! : {0}", seasonMgr.seriesType );
                Debug.Break();
                break;
            }
            break;
        }
    }

    public override void Exit()
    {
        base.Exit();
    }

    public override bool OnBack()
    {
        return true;
    }
}

/*
 * Closes out a season sub-scene. On Enter it picks a branch from the series the player ended in,
 * shows the matching result message, and then either moves to the season result scene or simulates
 * every postseason series that has not finished yet. The simulation runs wildcard, semi-playoff,
 * playoff and final in that order, one round at a time through the manager's Reset,
 * ApplyNextRound, ApplyRoundFinish and ApplyRoundResult. It then records the finals MVP, resets to
 * SeriesResult and asks the server for the postseason reward. Any failed step logs an error and
 * pauses the editor through Debug.Break.
 */
using UnityEngine;
using Season;

public class SeasonFinishScene : SeasonSubScene
{
    public SeasonFinishScene( SeasonScene root )
        : base( root, SeasonSubScene.Type.SeasonFinish )
    {
    }

    public override void Enter()
    {
        base.Enter();

        switch( seasonMgr.seriesType )
        {
        case SeasonSeries.SeasonResult:
            {
                OnFailedPostSeason();
            }
            break;

        case SeasonSeries.PostSeason_C:
            {
                OnFailedWildCard();
            }
            break;

        case SeasonSeries.PostSeason_B:
            {
                OnFailedPlayOff();
            }
            break;

        case SeasonSeries.PostSeason_A:
            {
                OnFailedKoreanSeries();
            }
            break;

        case SeasonSeries.PostSeason_S:
            {
                OnFinishKoreanSeries();
            }
            break;

        case SeasonSeries.SeriesResult:
            {
                OnFinishPostSeason();
            }
            break;
        }

        // Runs after every branch, including the one that changes to the result scene.
        seasonMgr.isOpenRoster = false;
    }

    public override void Exit()
    {
        base.Exit();
    }

    public override bool OnBack()
    {
        return true;
    }

    #region FAILED
    private void OnFailedPostSeason()
    {
        // The message is skipped at season level 1, and the scene change still happens.
        if( 1 < seasonMgr.seasonInfo.seasonLevel )
        {
            MessageUI.Active( 911136, 3f, true, false );
        }

        OnFinishSeason();
    }

    private void OnFailedWildCard()
    {
        MessageUI.Active( 911137, 3f, true, false );
        OnFinishPostSeason();
    }

    private void OnFailedPlayOff()
    {
        MessageUI.Active( 911138, 3f, true, false );
        OnFinishPostSeason();
    }

    private void OnFailedKoreanSeries()
    {
        MessageUI.Active( 911139, 3f, true, false );
        OnFinishPostSeason();
    }

    private void OnFinishKoreanSeries()
    {
        // seriesRank is cast to the series enum. Only SeriesResult and PostSeason_S are expected
        // here, and any other value logs an error and pauses.
        switch( ( SeasonSeries ) seasonInfo.seriesRank )
        {
        case SeasonSeries.SeriesResult:
            {
                MessageUI.Active( 911140, 3f, true, false );        // 축하합니다!\n포스트시즌 진출
                OnFinishPostSeason();
            }
            break;

        // 월드시리즈 우승
        case SeasonSeries.PostSeason_S:
            {
                MessageUI.Active( 911141, 3f, true, false );       // 축하합니다!\n월드시리즈 우승
                OnFinishPostSeason();
            }
            break;

        default:
            {
                Debug.LogError( "!!!--ERROR--!!!" );
                Debug.Break();
            }
            break;
        }
    }
    #endregion

    private void OnFinishSeason()
    {
        sceneMgr.ChangeState( SeasonSubScene.Type.SeasonResult, true );
    }

    private void OnFinishPostSeason()
    {
        #region 강제 진출
        if( !seasonMgr.isValid )
        {
            Debug.LogError( "!!!--ERROR--!!!" );
            Debug.Break();
        }

        // A postseason that has not been built yet gets team ranks fixed first, then a reset to
        // the wildcard stage and a fresh bracket. Otherwise the existing bracket is continued.
        if( !seasonMgr.postSeason.isValid )
        {
            // 최초 랭킹 설정
            seasonMgr.teamRanking.ApplyUniqueRank();

            seasonMgr.Reset( SeasonSeries.PostSeason_C, 0, SeasonMatchStatus.Waiting );
            if( !seasonMgr.ApplyPostSeason() )
            {
                Debug.LogError( "!!!--ERROR--!!!" );
                Debug.Break();
            }
        }
        #endregion

        // The four series run in bracket order, and a series that is already ending returns true
        // at once, so entering from a later stage only simulates what remains.
        if( !OnResultWildCard() )
        {
            Debug.LogError( "!!!--ERROR--!!!" );
            Debug.Break();
        }

        if( !OnResultSemiPlayOff() )
        {
            Debug.LogError( "!!!--ERROR--!!!" );
            Debug.Break();
        }

        if( !OnResultPlayOff() )
        {
            Debug.LogError( "!!!--ERROR--!!!" );
            Debug.Break();
        }

        if( !OnResultKoreanSeries() )
        {
            Debug.LogError( "!!!--ERROR--!!!" );
            Debug.Break();
        }

        OnSeasonResult();
    }

    #region RESULT
    private bool OnResultWildCard()
    {
        return OnResultSeries( SeasonSeries.PostSeason_C );
    }

    private bool OnResultSemiPlayOff()
    {
        return OnResultSeries( SeasonSeries.PostSeason_B );
    }

    private bool OnResultPlayOff()
    {
        return OnResultSeries( SeasonSeries.PostSeason_A );
    }

    private bool OnResultKoreanSeries()
    {
        return OnResultSeries( SeasonSeries.PostSeason_S );
    }

    /// <summary>
    /// Plays one series to its end: an ended series succeeds at once, a series not yet enabled is
    /// opened through ApplyNextSeries, and then rounds 0, 1, 2 and so on are reset and played until
    /// IsSeriesEnding holds. Any manager step returning false stops the loop and returns false.
    /// </summary>
    private bool OnResultSeries( SeasonSeries type, bool isRandom = true )
    {
        Season.PostSeason ps = seasonMgr.postSeason;
        if( !ps.isValid )
        {
            return false;
        }

        if( ps.IsSeriesEnding( type ) )
        {
            return true;
        }
        else if( !ps.IsSeriesEnable( type ) )
        {
            if( !seasonMgr.ApplyNextSeries( type ) )
            {
                return false;
            }
        }

        int round = 0;
        while( !ps.IsSeriesEnding( type ) )
        {
            seasonMgr.Reset( type, round++, SeasonMatchStatus.Waiting );
            if( !seasonMgr.ApplyNextRound() )
            {
                return false;
            }

            // The first argument is passed as false, and isRandom defaults to true for every call
            // in this file.
            if( !seasonMgr.ApplyRoundFinish( false, isRandom ) )
            {
                return false;
            }

            if( !seasonMgr.ApplyRoundResult() )
            {
                return false;
            }
        }

        return true;
    }
    #endregion

    private void OnSeasonResult()
    {
        #region 포스트시즌 결과
        // The team in first place of the final series is the champion, and its MVP is applied. A
        // failure only logs a warning, so the reward request below is still sent.
        int winnerTeamID = seasonMgr.postSeason.GetTeamIDByResult( SeasonSeries.PostSeason_S, 1 );
        if( !seasonMgr.playerAwardMgr.ApplyFinalSerisMVP( seasonMgr.teamMgr.FindTeam( winnerTeamID ) ) )
        {
            Debug.LogWarningFormat( "[SEASON] ({0}) ApplyFinalSerisMVP is failed!", seasonMgr.seasonYear );
        }
        #endregion

        seasonMgr.Reset( SeasonSeries.SeriesResult, 0, SeasonMatchStatus.Waiting );
        sceneProtocol.OnSend_R_SEASON_POSTSEASON_REWARD();
    }
}

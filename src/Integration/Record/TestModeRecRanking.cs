/*
 * Keeps one mode's batter and pitcher season records, ranks them by a chosen stat and hands
 * leaderboard upkeep to a Season.RecordTopRankers object. Init stores the source info and ranking
 * depth. RefreshPlayerRecRanking then copies both record lists out of that info, sorts each by
 * team, and asks the top-rankers object to rebuild itself from this instance. The ranking getters
 * filter the cached lists by a per-stat validity rule and sort a new list, so the cached team
 * order is left as it is. The namespace part adds a homerun race entry ordered by rank number and
 * a win/lose/draw tally.
 */
using System;
using UnityEngine;



public class IntegrationRecRanking {

    /// <summary>
    /// The lists start with room for 256 entries, and topRankers is created only here, so
    /// recTopRankers and isValid can be used before Init without a null check.
    /// </summary>
    public IntegrationRecRanking( int mode ) {
        modeType = mode;
        batterRecords = new System.Collections.Generic.List<BatterRecord>( 256 );
        pitcherRecords = new System.Collections.Generic.List<PitcherRecord>( 256 );
        topRankers = new Season.RecordTopRankers();
    }

    IntegrationRecordManager recMgr
    { get { return Singleton<IntegrationRecordManager>.Inst; } }

    /// <summary>
    /// Source of every refresh; when it is null, a refresh leaves both cached lists empty.
    /// </summary>
    public Integration.Record.ModeRecordInfo recInfo
    { get; private set; }

    public int modeType
    { get; private set; }

    System.Collections.Generic.List<BatterRecord> batterRecords;
    System.Collections.Generic.List<PitcherRecord> pitcherRecords;

    Season.RecordTopRankers topRankers;
    public Season.RecordTopRankers recTopRankers { get { return topRankers; } }

    /// <summary>
    /// RefreshPlayerRecRanking reads this to decide whether a rebuild can be skipped.
    /// </summary>
    public bool isValid { get { return topRankers.isValid; } }

    /// <summary>
    /// Clears the cached lists but does not refill them; RefreshPlayerRecRanking must run before
    /// the ranking getters return anything.
    /// </summary>
    public void Init( Integration.Record.ModeRecordInfo recInfo, int topRanking ) {
        this.recInfo = recInfo;
        batterRecords.Clear();
        pitcherRecords.Clear();
        recTopRankers.Init( topRanking );
    }

    /// <summary>
    /// Differs from ClearPlayerRecRanking only in calling recTopRankers.Clear instead of
    /// ClearTopRankers; recInfo is kept in both.
    /// </summary>
    public void Clear() {
        batterRecords.Clear();
        pitcherRecords.Clear();
        recTopRankers.Clear();
    }

    public void ClearPlayerRecRanking() {
        batterRecords.Clear();
        pitcherRecords.Clear();
        recTopRankers.ClearTopRankers();
    }

    /// <summary>
    /// Skips all work while the top rankers are valid, unless isForce is set. The batter and
    /// pitcher lists are filled before RefreshTopRankers, and that call is given this instance, so
    /// anything it reads through the getters sees the new lists.
    /// </summary>
    public void RefreshPlayerRecRanking( int userTeamID, bool isForce = false ) {
        if( isValid && false == isForce )
            return;

        RefreshBatterRecords();
        RefreshPitcherRecords();
        recTopRankers.RefreshTopRankers( this, userTeamID );
    }


    #region BATTER
    //=======================================================================
    // B A T T E R  R E C O R D S
    //=======================================================================

    void RefreshBatterRecords() {
        // Clearing first stops a repeated refresh from adding the same records twice.
        batterRecords.Clear();

        if( null != recInfo ) {
            foreach( var rec in recInfo.batterRecords )
                batterRecords.Add( rec );
        }

        // Team order is the base order that the ranking getters filter from; List.Sort is not
        // stable, so ties in a later per-stat sort need not keep this order.
        batterRecords.Sort( BatterRecord.CompareByTeam );
    }


    /// <summary>
    /// Every stat first requires at least one game. Counting stats then require their own value
    /// above zero, and the ratio stats AVG, OBP, SLG and OPS require Bat above zero. Example: a
    /// player with Game 3 and Bat 0 is kept for B_Game but dropped for B_AVG. Types not listed,
    /// such as pitcher types, fall through to false.
    /// </summary>
    bool IsValidBatterRecord( UnitEnum.PlayerRecord type, BatterRecord record ) {
        if( 0 >= record.GetRecord(BatterRecord.Type.Game) )
            return false;

        switch( type ) {
            case UnitEnum.PlayerRecord.B_Game:
                return true;
            case UnitEnum.PlayerRecord.B_Bat:
                return 0 < record.GetRecord( BatterRecord.Type.Bat );
            case UnitEnum.PlayerRecord.B_SacrificeHit:
                return 0 < record.GetRecord( BatterRecord.Type.SacrificeHit );
            case UnitEnum.PlayerRecord.B_Hit1:
                return 0 < record.GetRecord( BatterRecord.Type.Hit1 );
            case UnitEnum.PlayerRecord.B_Hit2:
                return 0 < record.GetRecord( BatterRecord.Type.Hit2 );
            case UnitEnum.PlayerRecord.B_Hit3:
                return 0 < record.GetRecord( BatterRecord.Type.Hit3 );
            case UnitEnum.PlayerRecord.B_Homerun:
                return 0 < record.GetRecord( BatterRecord.Type.Homerun );
            case UnitEnum.PlayerRecord.B_RBI:
                return 0 < record.GetRecord( BatterRecord.Type.RBI );
            case UnitEnum.PlayerRecord.B_Runs:
                return 0 < record.GetRecord( BatterRecord.Type.Runs );
            case UnitEnum.PlayerRecord.B_StrikeOut:
                return 0 < record.GetRecord( BatterRecord.Type.StrikeOut );
            case UnitEnum.PlayerRecord.B_Balls:
                return 0 < record.GetRecord( BatterRecord.Type.Balls );
            case UnitEnum.PlayerRecord.B_BallD:
                return 0 < record.GetRecord( BatterRecord.Type.BallD );
            case UnitEnum.PlayerRecord.B_StealTry:
                return 0 < record.GetRecord( BatterRecord.Type.StealTry );
            case UnitEnum.PlayerRecord.B_StealSuccess:
                return 0 < record.GetRecord( BatterRecord.Type.StealSuccess );
            case UnitEnum.PlayerRecord.B_AB:
                return 0 < record.AB;
            case UnitEnum.PlayerRecord.B_HIT:
                return 0 < record.HIT;
            case UnitEnum.PlayerRecord.B_AVG:
                return 0 < record.GetRecord( BatterRecord.Type.Bat );
            case UnitEnum.PlayerRecord.B_OBP:
                return 0 < record.GetRecord( BatterRecord.Type.Bat );
            case UnitEnum.PlayerRecord.B_SLG:
                return 0 < record.GetRecord( BatterRecord.Type.Bat );
            case UnitEnum.PlayerRecord.B_OPS:
                return 0 < record.GetRecord( BatterRecord.Type.Bat );
        }

        return false;
    }


    /// <summary>
    /// records is always a new, non-null list. With isSkipValidCheck every cached batter is kept.
    /// For a type not in the switch, the list stays in team order when the check is skipped, and is
    /// empty otherwise. Returns false only when the list is empty.
    /// </summary>
    public bool GetBatterRecordRanking( UnitEnum.PlayerRecord type, bool isRequireBats, bool isSkipValidCheck, out System.Collections.Generic.List<BatterRecord> records ) {

        records = new System.Collections.Generic.List<BatterRecord>();
        foreach( var rec in batterRecords ) {
            if( isSkipValidCheck || IsValidBatterRecord( type, rec ) )
                records.Add( rec );
        }


        switch( type ) {
            case UnitEnum.PlayerRecord.B_Game:
                records.Sort( BatterRecord.CompareByGame ); break;
            case UnitEnum.PlayerRecord.B_Bat:
                records.Sort( BatterRecord.CompareByBat ); break;
            case UnitEnum.PlayerRecord.B_SacrificeHit:
                records.Sort( BatterRecord.CompareBySacrificeHit ); break;
            case UnitEnum.PlayerRecord.B_Hit1:
                records.Sort( BatterRecord.CompareByHit1 ); break;
            case UnitEnum.PlayerRecord.B_Hit2:
                records.Sort( BatterRecord.CompareByHit2 ); break;
            case UnitEnum.PlayerRecord.B_Hit3:
                records.Sort( BatterRecord.CompareByHit3 ); break;
            case UnitEnum.PlayerRecord.B_Homerun:
                records.Sort( BatterRecord.CompareByHomerun ); break;
            case UnitEnum.PlayerRecord.B_RBI:
                records.Sort( BatterRecord.CompareByRBI ); break;
            case UnitEnum.PlayerRecord.B_Runs:
                records.Sort( BatterRecord.CompareByRuns ); break;
            case UnitEnum.PlayerRecord.B_StrikeOut:
                records.Sort( BatterRecord.CompareByStrikeOut ); break;
            case UnitEnum.PlayerRecord.B_Balls:
                records.Sort( BatterRecord.CompareByBalls ); break;
            case UnitEnum.PlayerRecord.B_BallD:
                records.Sort( BatterRecord.CompareByBallD ); break;
            case UnitEnum.PlayerRecord.B_StealTry:
                records.Sort( BatterRecord.CompareByStealTry ); break;
            case UnitEnum.PlayerRecord.B_StealSuccess:
                records.Sort( BatterRecord.CompareByStealSuccess ); break;
            case UnitEnum.PlayerRecord.B_AB:
                records.Sort( BatterRecord.CompareByAB ); break;
            case UnitEnum.PlayerRecord.B_HIT:
                records.Sort( BatterRecord.CompareByHIT ); break;
            case UnitEnum.PlayerRecord.B_AVG:
                records.Sort( BatterRecord.CompareByAVG ); break;
            case UnitEnum.PlayerRecord.B_OBP:
                records.Sort( BatterRecord.CompareByOBP ); break;
            case UnitEnum.PlayerRecord.B_SLG:
                records.Sort( BatterRecord.CompareBySLG ); break;
            case UnitEnum.PlayerRecord.B_OPS:
                records.Sort( BatterRecord.CompareByOPS ); break;
        }

        return ( 0 < records.Count );
    }


    /// <summary>
    /// Logs a warning when nothing qualifies, but still returns the empty list rather than null.
    /// </summary>
    public System.Collections.Generic.List<BatterRecord> GetBatterRecordRanking( UnitEnum.PlayerRecord type, bool isRequireBats, bool isSkipValidCheck = false ) {
        System.Collections.Generic.List<BatterRecord> records;
        if( false == GetBatterRecordRanking( type, isRequireBats, isSkipValidCheck, out records ) )
            Debug.LogWarningFormat( "[INTEGRATION_RECORD] {0} rank is failed!", type );
        return records;
    }


    #endregion




    #region PITCHER
    //=======================================================================
    // P I T C H E R  R E C O R D S
    //=======================================================================

    void RefreshPitcherRecords() {
        // Cleared first for the same reason as the batter list, so a repeated refresh does not
        // duplicate entries.
        pitcherRecords.Clear();

        if( null != recInfo ) {
            foreach( var rec in recInfo.pitcherRecords )
                pitcherRecords.Add( rec );
        }

        // Team order is the base order the pitcher ranking getters filter from.
        pitcherRecords.Sort( PitcherRecord.CompareByTeam );
    }


    /// <summary>
    /// Requires at least one game. Win, loss, hold, save, opponent bats, QS, CG and SHO each check
    /// their own value. The per-event and rate stats (P_SacrificeHit through P_BallD, P_Inning,
    /// P_BSD, P_ERA, P_OBA, P_WHIP) all require Outs above zero instead. Example: a pitcher with
    /// Game 1, Save 1 and Outs 0 is ranked for P_Save but left out of P_ERA. Types not listed
    /// return false.
    /// </summary>
    bool IsValidPitcherRecord( UnitEnum.PlayerRecord type, PitcherRecord record ) {
        if( 0 >= record.GetRecord(PitcherRecord.Type.Game) )
            return false;

        switch( type ) {
            case UnitEnum.PlayerRecord.P_Game:
                return true;
            case UnitEnum.PlayerRecord.P_Outs:
                return 0 < record.GetRecord( PitcherRecord.Type.Outs );
            case UnitEnum.PlayerRecord.P_Win:
                return 0 < record.GetRecord( PitcherRecord.Type.Win );
            case UnitEnum.PlayerRecord.P_Lose:
                return 0 < record.GetRecord( PitcherRecord.Type.Lose );
            case UnitEnum.PlayerRecord.P_Hold:
                return 0 < record.GetRecord( PitcherRecord.Type.Hold );
            case UnitEnum.PlayerRecord.P_Save:
                return 0 < record.GetRecord( PitcherRecord.Type.Save );
            case UnitEnum.PlayerRecord.P_OpponentBat:
                return 0 < record.GetRecord( PitcherRecord.Type.OpponentBat );
            case UnitEnum.PlayerRecord.P_SacrificeHit:
                return 0 < record.GetRecord( PitcherRecord.Type.Outs );
            case UnitEnum.PlayerRecord.P_PHit:
                return 0 < record.GetRecord( PitcherRecord.Type.Outs );
            case UnitEnum.PlayerRecord.P_PHomerun:
                return 0 < record.GetRecord( PitcherRecord.Type.Outs );
            case UnitEnum.PlayerRecord.P_PRuns:
                return 0 < record.GetRecord( PitcherRecord.Type.Outs );
            case UnitEnum.PlayerRecord.P_PStrikeOut:
                return 0 < record.GetRecord( PitcherRecord.Type.Outs );
            case UnitEnum.PlayerRecord.P_Balls:
                return 0 < record.GetRecord( PitcherRecord.Type.Outs );
            case UnitEnum.PlayerRecord.P_BallD:
                return 0 < record.GetRecord( PitcherRecord.Type.Outs );
            case UnitEnum.PlayerRecord.P_QS:
                return 0 < record.GetRecord( PitcherRecord.Type.QS );
            case UnitEnum.PlayerRecord.P_CG:
                return 0 < record.GetRecord( PitcherRecord.Type.CG );
            case UnitEnum.PlayerRecord.P_SHO:
                return 0 < record.GetRecord( PitcherRecord.Type.SHO );
            case UnitEnum.PlayerRecord.P_Inning:
                return 0 < record.GetRecord( PitcherRecord.Type.Outs );
            case UnitEnum.PlayerRecord.P_BSD:
                return 0 < record.GetRecord( PitcherRecord.Type.Outs );
            case UnitEnum.PlayerRecord.P_ERA:
                return 0 < record.GetRecord( PitcherRecord.Type.Outs );
            case UnitEnum.PlayerRecord.P_OBA:
                return 0 < record.GetRecord( PitcherRecord.Type.Outs );
            case UnitEnum.PlayerRecord.P_WHIP:
                return 0 < record.GetRecord( PitcherRecord.Type.Outs );
        }

        return false;
    }


    /// <summary>
    /// Same flow as the batter overload: filter the cached pitchers, then sort by the stat's
    /// comparer. The result is a new list, and the method returns false when that list is empty.
    /// </summary>
    public bool GetPitcherRecordRanking( UnitEnum.PlayerRecord type, bool isRequireInning, bool isSkipValidCheck, out System.Collections.Generic.List<PitcherRecord> records ) {

        records = new System.Collections.Generic.List<PitcherRecord>();
        foreach( var rec in pitcherRecords ) {
            if( isSkipValidCheck || IsValidPitcherRecord( type, rec ) )
                records.Add( rec );
        }


        switch( type ) {
            case UnitEnum.PlayerRecord.P_Game:
                records.Sort( PitcherRecord.CompareByGame ); break;
            case UnitEnum.PlayerRecord.P_Outs:
                records.Sort( PitcherRecord.CompareByOuts ); break;
            case UnitEnum.PlayerRecord.P_Win:
                records.Sort( PitcherRecord.CompareByWin ); break;
            case UnitEnum.PlayerRecord.P_Lose:
                records.Sort( PitcherRecord.CompareByLose ); break;
            case UnitEnum.PlayerRecord.P_Hold:
                records.Sort( PitcherRecord.CompareByHold ); break;
            case UnitEnum.PlayerRecord.P_Save:
                records.Sort( PitcherRecord.CompareBySave ); break;
            case UnitEnum.PlayerRecord.P_OpponentBat:
                records.Sort( PitcherRecord.CompareByOpponentBat ); break;
            case UnitEnum.PlayerRecord.P_SacrificeHit:
                records.Sort( PitcherRecord.CompareBySacrificeHit ); break;
            case UnitEnum.PlayerRecord.P_PHit:
                records.Sort( PitcherRecord.CompareByPHit ); break;
            case UnitEnum.PlayerRecord.P_PHomerun:
                records.Sort( PitcherRecord.CompareByPHomerun ); break;
            case UnitEnum.PlayerRecord.P_PRuns:
                records.Sort( PitcherRecord.CompareByPRuns ); break;
            case UnitEnum.PlayerRecord.P_PStrikeOut:
                records.Sort( PitcherRecord.CompareByPStrikeOut ); break;
            case UnitEnum.PlayerRecord.P_Balls:
                records.Sort( PitcherRecord.CompareByBalls ); break;
            case UnitEnum.PlayerRecord.P_BallD:
                records.Sort( PitcherRecord.CompareByBallD ); break;
            case UnitEnum.PlayerRecord.P_QS:
                records.Sort( PitcherRecord.CompareByQS ); break;
            case UnitEnum.PlayerRecord.P_CG:
                records.Sort( PitcherRecord.CompareByCG ); break;
            case UnitEnum.PlayerRecord.P_SHO:
                records.Sort( PitcherRecord.CompareBySHO ); break;
            case UnitEnum.PlayerRecord.P_Inning:
                records.Sort( PitcherRecord.CompareByInning ); break;
            case UnitEnum.PlayerRecord.P_BSD:
                records.Sort( PitcherRecord.CompareByBSD ); break;
            case UnitEnum.PlayerRecord.P_ERA:
                records.Sort( PitcherRecord.CompareByERA ); break;
            case UnitEnum.PlayerRecord.P_OBA:
                records.Sort( PitcherRecord.CompareByOBA ); break;
            case UnitEnum.PlayerRecord.P_WHIP:
                records.Sort( PitcherRecord.CompareByWHIP ); break;
        }

        return ( 0 < records.Count );
    }


    /// <summary>
    /// Unlike the batter wrapper, isSkipValidCheck has no default here and must be passed. On an
    /// empty result it logs a warning and returns the empty list.
    /// </summary>
    public System.Collections.Generic.List<PitcherRecord> GetPitcherRecordRanking( UnitEnum.PlayerRecord type, bool isRequireInning, bool isSkipValidCheck ) {
        System.Collections.Generic.List<PitcherRecord> records;
        if( false == GetPitcherRecordRanking( type, isRequireInning, isSkipValidCheck, out records ) )
            Debug.LogWarningFormat( "[INTEGRATION_RECORD] {0} rank is failed!", type );
        return records;
    }


    #endregion





    /// <summary>
    /// isBatter picks whether the first-place entry is read from the batter or the pitcher tables
    /// of the top rankers.
    /// </summary>
    public Season.TopRankerInfo GetTopPlayer( UnitEnum.PlayerRecord recType, bool isBatter ) {
        if( isBatter )
            return recTopRankers.GetFirstRankBatter( recType );
        else
            return recTopRankers.GetFirstRankPitcher( recType );
    }


    /// <summary>
    /// rankerCount is passed through unchanged; how many entries come back is decided by
    /// RecordTopRankers.
    /// </summary>
    public System.Collections.Generic.List<Season.TopRankerInfo> GetTopPlayers( UnitEnum.PlayerRecord recType, bool isBatter, int rankerCount ) {
        if( isBatter )
            return recTopRankers.GetTopRankBattersOfType( recType, rankerCount );
        else
            return recTopRankers.GetTopRankPitchersOfType( recType, rankerCount );
    }

}








namespace Integration.Record {
    /// <summary>
    /// One entry of a homerun race list; every field is public and is set only by the constructor.
    /// </summary>
    public class HomerunRacePlayerRecord {
        public int plyaerID;
        public int rankNo;
        public int recordValue;
        public double dtDate;

        public HomerunRacePlayerRecord( int pID, int rankNo, int recValue, double date ) {
            plyaerID = pID;
            this.rankNo = rankNo;
            this.recordValue = recValue;
            this.dtDate = date;
        }

        /// <summary>
        /// Orders entries by ascending rankNo for List.Sort; equal ranks compare as 0, so their
        /// relative order after sorting is not fixed.
        /// </summary>
        public static int CompareByRankNo( HomerunRacePlayerRecord left, HomerunRacePlayerRecord right ) {
            if( left.rankNo < right.rankNo )
                return -1;
            else if( left.rankNo > right.rankNo )
                return 1;
            return 0;
        }
    }


    /// <summary>
    /// Win, loss and draw tally; the two totals are derived from these counts on each read, not
    /// stored.
    /// </summary>
    public class OtherRecord {

        public OtherRecord() {
        }


        public int winCount
        { get; set; }

        public int loseCount
        { get; set; }

        public int drawCount
        { get; set; }

        /// <summary>
        /// Counts every result. Example: 6 wins, 3 losses and 1 draw give 10.
        /// </summary>
        public int gameCount
        { get { return ( winCount + loseCount + drawCount ); } }

        /// <summary>
        /// Leaves draws out, so the same 6-3-1 record gives 9; a caller dividing by this must
        /// handle 0 when every game was a draw.
        /// </summary>
        public int rateCount
        { get { return ( winCount + loseCount ); } }


        /// <summary>
        /// Overwrites all three counts at once; no check is made for negative values.
        /// </summary>
        public void Reset( int win, int lose, int draw ) {
            winCount = win;
            loseCount = lose;
            drawCount = draw;
        }

        /// <summary>
        /// Only the sign of deltaScore matters: a 5-3 result (delta 2) adds a win, 3-5 adds a loss,
        /// and a delta of 0 adds a draw.
        /// </summary>
        public void Result( int deltaScore ) {
            if( 0 < deltaScore )
                ++winCount;
            else if( 0 > deltaScore )
                ++loseCount;
            else
                ++drawCount;
        }
    }
}

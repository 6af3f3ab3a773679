/*
 * Tracks the score state of one game: the current inning and half, an inning cap, running totals
 * for the away and home sides, per-inning boards and per-side records. Reset must run before
 * anything else, because it creates the boards and records that AddScore, GetInningScore and Clone
 * use. AddScore credits the side batting in the current half, and ChangeInning moves to the next
 * half and inning. IsGameEnd decides from the inning, half, scores and an out count whether play
 * stops.
 */
using UnityEngine;

namespace Match
{
    public class GameScore
    {
        /// <summary>
        /// Inning and both totals are held in LanteNoInt wrappers and reached only through get and
        /// set.
        /// </summary>
        LANTENO.LanteNoInt                                _Inning                 = new LANTENO.LanteNoInt(false);
        LANTENO.LanteNoInt                                _aScore                 = new LANTENO.LanteNoInt(false);
        LANTENO.LanteNoInt                                _hScore                 = new LANTENO.LanteNoInt(false);

        #region Properties
        public int                                  inning                  { get { return _Inning.get(); }                     private set { _Inning.set( value ); } }
        public InningType                           inningType              { get; private set; }
        public int                                  inningLimit             { get; private set; }
        public int                                  inningScore             { get { return GetInningScore( inning, inningType ); } }
        /// <summary>
        /// The totals can be written from outside, but a value set here changes only the total and
        /// does not reach awayInningScore or homeInningScore.
        /// </summary>
        public int                                  awayScore               { get { return _aScore.get(); }                     set { _aScore.set( value ); } }
        public int                                  homeScore               { get { return _hScore.get(); }                     set { _hScore.set( value ); } }
        public ScoreBoard                           awayInningScore         { get; private set; }
        public ScoreBoard                           homeInningScore         { get; private set; }
        public BaseRecord                           awayRecord              { get; private set; }
        public BaseRecord                           homeRecord              { get; private set; }
        #endregion

        public GameScore()
        {
        }

        public GameScore Clone()
        {
            GameScore score                         = new GameScore();
            // Reset builds fresh boards and records and copies inningLimit. The inning, half,
            // totals, boards and records it set are then overwritten from this instance. The
            // source must itself have been Reset, or the Clone calls on its boards meet null.
            score.Reset( 1, inningLimit );
            score.inning                            = inning;
            score.inningType                        = inningType;
            score.awayScore                         = awayScore;
            score.homeScore                         = homeScore;
            score.awayInningScore                   = awayInningScore.Clone();
            score.homeInningScore                   = homeInningScore.Clone();
            score.awayRecord                        = new BaseRecord( awayRecord );
            score.homeRecord                        = new BaseRecord( homeRecord );
            return score;
        }

        public void Reset( int startInning, int gameMaxInning )
        {
            inning                                  = startInning;
            inningType                              = InningType.Top;
            inningLimit                             = gameMaxInning;
            awayScore                               = 0;
            homeScore                               = 0;
            awayInningScore                         = new ScoreBoard( 12 );
            homeInningScore                         = new ScoreBoard( 12 );
            awayRecord                              = new BaseRecord( 0, 0, 0 );
            homeRecord                              = new BaseRecord( 0, 0, 0 );
        }

        public void AddScore( int value )
        {
            // The half picks the batting side: runs in the Top half go to away and runs in the
            // Bottom half go to home. The per-inning board and the total change in the same call.
            if ( inningType == InningType.Top )
            {
                awayInningScore.AddScore( inning, value );
                awayScore                           += value;
            }
            else
            {
                homeInningScore.AddScore( inning, value );
                homeScore                           += value;
            }
        }

        public void SetInning( int value )
        {
            // Values outside 1 to inningLimit are ignored and the inning stays as it was; with a
            // limit of 12, both 0 and 13 do nothing.
            if ( 0 < value && value <= inningLimit )
            {
                inning                              = value;
            }
        }

        public void SetInningType( InningType value )
        {
            // InningType.Max is refused; any other value replaces the current half.
            if ( value != InningType.Max )
            {
                inningType                          = value;
            }
        }

        public int GetInningScore( int inning, InningType type )
        {
            // An inning outside 1 to inningLimit, or a type other than Top or Bottom, yields 0
            // without reading a board.
            if ( 0 < inning && inning <= inningLimit )
            {
                switch ( type )
                {
                    case InningType.Top:            return awayInningScore.GetScore( inning );
                    case InningType.Bottom:         return homeInningScore.GetScore( inning );
                }
            }
            return 0;
        }

        public void ChangeInning()
        {
            // Top becomes Bottom of the same inning. Bottom becomes Top of the next inning, so the
            // bottom of 3 turns into the top of 4.
            if ( inningType == InningType.Top )
            {
                inningType                          = InningType.Bottom;
            }
            else
            {
                inningType                          = InningType.Top;
                inning                              += 1;
            }
        }

        public bool IsGameEnd( int outCount )
        {
            // Before inning 9 the game never ends, whatever the score or out count.
            if ( inning < 9 )
            {
                return false;
            }
            if ( inningType == InningType.Top )
            {
                // In the top half the game ends only when home leads and the out count passes 2,
                // for example top of 9 with away 2, home 4 and three outs.
                if ( awayScore < homeScore && outCount > 2 )
                {
                    return true;
                }
            }
            else
            {
                // In the bottom half a home lead ends the game at once, without waiting for outs.
                if ( awayScore < homeScore )
                {
                    return true;
                }
                // Otherwise the bottom half needs more than 2 outs and either an away lead or the
                // last inning. With a limit of 12, away 3, home 3 and three outs ends the game at
                // inning 12 but not at inning 9.
                if ( outCount > 2 && ( awayScore != homeScore || inning >= inningLimit ) )
                {
                    return true;
                }
            }
            return false;
        }
    }
}

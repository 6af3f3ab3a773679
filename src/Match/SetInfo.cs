/*
 * Holds the settings of one match: game number, rule, level, inning counts, play style, stadium
 * and DH/All-Star flags. The two inning counts live in LanteNoInt wrappers and are read and
 * written only through their get and set calls. startInning is derived from gameInning. Reset
 * restores the defaults that DataManager.Initialize relies on.
 */
using LANTENO;
using UnityEngine;

namespace Match
{
    public class SetInfo
    {
        public int gameNo { get; set; }
        public GameLevel gameLevel { get; set; }

        private LanteNoInt _gamInning = new LanteNoInt(false);
        private LanteNoInt _maxInning = new LanteNoInt(false);
        public GameRule gameRule { get; set; }
        public int gameInning { get { return _gamInning.get(); } set { _gamInning.set(value); } }
        public int gameMaxInning { get { return _maxInning.get(); } set { _maxInning.set(value); } }

        #region # 특정 이닝으로 플레이
        public PlayStyle playStyle { get; set; }
        public int passInning { get; set; }
        #endregion

        public int stadiumID { get; set; }

        /// <summary>
        /// Counts back from inning 10: gameInning 9 gives 1, gameInning 3 gives 7, and 12 gives
        /// max(-2, 1) = 1.
        /// </summary>
        public int startInning { get { return Mathf.Max(10 - gameInning, 1); } }
        public InningType startInningType { get; set; }
        public int finishInning { get; set; }
        public InningType finishInningType { get; set; }

        public bool isWithDH { get; set; }
        public bool isAllStar { get; set; }

        public SetInfo() { }

        /// <summary>
        /// gameLevel, startInningType, finishInning and finishInningType are not reset, so they
        /// keep the values from the last match.
        /// </summary>
        public void Reset()
        {
            gameNo          = 0;
            gameRule        = GameRule.Normal;
            gameInning      = 9;
            gameMaxInning   = Config.gameMaxInning;
            playStyle       = PlayStyle.All;
            passInning      = 0;
            stadiumID       = 0;
            isWithDH        = true;
            isAllStar       = false;
        }
    }
}

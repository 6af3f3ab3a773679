/*
 * Holds the state of one match for a given game mode: match settings in a SetInfo, both teams in a
 * TeamManager, and the result, reward and mission objects. Most read-only properties forward to
 * setInfo or teamMgr, so they reflect whatever those objects currently hold. The constructor
 * builds these objects and picks the module type from the mode. Initialize resets them before a
 * load, and ApplyGameLoader then copies the play type and quick flag from the loader.
 * AdjustPlayType can afterwards turn Play into Simul, based on the start inning, passInning and
 * the user's side.
 */
using UnityEngine;

using Season;

namespace Match
{
    public class DataManager
    {
        public GameMode gameMode { get; private set; }

        public GameLoader gameLoader { get; private set; }
        public PlayType playType { get; private set; }
        public bool playQuick { get; private set; }
        public int playCount { get; private set; }
        public int playRoster { get; private set; }
        
        public PlayModuleType moduleType { get; private set; }

        public SetInfo setInfo { get; private set; }
        public TeamManager teamMgr { get; private set; }

        public GameResult gameResult { get; private set; }
        public GameReward gameReward { get; private set; }
        public GameMission gameMission { get; private set; }
        
        public int gameNo { get { return setInfo.gameNo; } }
        public PlayStyle playStyle { get { return setInfo.playStyle; } }
        public int passInning { get { return setInfo.passInning; } }

        public bool isWithDH { get { return setInfo.isWithDH; } }
        public bool isAllStar { get { return setInfo.isAllStar; } }

        public int awayTeamID { get { return teamMgr.awayTeamID; } }
        public int homeTeamID { get { return teamMgr.homeTeamID; } }

        public TeamInfo userTeamInfo { get { return teamMgr.GetUserTeam(); } }
        public TeamInfo enemyTeamInfo { get { return teamMgr.GetEnemyTeam(); } }
        
        /// <summary>
        /// Both conditions are needed: a quick flag set together with PlayType.Play does not count
        /// as quick play.
        /// </summary>
        public bool isQuickPlay { get { return (playQuick && playType == PlayType.Simul); } }
        public bool isContinuGame { get { return gameLoader.isContinue; } }
        
        public HRDerby hrDerby { get; private set; }
        public GameModeInfo gameModeInfo { get; private set; }
        public bool isPanelty { get; set; }

        #region # impl
        /// <summary>
        /// Defaults are Play, not quick, count 0 and roster 1; moduleType is worked out here once
        /// from the mode and changes only through SetModuleType.
        /// </summary>
        public DataManager(GameMode mode)
        {
            gameMode = mode;
            moduleType = GetDefaultModuleType();

            setInfo = new SetInfo();
            teamMgr = new TeamManager();

            gameResult = new GameResult();
            gameReward = new GameReward();

            gameMission = new GameMission(4);

            playType = PlayType.Play;
            playQuick = false;
            playCount = 0;
            playRoster = 1;
        }

        /// <summary>
        /// Falls back to false while no loader is applied, for example right after Initialize
        /// clears it.
        /// </summary>
        public bool isWatch { get { return gameLoader != null ? gameLoader.isWatch : false; } }
        #endregion

        // load, data manager impl
        public bool Initialize()
        {
            // Play type, quick flag, count, roster, module type, hrDerby and gameModeInfo are left
            // as they are, so values set before this call survive it.
            gameLoader = null;

            setInfo.Reset();
            gameResult.Clear();
            gameReward.Clear();
            gameMission.Remove(-1);
            teamMgr.Initialize();

            return true;
        }

        /// <summary>
        /// Unlike Initialize, this leaves setInfo as it is and also drops hrDerby.
        /// </summary>
        public void Destroy()
        {
            gameLoader = null;

            gameResult.Clear();
            gameReward.Clear();
            gameMission.Remove(-1);

            teamMgr.Destroy();

            hrDerby = null;
        }

        /// <summary>
        /// A null loader returns false and keeps the previous loader, play type and quick flag.
        /// </summary>
        public bool ApplyGameLoader(GameLoader gLoader)
        {
            if (gLoader != null)
            {
                gameLoader = gLoader;

                SetPlayType(gLoader.playType);
                SetPlayQuick(gLoader.playQuick);
                
                return true;
            }

            return false;
        }

        /// <summary>
        /// Replaces the mission built in the constructor, so later Initialize and Destroy calls act
        /// on the replacement.
        /// </summary>
        public void ApplyGameMission(GameMission gameMission) { this.gameMission = gameMission; }
        public void ApplyGameModeInfo(GameModeInfo modeInfo) { gameModeInfo = modeInfo; }

        public void ApplyHRDerby(HRDerby hrDerby) { this.hrDerby = hrDerby; }
        /// <summary>
        /// Yields null when no info is stored or when the stored info is not a T, because the
        /// lookup uses an as cast.
        /// </summary>
        public T GetGameModeInfo<T>() where T : GameModeInfo { return gameModeInfo as T; }
        
        public void SetPlayType(PlayType type) { playType = type; }
        public void SetPlayQuick(bool quick) { playQuick = quick; }

        public void SetPlayCount(int count) { playCount = count; }
        public void SetPlayRoster(int roster) { playRoster = roster; }

        public void SetPlayStyle(PlayStyle style) { setInfo.playStyle = style; }
        /// <summary>
        /// Out-of-range input is pulled into 0..9: 12 becomes 9 and -3 becomes 0.
        /// </summary>
        public void SetPassInning(int inning) { setInfo.passInning = Mathf.Clamp(inning, 0, 9); }

        /// <summary>
        /// Switches Play to Simul when the start inning is before passInning (the All style then
        /// becomes AllAuto, which the inning change hands back to the person at passInning), or when
        /// the starting half does not match the chosen style for the user's side. Any other play
        /// type is left as it is.
        /// </summary>
        public void AdjustPlayType()
        {
            PlayType r = playType;
            if (playType == PlayType.Play)
            {
                #region # check type
                // Example: gameInning 3 gives startInning 7, and with passInning 8 the check 7 < 8
                // selects Simul.
                if (setInfo.startInning < passInning) { r = PlayType.Simul; if (playStyle == PlayStyle.All) SetPlayStyle(PlayStyle.AllAuto); }
                else
                {
                    switch (playStyle)
                    {
                        // The away side bats in the top half and the home side in the bottom, so
                        // the user keeps Play only when their side bats in the starting half.
                        case PlayStyle.Attack:
                            // attack (?초)
                            if (teamMgr.IsUserTeam(homeTeamID) && (setInfo.startInningType == InningType.Top)) { r = PlayType.Simul; } // home(?초)
                            if (teamMgr.IsUserTeam(awayTeamID) && (setInfo.startInningType != InningType.Top)) { r = PlayType.Simul; } // away(?초)
                            break;

                        // Mirror of Attack: the user keeps Play only when their side is fielding
                        // in the starting half.
                        case PlayStyle.Defense:
                            // defense (?말)
                            if (teamMgr.IsUserTeam(homeTeamID) && (setInfo.startInningType != InningType.Top)) { r = PlayType.Simul; } // home(?말)
                            if (teamMgr.IsUserTeam(awayTeamID) && (setInfo.startInningType == InningType.Top)) { r = PlayType.Simul; } // away(?말)
                            break;
                    }
                }
                #endregion
            }
            // The result is always written back; any other style at or after passInning leaves r
            // as Play.
            SetPlayType(r);
        }

        /// <summary>
        /// Season and Editor share Single; an unlisted mode logs an error and returns Max.
        /// </summary>
        public PlayModuleType GetDefaultModuleType()
        {
            switch (gameMode)
            {
                case GameMode.Season:
                case GameMode.Editor:
                    return PlayModuleType.Single;

                case GameMode.Versus:
                    return PlayModuleType.Network;

                case GameMode.TurnVersus:
                    return PlayModuleType.TurnVersus;

                case GameMode.Tutorial:
                    return PlayModuleType.Tutorial;

                case GameMode.HomerunMode:
                    return PlayModuleType.HomerunMode;

                case GameMode.ClubOccupy:
                    return PlayModuleType.ClubOccupy;

                default:
                    Debug.LogErrorFormat("not exist gamemode : {0}", gameMode);
                    return PlayModuleType.Max;
            }
        }

        public void SetModuleType(PlayModuleType type) { moduleType = type; }

        /// <summary>
        /// Nothing happens when no team is registered for fieldType; _idx is stored without a range
        /// check.
        /// </summary>
        public void SetStartPitcher(FieldType fieldType, int _idx)
        {
            TeamInfo info = teamMgr.GetTeam(fieldType);
            if (info != null)
            {
                info.starter = _idx;
            }
        }
    }
}

/*
 * Sets up and launches a tutorial match for a given team number. Start reads the tutorial row,
 * prepares a match DataManager in tutorial mode and fills the game settings. It then builds the
 * player's team as home and the AI team as away, and presets the out count, the opening inning
 * scores and the start inning. Finally it hands the manager to the tutorial manager and loads the
 * game scene. If the tutorial row is missing or either team fails to build, nothing is launched.
 */
using System.Collections.Generic;
using Manage;

// -------------------------------------------------------------------------------
public static class TutorialLoader
{
    public static void Start(Match.DataManager dataMgr, int teamNo, bool isWithDH)
    {
        int teamID = Utility.GetTeamIDFromTeamNO(teamNo);
        TutorialInGameData tutorialData = TutorialInGameTBL.GetData(teamNo);
        if (tutorialData == null)
        {
            return;
        }

        if (dataMgr == null)
        {
            // A missing manager is created in tutorial mode; a manager passed in is reused and
            // reinitialized.
            dataMgr = new Match.DataManager(Match.GameMode.Tutorial);
        }

        if (dataMgr != null)
        {
            dataMgr.Initialize();

            var setInfo = dataMgr.setInfo;

            setInfo.gameNo = teamNo;
            setInfo.gameLevel = Match.GameLevel.Normal;
            // Counts the innings from the start inning through the ninth, for example StartInning
            // 7 gives 3.
            setInfo.gameInning = 9 - tutorialData.StartInning + 1;
            setInfo.stadiumID = Utility.GetStadiumIDFromTeamID(teamID);
            setInfo.isWithDH = isWithDH;

            if (BuildTeam(dataMgr, tutorialData, isWithDH) == false)
            {
                return;
            }

            // Runs after BuildTeam, which creates the game loader if it was missing.
            dataMgr.gameLoader.outCount = 1;
            dataMgr.gameLoader.awayTeamInfo.inningScore.Clear();
            dataMgr.gameLoader.homeTeamInfo.inningScore.Clear();
            dataMgr.gameLoader.awayTeamInfo.inningScore.Add(new Match.xInningScore(1, 2));
            dataMgr.gameLoader.homeTeamInfo.inningScore.Add(new Match.xInningScore(1, 1));
            dataMgr.gameLoader.playInning = tutorialData.StartInning;

            MatchStart(dataMgr);
        }
    }

    private static bool BuildTeam(Match.DataManager dataMgr, TutorialInGameData gameData, bool isWithDH)
    {
        // Index 0 of the tutorial arrays is the player's side and index 1 the AI side, for
        // pitcher, team and condition alike.
        int tutorialMyPitcherID = gameData.Pitcher[0];
        int tutorialAiPitcherID = gameData.Pitcher[1];

        if (TeamFactory.Build_MyTutorialTeam(dataMgr, Utility.GetTeamIDFromTeamNO(gameData.TeamID[0]), tutorialMyPitcherID, isWithDH) == false)
        {
            return false;
        }

        // Records are built only after the team exists, since they are made from its players.
        BuildRealPlayerRecords(dataMgr, FieldType.Home);
        foreach (var player in dataMgr.teamMgr.homeTeam.players)
        {
            if (player != null)
            {
                // Both sides get the same fixed staminaScaling of 1000.
                player.staminaScaling = 1000;
                player.condition = (ConditionState)gameData.Condition[0];
            }
        }


        if (TeamFactory.Build_AITutorialTeam(dataMgr, Utility.GetTeamIDFromTeamNO(gameData.TeamID[1]), tutorialAiPitcherID, isWithDH) == false)
        {
            return false;
        }

        BuildRealPlayerRecords(dataMgr, FieldType.Away);
        foreach (var player in dataMgr.teamMgr.awayTeam.players)
        {
            if (player != null)
            {
                player.staminaScaling = 1000;
                player.condition = (ConditionState)gameData.Condition[1];
            }
        }

        return true;
    }

    private static bool BuildRealPlayerRecords(Match.DataManager matchMgr, FieldType fieldType)
    {
        var teamManager = matchMgr.teamMgr.GetTeam(fieldType);
        if (teamManager == null)
        {
            return false;
        }

        var sourceLoader = matchMgr.gameLoader;
        if (sourceLoader == null)
        {
            // A new loader copies the manager's play type and quick flag before it is attached.
            sourceLoader = new Match.GameLoader();
            sourceLoader.playType = matchMgr.playType;
            sourceLoader.playQuick = matchMgr.playQuick;

            matchMgr.ApplyGameLoader(sourceLoader);
        }

        if (sourceLoader == null)
        {
            return false;
        }

        // 36 is only the initial capacity.
        var recordList = new List<IRecord>(36);
        foreach (var player in teamManager.players)
        {
            if (player != null)
            {
                RealRecord recordBase = new RealRecord(player);
                recordList.Add(recordBase);
            }
        }

        // Records go to the loader side matching the team's own field type; any other field type
        // leaves both sides unchanged.
        switch (teamManager.fieldType)
        {
            case FieldType.Home:
                sourceLoader.homeTeamInfo.seasonRecords = recordList;
                break;

            case FieldType.Away:
                sourceLoader.awayTeamInfo.seasonRecords = recordList;
                break;
        }

        return true;
    }

    private static void MatchStart(Match.DataManager dataMgr)
    {
        // The data manager is stored before the mode switch and the scene load.
        Singleton<TutorialManager>.Inst.matchDataMgr = dataMgr;
        GameData.OnMatchMode(Match.GameMode.Tutorial);

        if (dataMgr != null)
        {
            dataMgr.SetModuleType(Match.PlayModuleType.Tutorial);
            AppScene.Load(SceneType.GamePlayScene, false);

            AppSound.StopBGMSound();
        }
    }
}

/*
 * A debug panel over gameMgr that edits the running match through gameMgr.gameInfo.
 * Inspector-tunable fields are exposed to other code through lookups such as overallValue and
 * admissionValue. Each count, inning or score change ends by raising the static onEvent so that
 * listeners can refresh. SetEffAlwaysShow switches item effects on every player of both teams.
 */
using UnityEngine;

public class cheat_util : cheatBase {

	/// <summary>
	/// Static, so a subscriber is shared by every instance; each raise checks for null, so having
	/// no subscriber is allowed.
	/// </summary>
	public static delegateVoid onEvent = null;
	public delegate void delegateVoid();

    public bool speedAccept = false;
    public float AISimulationSpeed;

    public bool stop = false;
    public bool staticOverall = false;
    public int overallAway	= 130;
    public int overallHome	= 130;
    public bool forceLack = false;
    public int LackCount = 1000000;
    public bool randomBallCount = false;
    /// <summary>
    /// Max is treated as "no direction chosen", and SetDirection returns early on it.
    /// </summary>
    public IngameDirectionType ingameDirection = IngameDirectionType.Max;
    public bool useForceAdmission = false;
    public int batterAdmissionNO = 1;
    public int pitcherAdmissionNO = 1;
    public bool useActive = false;

    /// <summary>
    /// Checked every frame, so while stop is set, timeScale is forced back to 0 even if other code
    /// changes it.
    /// </summary>
    void Update() {
        if (stop == true)
            Time.timeScale = 0f;
    }

    /// <summary>
    /// Stores the manager reference this component works with.
    /// </summary>
    public void Initialize(CheatManager mod)    {
        this.mod = mod;
    }

    /// <summary>
    /// Passing true returns overallHome and false returns overallAway; both start at 130.
    /// </summary>
    public int overallValue(bool home) {
        return home ? overallHome : overallAway;
    }

    public void SetDirection() {
        if (ingameDirection == IngameDirectionType.Max)
            return;
        // The interface is reset before the direction plays.
        gameMgr.gameInterface.OnReset();
        gameMgr.PlayDirection(ingameDirection);
    }

    public int admissionValue(bool bBatter) {
        return bBatter ? batterAdmissionNO : pitcherAdmissionNO;
    }

    /// <summary>
    /// Stops at inningLimit; for example, inning 9 with a limit of 9 stays 9, but onEvent still
    /// fires.
    /// </summary>
    public void IncInning() {
        if (gameMgr.gameInfo.inning < gameMgr.gameInfo.inningLimit)
            gameMgr.gameInfo.SetInning(gameMgr.gameInfo.inning + 1);
        if (onEvent != null) onEvent();
    }
    /// <summary>
    /// The lower bound is 1, so inning 1 stays 1; onEvent fires either way.
    /// </summary>
    public void DecInning() {
        if (gameMgr.gameInfo.inning > 1)
            gameMgr.gameInfo.SetInning(gameMgr.gameInfo.inning - 1);
        if (onEvent != null) onEvent();
    }

    public void IncStrikeCount() {
        // Any bounds on the count are left to gameInfo.
        gameMgr.gameInfo.IncStrikeCount();
        if (onEvent != null) onEvent();
    }
    public void DecStrikeCount() {
        gameMgr.gameInfo.DecStrikeCount();
        if (onEvent != null) onEvent();
    }

    public void IncBallCount() {        
        gameMgr.gameInfo.IncBallCount();
        if (onEvent != null) onEvent();
    }
    public void DecBallCount() {
        gameMgr.gameInfo.DecBallCount();
        if (onEvent != null) onEvent();
    }
    
    public void IncOutCount() {        
        gameMgr.gameInfo.IncOutCount();
        if (onEvent != null) onEvent();
    }
    public void DecOutCount() {
        gameMgr.gameInfo.DecOutCount();
        if (onEvent != null) onEvent();
    }

    /// <summary>
    /// The change goes through AddScore only when the chosen team matches the current half, which
    /// is Bottom for home and Top for away. Otherwise that team's total is raised by 10 directly.
    /// For example, home during Top adds 10 to homeScore.
    /// </summary>
    public void IncScore(bool bHome) {
        if (bHome) {
            if (gameMgr.gameInfo.inningType == Match.InningType.Bottom)
                gameMgr.gameInfo.gameScore.AddScore(10);
            else
                gameMgr.gameInfo.gameScore.homeScore += 10;
        }
        else {
            if (gameMgr.gameInfo.inningType == Match.InningType.Top)
                gameMgr.gameInfo.gameScore.AddScore(10);
            else
                gameMgr.gameInfo.gameScore.awayScore += 10;
        }
        
        if (onEvent != null) onEvent();
    }
    /// <summary>
    /// Mirrors IncScore with a step of -10, using the same half-inning routing.
    /// </summary>
    public void DecScore(bool bHome) {
        if (bHome) {
            if (gameMgr.gameInfo.inningType == Match.InningType.Bottom)
                gameMgr.gameInfo.gameScore.AddScore(-10);
            else
                gameMgr.gameInfo.gameScore.homeScore -= 10;
        }
        else {
            if (gameMgr.gameInfo.inningType == Match.InningType.Top)
                gameMgr.gameInfo.gameScore.AddScore(-10);
            else
                gameMgr.gameInfo.gameScore.awayScore -= 10;
        }
        if (onEvent != null) onEvent();
    }

    /// <summary>
    /// Sets alwaysActive and calls ActiveSetItemEffect(-1, bShow) on each player in attack batters,
    /// attack pitchers, defense pitchers and defense batters.
    /// </summary>
    public void SetEffAlwaysShow(bool bShow) {
        for (int i = 0; i < gameMgr.attackTeam.batters.Length; i++) {
            // Empty slots and players without parts are skipped, not treated as errors.
            if (gameMgr.attackTeam.batters[i] != null && gameMgr.attackTeam.batters[i].parts != null) {
                gameMgr.attackTeam.batters[i].parts.alwaysActive = bShow;
                gameMgr.attackTeam.batters[i].parts.ActiveSetItemEffect(-1, bShow);
            }
        }
        for (int i = 0; i < gameMgr.attackTeam.pitchers.Length; i++) {
            if (gameMgr.attackTeam.pitchers[i] != null && gameMgr.attackTeam.pitchers[i].parts != null) {
                gameMgr.attackTeam.pitchers[i].parts.alwaysActive = bShow;
                gameMgr.attackTeam.pitchers[i].parts.ActiveSetItemEffect(-1, bShow);
            }
        }
        for (int i = 0; i < gameMgr.defenseTeam.pitchers.Length; i++) {
            if (gameMgr.defenseTeam.pitchers[i] != null && gameMgr.defenseTeam.pitchers[i].parts != null) {
                gameMgr.defenseTeam.pitchers[i].parts.alwaysActive = bShow;
                gameMgr.defenseTeam.pitchers[i].parts.ActiveSetItemEffect(-1, bShow);
            }
        }
        for (int i = 0; i < gameMgr.defenseTeam.batters.Length; i++) {
            if (gameMgr.defenseTeam.batters[i] != null && gameMgr.defenseTeam.batters[i].parts != null) {
                gameMgr.defenseTeam.batters[i].parts.alwaysActive = bShow;
                gameMgr.defenseTeam.batters[i].parts.ActiveSetItemEffect(-1, bShow);
            }
        }
    }
}

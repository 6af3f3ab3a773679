/*
 * Holds the current match mode and its match data manager as shared static state. OnMatchMode
 * records the new mode first and then takes the manager from the singleton that owns that mode, so
 * matchDataMgr should be read only after that call. Editor mode sets the manager to null.
 */
using UnityEngine;

//==============================================
/// 게임 공용 정보
//==============================================
public static class GameData
{
    /* 현재 모드 */
    public static Match.GameMode matchMode { get; private set; }
    public static Match.DataManager matchDataMgr { get; private set; }

    public static void OnMatchMode(Match.GameMode gMode)
    {
        Debug.LogFormat("[GAME MODE] Match.GameMode change! ({0} > {1})", matchMode, gMode);

        matchMode = gMode;
        switch (matchMode)
        {
            case Match.GameMode.Season: matchDataMgr = Singleton<SeasonManager>.Inst.matchDataMgr; break;
            case Match.GameMode.Versus: matchDataMgr = Singleton<VersusManager>.Inst.matchDataMgr; break;
            case Match.GameMode.TurnVersus: matchDataMgr = Singleton<TurnVersusManager>.Inst.matchDataMgr; break;
            case Match.GameMode.Tutorial: matchDataMgr = Singleton<TutorialManager>.Inst.matchDataMgr; break;
            case Match.GameMode.HomerunMode: matchDataMgr = Singleton<HomerunManager>.Inst.matchDataMgr; break;
            case Match.GameMode.ClubOccupy: matchDataMgr = Singleton<ClubManager>.Inst.occupyMgr.matchDataMgr; break;
            case Match.GameMode.Editor: matchDataMgr = null; break;
        }

        // The check runs after the switch. It therefore also catches a mode with no case, which
        // keeps whatever manager was set before, and it logs when that manager is null.
        if (matchDataMgr == null)
            Debug.LogErrorFormat("[GAME MODE] Match.DataManager({0}) is null pointer.", matchMode);
    }
}

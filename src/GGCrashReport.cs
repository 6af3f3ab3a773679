/*
 * Wraps NMCrash behind static calls. Init sets the popup and logging options before initializing
 * with the game code and optional ID. The other methods forward the user key, breadcrumbs and
 * handled exceptions.
 */
using UnityEngine;

public class GGCrashReport
{
    //Need to call Init(GameCode, CritterismID);CritterismID is optional.
    public static void Init(string gameCode, string crittercismID = null, bool popup = false, bool logging = false)
    {
        NMCrash.SetLastCrashReportPopup(popup);
        NMCrash.SetLogging(logging);
        NMCrash.Init(gameCode, crittercismID);
    }

    public static void SetUserKey(string playerID)
    {
        NMCrash.SetUserKey(playerID);
    }

    public static void Breadcrumb(string msg)
    {
        NMCrash.LeaveBreadcrumb(msg);
    }

    public static void LogHandledExeption(System.Exception e)
    {
        NMCrash.LogHandledException(e);
    }
}

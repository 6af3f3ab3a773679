/*
 * Static facade over NMCrashAndroid: each method passes its arguments unchanged to the method of
 * the same name and returns its result. It makes no platform check of its own, so every call
 * reaches the Android implementation.
 */
using UnityEngine;
using System;
public static class NMCrash
{
    public static void Init(string gameCode, string crittercismAppID)
    {
		NMCrashAndroid.Init(gameCode, crittercismAppID);
    }
    public static void SetLastCrashReportPopup(bool isLastCrashReportPopup)
    {
		NMCrashAndroid.SetLastCrashReportPopup(isLastCrashReportPopup);
    }
    public static void SetLogging(bool isLogging)
    {
		NMCrashAndroid.SetLogging(isLogging);
    }
    public static void SetUserKey(string userKey)
    {
		NMCrashAndroid.SetUserKey(userKey);
    }
    public static bool GetOptOut()
	{
		// The false default is overwritten at once by NMCrashAndroid's answer.
		bool result = false;
		result = NMCrashAndroid.GetOptOut();
		return result;
    }
    public static void SetOptOut(bool s)
    {
		NMCrashAndroid.SetOptOut(s);
    }
    public static void SetMetadata(string[] keys, string[] values)
    {
		NMCrashAndroid.SetMetadata(keys, values);
    }
    public static void SetValue(string key, string value)
    {
		NMCrashAndroid.SetValue(key, value);
    }
    public static void LogHandledException(Exception e)
    {
		NMCrashAndroid.LogHandledException(e);
    }
    public static void LeaveBreadcrumb(string breadcrumb)
    {
		NMCrashAndroid.LeaveBreadcrumb(breadcrumb);
    }
}

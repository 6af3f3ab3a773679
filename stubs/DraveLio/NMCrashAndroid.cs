// Publisher SDK stand-in: the crash reporter plugin of the SDK.
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Stands in for the Android side of the crash reporter plugin (a native library on the device).
/// On this player it keeps the settings NMCrash gives it and writes the reports it would send to
/// the log; nothing leaves the machine. While opted out, nothing is recorded.
/// </summary>
public static class NMCrashAndroid
{
	static string gameCode;
	static string appID;
	static string userKey;
	static bool isLogging;
	static bool isLastCrashReportPopup;
	static bool isOptOut;
	static readonly Dictionary<string, string> metadata = new Dictionary<string, string>();
	static readonly List<string> breadcrumbs = new List<string>();

	public static void Init(string _gameCode, string _appID)
	{
		gameCode = _gameCode;
		appID = _appID;
		Log("Init " + gameCode + " " + appID);
	}

	public static void SetLastCrashReportPopup(bool value)	{ isLastCrashReportPopup = value; }
	public static void SetLogging(bool value)				{ isLogging = value; }
	public static void SetUserKey(string value)				{ userKey = value; }
	public static bool GetOptOut()							{ return isOptOut; }
	public static void SetOptOut(bool value)				{ isOptOut = value; }

	public static void SetMetadata(string[] keys, string[] values)
	{
		if (null == keys || null == values)
			return;
		for (int i = 0; i < keys.Length && i < values.Length; ++i)
			SetValue(keys[i], values[i]);
	}

	public static void SetValue(string key, string value)
	{
		if (isOptOut || null == key)
			return;
		metadata[key] = value;
	}

	public static void LogHandledException(Exception e)
	{
		if (isOptOut || null == e)
			return;
		Debug.LogWarning(string.Format("[NMCrash] handled exception (user {0}, {1} breadcrumbs): {2}", userKey, breadcrumbs.Count, e));
	}

	public static void LeaveBreadcrumb(string breadcrumb)
	{
		if (isOptOut)
			return;
		breadcrumbs.Add(breadcrumb);
		Log("breadcrumb " + breadcrumb);
	}

	static void Log(string text)
	{
		if (isLogging)
			Debug.Log("[NMCrash] " + text + (isLastCrashReportPopup ? " (popup on)" : ""));
	}
}

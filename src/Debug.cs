using System;
using UnityEngine;

public static class Debug
{
	public static bool isDebugBuild
	{
		get { return UnityEngine.Debug.isDebugBuild; }
	}

	// logger
	public static void Log(object message)
	{
#if DEBUG_LOG
		SystemLogger.Log( message );
#endif
	}
	
	public static void Log(object message, UnityEngine.Object context)
	{
#if DEBUG_LOG
        SystemLogger.Log(message, context);
#endif
	}

	public static void LogError(object message)
	{
#if DEBUG_LOG
        SystemLogger.LogError(message);
#endif
	}

	public static void LogError(object message, UnityEngine.Object context)
	{
#if DEBUG_LOG
        SystemLogger.LogError(message, context);
#endif
	}

	public static void LogWarning(object message)
	{
#if DEBUG_LOG
        SystemLogger.LogWarning(message);
#endif
	}

	public static void LogWarning(object message, UnityEngine.Object context)
	{
#if DEBUG_LOG
        SystemLogger.LogWarning(message, context);
#endif
	}

	public static void LogException(System.Exception ex)
	{
#if DEBUG_LOG
        SystemLogger.LogException(ex);
#endif
	}

	// method
	public static void DrawLine(Vector3 start, Vector3 end, Color color = default(Color), float duration = 0.0f, bool depthTest = true)
	{
#if DEBUG_LOG
		UnityEngine.Debug.DrawLine(start, end, color == default(Color) ? Color.white : color, duration, depthTest);
#endif
	}

	public static void DrawRay(Vector3 start, Vector3 dir, Color color = default(Color), float duration = 0.0f, bool depthTest = true)
	{
#if DEBUG_LOG
		UnityEngine.Debug.DrawRay(start, dir, color == default(Color) ? Color.white : color, duration, depthTest);
#endif
	}

	public static void Assert(bool condition)
	{
#if DEBUG_LOG
		UnityEngine.Debug.Assert(condition);
#endif
	}

	public static void LogFormat(string format, params object[] args)
	{
#if DEBUG_LOG
		Log(string.Format(format, args));
#endif
	}

	public static void LogWarningFormat(string format, params object[] args)
	{
#if DEBUG_LOG
		LogWarning(string.Format(format, args));
#endif
	}

	public static void LogErrorFormat(string format, params object[] args)
	{
#if DEBUG_LOG
		LogError(string.Format(format, args));
#endif
	}

	public static void Break()
	{
#if DEBUG_LOG
		UnityEngine.Debug.Break();
#endif
	}

	public static void DebugBreak()
	{
#if DEBUG_LOG
		UnityEngine.Debug.DebugBreak();
#endif
	}
}

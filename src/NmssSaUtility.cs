/*
 * Sends security-module calls to static Java methods on the main activity class, creating and
 * caching that AndroidJavaClass on first use. Unlike GAchieveUtility it makes no platform check.
 * The getters fall back to an empty string or -1 when getNMClass returns null.
 */
using UnityEngine;

public class NmssSaUtility
{
	private static AndroidJavaClass nmSecurity;
	
	private static AndroidJavaClass getNMClass()
	{
		if (nmSecurity == null)
		{
			nmSecurity = new AndroidJavaClass(DraveLio.CoreKitSetting.getInstance().MainActivity);
        }
		return nmSecurity;
	}

	public static void _NmssSaRun()
	{
		if (getNMClass() != null)
			getNMClass().CallStatic("_NmssSaRun");
	}

	public static string _NmssSaGetCertValue(string strToken)
	{
		if (getNMClass() != null)
			return getNMClass().CallStatic<string>("_NmssSaGetCertValue", strToken);
		return string.Empty;
	}

	public static void _NmssSaDetectAppIntgError(bool bShowMsgBox, bool bExit)
	{
		if (getNMClass() != null)
		{
			// The Java name that must match is _NmssSaDetectApkIntgError, which differs from this
			// C# method's name.
			getNMClass().CallStatic("_NmssSaDetectApkIntgError", bShowMsgBox, bExit);
		}
	}

	public static int _NmssSaGetErrorCode()
	{
		if (getNMClass() != null)
			return getNMClass().CallStatic<int>("_NmssSaGetErrorCode");
		return -1;
	}
}

/*
 * Sends tracking events to the Java class named by CoreKitSetting's MainActivity. Each call logs
 * its arguments, then calls that class's static _AFSendEvent or _AFSendPurchaseEvent.
 */
using UnityEngine;
using DraveLio;

public class GgAppsFlyer
{
    public enum AFEvtType
    {
        AFEventLaunch,
        AFEventPatchStart,
        AFEventPatchFinish,
        AFEventLogin,
        AFEventTutorial,
        AFEventPurchase
    }

    public static string GetAFEvtString(AFEvtType type)
    {
        // Returns the enum member name, so AFEventLogin gives "AFEventLogin".
        return type.ToString();
    }

    private static AndroidJavaClass javaClass;

    /// <summary>
    /// Created on first use and cached in javaClass, so every later call reuses the same class
    /// handle.
    /// </summary>
    private static AndroidJavaClass getJavaClass()
    {
        if (javaClass == null)
        {
            javaClass = new AndroidJavaClass( CoreKitSetting.getInstance().MainActivity );
        }
        return javaClass;
    }

    public static void _AFSendEvent(string evtName)
    {
        Debug.LogFormat("[GgAppsFlyer] Method: _AFSendEvent param: {0}", evtName);

        if (getJavaClass() != null)
        {
            getJavaClass().CallStatic("_AFSendEvent", evtName);
        }
    }

    public static void _AFSendPurchaseEvent(float revenue, string currency)
    {
        Debug.LogFormat("[GgAppsFlyer] Method: _AFSendPurchaseEvent param: {0}, {1}", revenue.ToString(), currency);

        if (getJavaClass() != null)
        {
            // revenue and currency are passed to the Java method as its arguments, in that order.
            getJavaClass().CallStatic("_AFSendPurchaseEvent", revenue, currency);
        }
    }
}

/*
 * Forwards tracking events to GgAppsFlyer, sending each AFEvtType as its member name.
 */
using UnityEngine;

public class GgAppTracking
{
    private static bool isEditor
    {
        get
        {
            if (Application.platform == RuntimePlatform.WindowsEditor || Application.platform == RuntimePlatform.OSXEditor)
            {
                return true;
            }

            return false;
        }
    }

    public static void _AFSendEvent(GgAppsFlyer.AFEvtType evtType)
    {
        GgAppsFlyer._AFSendEvent( evtType.ToString() );
    }

    public static void _AFSendPurchaseEvent(float revenue, string currency = "TWD")
    {
        // When no currency is given, the revenue is reported in TWD.
        GgAppsFlyer._AFSendPurchaseEvent(revenue, currency);
    }
}

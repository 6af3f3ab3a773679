/*
 * Sends achievement calls to static Java methods on the Android main activity class named in the
 * DraveLio core kit settings. The javaClass property creates that AndroidJavaClass once and caches
 * it. Each public method first returns with an error log when not on Android. On Android it logs
 * the call at warning level and invokes the Java method with the same name and arguments.
 */
using UnityEngine;

public class GAchieveUtility
{
    /// <summary>
    /// Cached class handle, null until javaClass is first read on Android.
    /// </summary>
    private static AndroidJavaClass m_javaClass;

    private static AndroidJavaClass javaClass
    {
        get
        {
            // Off Android this returns null without caching anything, so every later read checks
            // the platform again.
            if (Application.platform != RuntimePlatform.Android)
            {
                Debug.LogError("Can not call in Editor Mode");
                return null;
            }

            if (m_javaClass == null)
            {
                m_javaClass = new AndroidJavaClass(DraveLio.CoreKitSetting.getInstance().MainActivity);
            }

            return m_javaClass;
        }
    }

    /// <summary>
    /// 업적 달성량을 증감시키는 함수
    /// </summary>
    /// <param name="GAchieveId">증감시킬 업적 코드</param>
    /// <param name="count">증감될 달성량</param>
    public static void _GAIncremant(string GAchieveId, int count)
    {
        if (Application.platform != RuntimePlatform.Android)
        {
            Debug.LogError("Can not call in Editor Mode");
            return;
        }

        // javaClass is read twice in this block, but after the first read it returns the same
        // cached instance.
        if (javaClass != null)
        {
            Debug.LogWarningFormat("[PLUGINS_AOS] Method : _GAIncremant / Param1 : {0}, Param2 : {1}", GAchieveId, count);

            // The method name and argument types must match the Java static method's signature,
            // here a string and an int.
            javaClass.CallStatic("_GAIncremant", GAchieveId, count);
        }
    }

    /// <summary>
    /// 업적을 잠금해제 시키는 함수
    /// </summary>
    /// <param name="GAchieveId">잠금해제 시킬 업적 코드</param>
    public static void _GAUnlock(string GAchieveId)
    {
        if (Application.platform != RuntimePlatform.Android)
        {
            Debug.LogError("Can not call in Editor Mode");
            return;
        }

        if (javaClass != null)
        {
            Debug.LogWarningFormat("[PLUGINS_AOS] Method : _GAUnlock / Param1 : {0}", GAchieveId);

            javaClass.CallStatic("_GAUnlock", GAchieveId);
        }
    }

    /// <summary>
    /// 업적보기 화면으로 이동하는 함수
    /// </summary>
    public static void _GAShowAchieve()
    {
        if (Application.platform != RuntimePlatform.Android)
        {
            Debug.LogError("Can not call in Editor Mode");
            return;
        }

        if (javaClass != null)
        {
            Debug.LogWarningFormat("[PLUGINS_AOS] Method : _GAShowAchieve");

            javaClass.CallStatic("_GAShowAchieve");
        }
    }
}

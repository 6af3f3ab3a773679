/*
 * Passes app pause, the back key and per-frame updates on to AppMaster and AppData.
 */
using UnityEngine;

public class g_AppManager : MonoBehaviour
{
    float backTime = 0f;

    public void OnApplicationPause(bool pause)
    {
        Debug.LogWarning("g_AppManager::OnApplicationPause => " + pause);
        if (AppMaster.OnPauseEvent(pause))
        {
            // Invoke finds the method by name, so renaming OnResumeAfter1Sec breaks the resume
            // call. It is scheduled only when OnPauseEvent returns true.
            Invoke("OnResumeAfter1Sec", 1f);
        }
    }

    void OnResumeAfter1Sec()
    {
        AppMaster.OnResumeEvent();
    }

    public void Update()
    {
        if (Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.WindowsEditor)
        {
            // Unscaled time keeps the 0.5 second back-key debounce working while timeScale is 0.
            if (Input.GetKeyDown(KeyCode.Escape) && Time.unscaledTime > backTime + 0.5f)
            {
                backTime = Time.unscaledTime;
                AppMaster.OnBack();
            }
        }

        AppData.Update();
    }
}

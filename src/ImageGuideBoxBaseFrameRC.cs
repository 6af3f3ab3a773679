/*
 * A close-bar frame. Start sets its own UIPanel depth to one above the nearest panel found from
 * its parent, so it draws on top. OnClose plays the cancel sound and runs every delegate in
 * onClose.
 */
using UnityEngine;
using System.Collections.Generic;

public class ImageGuideBoxBaseFrameRC : MonoBehaviour
{
    [HideInInspector]
    public List<EventDelegate> onClose = new List<EventDelegate>();

    public UILabel Title;

    void Awake()
    {
    }

    void Start()
    {
        UIPanel baseFramePanel = NGUITools.FindInParents<UIPanel>(transform.parent.gameObject);

        if (baseFramePanel != null)
        {
            gameObject.GetComponent<UIPanel>().depth = baseFramePanel.depth + 1;
        }
    }

    public void OnClose()
    {
        AppSound.PlayUISound(UIEffectSound.Cancel);
        EventDelegate.Execute(onClose);
    }
}

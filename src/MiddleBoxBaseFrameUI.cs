/*
 * Builds a middle-size box frame in Awake. It loads the MiddleBoxBaseFrameRC prefab from
 * Resources, attaches it under this object, registers the serialized closeEvent in the frame's
 * onClose list, and sets the title from titleStringID. The label_Title property and both title
 * setters forward to that loaded frame.
 */
using UnityEngine;

public class MiddleBoxBaseFrameUI : MonoBehaviour
{
    [SerializeField]
    EventDelegate closeEvent;
    [SerializeField]
    int titleStringID;

    MiddleBoxBaseFrameRC baseFrameRC;
    public UILabel label_Title { get{ return baseFrameRC.label_Title; } }

    private void Awake()
    {
        Load();
    }

    void Load()
    {
        if (null == baseFrameRC)
        {
            GameObject prefab = Resources.Load("BoxUI/MiddleBoxBaseFrameRC") as GameObject;
            baseFrameRC = Instantiate(prefab).GetComponent<MiddleBoxBaseFrameRC>();
            GameObjectUtil.AttachObject(gameObject, baseFrameRC.gameObject);
            // As a result, the frame's OnClose runs closeEvent.
            baseFrameRC.onClose.Add(closeEvent);
            UIUtil.SetLabel(label_Title, titleStringID);
        }
    }

    /// <summary>
    /// タイトル表示
    /// </summary>
    public void SetTitleStringID(int stringID)
    {
        // Only the field is stored. The label reads it once, when Load runs in Awake.
        titleStringID = stringID;
    }
    public void SetTitleString(string title)
    {
        UIUtil.SetLabel(baseFrameRC.label_Title, title);
    }
    public void SetTitleString(int title)
    {
        UIUtil.SetLabel(baseFrameRC.label_Title, title);
    }

}

/*
 * At Awake, instantiates the shared frame prefab, attaches it as a child, adds the serialized
 * CloseEvent to its onClose list, and sets the title from titleStringID. Title and both
 * SetTitleString overloads forward to that instance, so they only work after Awake.
 * SetTitleStringID only stores the ID, which Load reads once.
 */
using UnityEngine;

public class ImageGuideBoxBaseFrameUI : MonoBehaviour
{
    [SerializeField]
    private EventDelegate CloseEvent;
    [SerializeField]
    private int titleStringID;
    public UILabel Title { get { return BaseFrameRC.Title; } }

    private ImageGuideBoxBaseFrameRC BaseFrameRC;

    void Awake()
    {
        Load();
    }

    void Load()
    {
        if (BaseFrameRC == null)
        {
            GameObject prefab = Resources.Load("BoxUI/ImageGuideBoxBaseFrameRC") as GameObject;
            BaseFrameRC = Instantiate(prefab).GetComponent<ImageGuideBoxBaseFrameRC>();
            GameObjectUtil.AttachObject(gameObject, BaseFrameRC.gameObject);
            BaseFrameRC.onClose.Add(CloseEvent);

            UIUtil.SetLabel(Title, titleStringID);
        }
    }

    public void SetTitleStringID(int stringID)
    {
        this.titleStringID = stringID;
    }

    public void SetTitleString(string title)
    {
        UIUtil.SetLabel(BaseFrameRC.Title, title);
    }

    public void SetTitleString(int title)
    {
        UIUtil.SetLabel(BaseFrameRC.Title, title);
    }
}

/*
 * Builds the lobby frame in Awake: it loads the LobbyBaseFrameRC prefab from Resources, attaches
 * it under this object, and sets its title from the serialized string ID. The Title property and
 * both SetTitleString overloads forward to that loaded frame's label.
 */
using UnityEngine;

public class LobbyBaseFrameUI : MonoBehaviour
{
    [SerializeField]
    int titleStringID;

    LobbyBaseFrameRC BaseFrameRC;
    public UILabel Title { get{ return BaseFrameRC.Title; } }

    private void Awake()
    {
        Load();
    }

    void Load()
    {
        // The null check keeps Load from creating a second frame.
        if (null == BaseFrameRC)
        {
            GameObject prefab = Resources.Load("BoxUI/LobbyBaseFrameRC") as GameObject;
            BaseFrameRC = Instantiate(prefab).GetComponent<LobbyBaseFrameRC>();
            GameObjectUtil.AttachObject(gameObject, BaseFrameRC.gameObject);     
            UIUtil.SetLabel(Title, titleStringID);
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
        UIUtil.SetLabel(BaseFrameRC.Title, title);
    }
    public void SetTitleString(int title)
    {
        UIUtil.SetLabel(BaseFrameRC.Title, title);
    }

}

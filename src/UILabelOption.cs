/*
 * Applies a configured label style to a child UILabel. Awake finds the label and calls Refresh,
 * which looks up optionID in UILabelOptionTBL and passes the row to UIUtil.SetLabel, but only when
 * isUsed is set and a row exists. Each setter stores its value, then calls Refresh.
 */
using UnityEngine;

// UILabel特殊配置列表
public partial class UILabelOption : MonoBehaviour
{
	[SerializeField]
    private bool isUsed = false;
[SerializeField]
    private int labelOptionID = 0;

    public UILabel uiLabel { get; private set; }
    public int optionID
    {
        get { return labelOptionID; }
        private set { labelOptionID = value; }
    }
    public bool isValid { get { return isUsed; } }

    void Awake()
    {
        if (null == uiLabel)
        {
            uiLabel = GameObjectUtil.FindChildInComponent<UILabel>(transform);
        }
        Refresh();
    }

    public void Refresh()
    {
        if (isValid)
        {
            LabelOptionData _d = UILabelOptionTBL.GetData(optionID);
            if (_d != null)
            {
                UIUtil.SetLabel(uiLabel, _d);
            }
        }
    }

    public void SetIsUsed(bool bUsed)
    {
        isUsed = bUsed;
        Refresh();
    }

    public void SetOptionID(int uID)
    {
        optionID = uID;
        Refresh();
    }


}

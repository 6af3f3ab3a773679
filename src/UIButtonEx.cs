using UnityEngine;

/// <summary>
/// Button with a text label whose colour follows the enabled state, and a sprite that can be
/// swapped by name.
/// </summary>
[AddComponentMenu("NGUI/Interaction/ButtonEx")]
public class UIButtonEx : UIButton
{
    [HideInInspector]
    public UILabel textLabel;
    [HideInInspector]
    public Color NormalTextColor = Color.white;
    [HideInInspector]
    public Color DisableTextColor = Color.gray;

    public string text
    {
        get
        {
            return textLabel != null ? textLabel.text : string.Empty;
        }
        set
        {
            if (textLabel != null)
                textLabel.text = value;
        }
    }

    /// <summary>
    /// Enables or disables the button; the label takes the normal or disabled text colour.
    /// </summary>
    public void SetButtonEnable(bool bEnable)
    {
        isEnabled = bEnable;
        if (textLabel != null)
            textLabel.color = bEnable ? NormalTextColor : DisableTextColor;
    }

    /// <summary>
    /// Swaps the button's sprite; it becomes the normal sprite the button returns to after a press.
    /// </summary>
    public void ChangeSprite(string spriteName)
    {
        normalSprite = spriteName;
    }
}

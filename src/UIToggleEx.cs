/*
 * Adds label and sprite tinting to an NGUI toggle. Checked, normal and pressed colours are applied
 * from Start, the value setter, Set, and press and hover events. Setting value to true tints this
 * toggle and unchecks the others in its group. Setting it to false tints to normal and calls
 * Set(false, true), which runs the base toggle's Set and tints again. OnClick flips value unless
 * the toggle is disabled, its collider is off, or the touch ID is -2.
 */
using UnityEngine;

/// <summary>
/// UI Toggle control. Can be used with a checkbox, or as part of a group (like character selection toggles).
/// </summary>
[ExecuteInEditMode]
[AddComponentMenu("NGUI/Interaction/ToggleEx")]
public class UIToggleEx : UIToggle
{
    [HideInInspector]
    public UILabel textLabel;
    [HideInInspector]
    public UISprite sprite;
    [HideInInspector]
    public object param;
    [HideInInspector]
    public Color NormalColor = Color.white;
    [HideInInspector]
    public Color CheckColor = Color.white;
    [HideInInspector]
    public Color PressColor = Color.white;
    [HideInInspector]
    public Color NormalSpriteColor = Color.white;
    [HideInInspector]
    public Color CheckSpriteColor = Color.white;

    /// <summary>
    /// Whether the checkbox is checked.
    /// </summary>

    public bool value
    {
        get { return base.value; }
        set
        {
            base.value = value;
            if (base.value)
            {
                if (textLabel != null)
                    textLabel.color = CheckColor;
                if (sprite != null)
                    sprite.color = CheckSpriteColor;

                // This unchecks every other toggle in the same non-zero group, whatever its type.
                for (int i = 0, imax = UIToggle.list.size; i < imax; ++i)
                {
                    UIToggle cb = list[i];
                    if (cb != this && cb.group == group && group != 0)
                    {
                        // UIToggleEx members go through this class's setter, so their colours
                        // change too; other toggles are switched through the base property.
                        UIToggleEx ex = cb as UIToggleEx;
                        if (ex != null)
                            ex.value = false;
                        else
                            cb.value = false;
                    }
                }
            }
            else
            {
                if (textLabel != null)
                    textLabel.color = NormalColor;
                if (sprite != null)
                    sprite.color = NormalSpriteColor;

                // Set tints again with the same normal colours after the base Set notifies, so an
                // unchecked toggle is coloured twice.
                Set(false, true);
            }
        }
    }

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
    /// Colours the label and sprite for the serialized state, then runs the base toggle's start.
    /// </summary>
    public void Start()
    {
        if (base.value)
        {
            if (textLabel != null)
                textLabel.color = CheckColor;
            if (sprite != null)
                sprite.color = CheckSpriteColor;
        }
        else
        {
            if (textLabel != null)
                textLabel.color = NormalColor;
            if (sprite != null)
                sprite.color = NormalSpriteColor;
        }
        base.Start();
    }

    private void OnClick()
    {
        if (base.enabled && this.isColliderEnabled && UICamera.currentTouchID != -2)
        {
            this.value = !this.value;
        }
    }

    void OnPress(bool bPress)
    {
        if (textLabel != null)
        {
            if (bPress)
            {
                // When PressColor equals NormalColor, as with the all-white defaults, pressing
                // keeps the current colour, so a checked label stays CheckColor.
                if (PressColor != NormalColor)
                    textLabel.color = PressColor;
            }
            else
            {
                // Release restores the colour for the current checked state.
                textLabel.color = value ? CheckColor : NormalColor;
            }
        }
    }

    protected void OnHover(bool isOver)
    {
        if (textLabel != null)
        {
            if (isOver)
            {
                if (PressColor != NormalColor)
                    textLabel.color = PressColor;
            }
            else
            {
                // Leaving hover restores the state colour, the same way a release does.
                textLabel.color = value ? CheckColor : NormalColor;
            }
        }
    }

    /// <summary>
    /// Toggle the checkbox without animating.
    /// </summary>

    public void Set(bool state, bool notify = true)
    {
        // The label and the sprite are both recoloured here.
        base.Set(state, notify);
        if (textLabel != null)
            textLabel.color = state ? CheckColor : NormalColor;
        if (sprite != null)
            sprite.color = state ? CheckSpriteColor : NormalSpriteColor;
    }
}

using UnityEngine;

/// <summary>
/// Button whose label and sprite take a table look per state (normal, pressed, disabled), in the
/// way UIToggleGx does for checked states.
/// </summary>
[ExecuteInEditMode]
[AddComponentMenu("NGUI/QuabeMex/ButtonGx")]
public class UIButtonGx : UIButton
{
    [HideInInspector]
    public UILabel textLabel;
    [HideInInspector]
    public bool isUseText = false;
    [HideInInspector]
    public UISprite sprite;
    [HideInInspector]
    public bool isUseSprite = false;
    // 正常文字颜色
    [HideInInspector]
    public GarlaNia.Editor.TextColor ntColor = GarlaNia.Editor.TextColor.init;
    // 触碰（按下）文字颜色
    [HideInInspector]
    public GarlaNia.Editor.TextColor ptColor = GarlaNia.Editor.TextColor.init;
    // 禁用文字颜色
    [HideInInspector]
    public GarlaNia.Editor.TextColor dtColor = GarlaNia.Editor.TextColor.init;
    // 正常精灵颜色
    [HideInInspector]
    public GarlaNia.Editor.SpriteColor nsColor = GarlaNia.Editor.SpriteColor.init;
    // 触碰（按下）精灵颜色
    [HideInInspector]
    public GarlaNia.Editor.SpriteColor psColor = GarlaNia.Editor.SpriteColor.init;
    // 禁用精灵颜色
    [HideInInspector]
    public GarlaNia.Editor.SpriteColor dsColor = GarlaNia.Editor.SpriteColor.init;

    bool bBackUp = false;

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

    void Start()
    {
        // The normal entries are backed up from the label and sprite as authored, once.
        if (!bBackUp)
        {
            bBackUp = true;
            ntColor.BackUp(textLabel);
            nsColor.BackUp(sprite);
        }
        SetSubWidgets(isEnabled ? State.Normal : State.Disabled);
    }

    public override void SetState(State state, bool immediate)
    {
        base.SetState(state, immediate);
        if (bBackUp)
            SetSubWidgets(state);
    }

    public void SetSubWidgets(State state)
    {
        // Hover shows the normal look; only press and disable change it.
        if (null != textLabel)
        {
            if (state == State.Pressed)
            { ptColor.Apply(ref textLabel, isUseText); }
            else if (state == State.Disabled)
            { dtColor.Apply(ref textLabel, isUseText); }
            else
            { ntColor.Apply(ref textLabel, isUseText); }
        }
        if (null != sprite)
        {
            if (state == State.Pressed)
            { psColor.Apply(ref sprite, isUseSprite); }
            else if (state == State.Disabled)
            { dsColor.Apply(ref sprite, isUseSprite); }
            else
            { nsColor.Apply(ref sprite, isUseSprite); }
        }
    }
}

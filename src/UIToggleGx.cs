/*
 * Tints a label and a sprite through per-state colour records of the TextColor and SpriteColor
 * types: normal, checked and pressed. Start calls BackUp on the normal records with the widgets
 * and applies the record for the current state. The value setter and Set go through SetSubWidgets
 * to apply the checked or normal record, and OnPress applies the pressed record while held. The
 * OnBatch methods give the checked and pressed records the normal record's table IDs, the OnReset
 * methods reset those two, and the SetSub methods change one state's record and update the widget
 * at once when that state is showing.
 */
using UnityEngine;

[ExecuteInEditMode]
[AddComponentMenu("NGUI/QuabeMex/ToggleGx")]
public partial class UIToggleGx : UIToggle
{
    [HideInInspector]
    public UILabel textLabel;
    [HideInInspector]
    public bool isUseText = false;
    [HideInInspector]
    public UISprite sprite;
    [HideInInspector]
    public bool isUseSprite = false;
    [HideInInspector]
    public object param;
    // 正常文字颜色
    [HideInInspector]
    public GarlaNia.Editor.TextColor ntColor = GarlaNia.Editor.TextColor.init;
    // 选中文字颜色
    [HideInInspector]
    public GarlaNia.Editor.TextColor ctColor = GarlaNia.Editor.TextColor.init;
    // 触碰（按下）文字颜色
    [HideInInspector]
    public GarlaNia.Editor.TextColor ptColor = GarlaNia.Editor.TextColor.init;
    // 正常精灵颜色
    [HideInInspector]
    public GarlaNia.Editor.SpriteColor nsColor = GarlaNia.Editor.SpriteColor.init;
    // 选中精灵颜色
    [HideInInspector]
    public GarlaNia.Editor.SpriteColor csColor = GarlaNia.Editor.SpriteColor.init;
    // 触碰（按下）精灵颜色
    [HideInInspector]
    public GarlaNia.Editor.SpriteColor psColor = GarlaNia.Editor.SpriteColor.init;

    /// <summary>
    /// Whether the checkbox is checked.
    /// </summary>

    public override bool value
    {
        get { return base.value; }
        set
        {
            bool bState = base.value;
            base.value = value;
            // SetSubWidgets runs only when the checked state actually changes, so assigning the
            // current value leaves the colours alone.
            if (base.value != bState)
            {
                SetSubWidgets(base.value);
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
    public void Start()
    {
        // Label
        if (null != textLabel)
        {
            ntColor.BackUp(textLabel);
            if (base.value)
            { ctColor.Apply(ref textLabel, isUseText); }
            else
            { ntColor.Apply(ref textLabel, isUseText); }
        }
        // Sprite
        if (null != sprite)
        {
            nsColor.BackUp(sprite);
            if (base.value)
            { csColor.Apply(ref sprite, isUseSprite); }
            else
            { nsColor.Apply(ref sprite, isUseSprite); }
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

    /// <summary>
    /// There is no hover handling. A release reapplies the checked or normal record chosen from
    /// base.value, and isUseText or isUseSprite is passed to each Apply.
    /// </summary>
    void OnPress(bool bPress)
    {
        if (textLabel != null)
        {
            if (bPress)
            { ptColor.Apply(ref textLabel, isUseText); }
            else if(base.value)
            { ctColor.Apply(ref textLabel, isUseText); }
            else
            { ntColor.Apply(ref textLabel, isUseText); }
        }
        if (null != sprite)
        {
            if (bPress)
            { psColor.Apply(ref sprite, isUseSprite); }
            else if (base.value)
            { csColor.Apply(ref sprite, isUseSprite); }
            else
            { nsColor.Apply(ref sprite, isUseSprite); }
        }
    }

    /// <summary>
    /// Toggle the checkbox without animating.
    /// </summary>

    public override void Set(bool state, bool notify = true)
    {
        base.Set(state, notify);
        // This repaints even when state equals the current value, unlike the value setter.
        SetSubWidgets(state);
    }

    public void SetSubWidgets(bool state)
    {
        // When the toggle's validator rejects the state, the widgets keep their current colours.
        if (validator != null && !validator(state))
        { return;}

        // label.
        if (null != textLabel)
        {
            if (state)
            { ctColor.Apply(ref textLabel, isUseText); }
            else
            { ntColor.Apply(ref textLabel, isUseText); }
        }
        // sprite.
        if (null != sprite)
        {
            if (state)
            { csColor.Apply(ref sprite, isUseSprite); }
            else
            { nsColor.Apply(ref sprite, isUseSprite); }
        }
	}

    // b.****** 方便问题。设置完成后，2个必须数值会与正常一致，故需要调用以下****** //
    public void OnBatchTextToNormal()
    {
        // Afterwards the checked and pressed text records carry the normal record's colorID and
        // optionID.
        ctColor.BackUp(textLabel);
        ctColor.SetTBLID(ntColor.colorID, ntColor.optionID);

        ptColor.BackUp(textLabel);
        ptColor.SetTBLID(ntColor.colorID, ntColor.optionID);
    }

    public void OnResetText()
    {
        ctColor.Reset();
        ptColor.Reset();
    }

    public void OnBatchSpriteToNormal()
    {
        // Sprite records take only colorID from the normal record.
        csColor.BackUp(sprite);
        csColor.SetTBLID(nsColor.colorID);

        psColor.BackUp(sprite);
        psColor.SetTBLID(nsColor.colorID);
    }

    public void OnResetSprite()
    {
        csColor.Reset();
        psColor.Reset();
    }
    // e.****** 方便问题。设置完成后，2个必须数值会与正常一致，故需要调用以下****** //

    public void SetSubLabelColor(Color _c, bool state = false)
    {
		if (state)
		{
	        this.ctColor.color = _c;
		}
		else
		{
	        this.ntColor.color = _c;
		}
        // The label changes now only if the toggle currently shows the edited state; otherwise the
        // label is unchanged until that state is applied.
        if (this.value == state && null != this.textLabel)
        {
            this.textLabel.color = _c;
        }
    }

    public void SetSubSprite(string spriteName, bool state = false)
    {
		if (state)
		{
            this.csColor.spriteName = spriteName;
		}
		else
		{
            this.nsColor.spriteName = spriteName;
		}
        // Same rule for the sprite name: it shows immediately only when the edited state is the
        // current one.
        if (this.value == state && null != this.sprite)
        {
            this.sprite.spriteName = spriteName;
        }
    }

    public void SetSubSpriteColor(Color _c, bool state = false)
    {
		if (state)
		{
	        this.csColor.color = _c;
		}
		else
		{
	        this.nsColor.color = _c;
		}
        // Same rule for the sprite colour.
        if (this.value == state && null != this.sprite)
        {
            this.sprite.color = _c;
        }
    }

}

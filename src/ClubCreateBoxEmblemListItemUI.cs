/*
 * Represents one selectable cell in the emblem pickers. Each Apply overload takes one table row
 * type, records the cell's uID and kind, and fills the texture, sprite or color from that row.
 * Only design cells keep a lock sprite and tooltip; the other kinds hide both. Owners assign
 * onClickAction and drive the highlight with SetValue and SetTextureColor. Clicks pass through
 * OnClickAction, which blocks locked designs before calling back with uID.
 */
using UnityEngine;

public class ClubCreateBoxEmblemListItemUI : UIBase
{
    public enum Type
    {
        Design,
        BackDesign,
        BackColor,
        BackSkin,
    }

    [SerializeField] private UIToggle toggle_Object;
    [SerializeField] private UITexture texture_Item;
    [SerializeField] private UISprite sprite_Item;
    [SerializeField] private UISprite sprite_Select;
    [SerializeField] private UISprite sprite_Lock;
    [SerializeField] private ToolTipRC toolTip;

    /// <summary>
    /// The owner lists compare this uID against the current selection, and onClickAction passes it
    /// back on click.
    /// </summary>
    public int uID { get; private set; }
    public bool isShow { get; private set; }

    /// <summary>
    /// Reads the owned emblem marks from the ClubManager singleton on every access, so lock checks
    /// reflect ownership at the moment of the call.
    /// </summary>
    public Club.EmblemMarks ownedMarks { get { return Singleton<ClubManager>.Inst.ownedEmblem; } }

    public System.Action<int> onClickAction;
    private Type uiType { get; set; }

    public bool Apply(EmblemDesignData data)
    {
        if (data == null) return false;

        uiType = Type.Design;
        uID = data.uID;
        isShow = data.isShow;

        if (texture_Item != null) UIUtil.SetTexture(texture_Item, Club.Utility.GetEmblemIcon(data.rescName));
        if (toggle_Object != null) toggle_Object.enabled = IsLock();
        if (sprite_Lock != null) UIUtil.SetActive(sprite_Lock, IsLock());
        // The design tooltip text is looked up by its string number and anchored at the top-right
        // pivot.
        if (toolTip != null) toolTip.Apply(Manage.Utility.GetString(data.tooltipNO), UIWidget.Pivot.TopRight);

        return true;
    }

    public bool Apply(EmblemBackDesignData data)
    {
        if (data == null) return false;

        uiType = Type.BackDesign;
        uID = data.uID;

        if (sprite_Item != null) UIUtil.SetSprite(sprite_Item, data.rescName);
        if (sprite_Lock != null) UIUtil.SetActive(sprite_Lock, false);
        if (toolTip != null) UIUtil.SetActive(toolTip, false);

        return true;
    }

    public bool Apply(EmblemBackColorData data)
    {
        if (data == null) return false;

        uiType = Type.BackColor;
        uID = data.uID;

        if (sprite_Item != null) UIUtil.SetColor(sprite_Item, data.color);
        // The selection sprite takes the swatch's own color, so the highlight matches the color it
        // marks.
        if (sprite_Select != null) UIUtil.SetColor(sprite_Select, data.color);
        if (sprite_Lock != null) UIUtil.SetActive(sprite_Lock, false);
        if (toolTip != null) UIUtil.SetActive(toolTip, false);

        return true;
    }

    public bool Apply(EmblemBackSkinData data)
    {
        if (data == null) return false;

        uiType = Type.BackSkin;
        uID = data.uID;

        if (texture_Item != null) UIUtil.SetTexture(texture_Item, Club.Utility.GetEmblemBGSKin(data.rescName));
        if (sprite_Lock != null) UIUtil.SetActive(sprite_Lock, false);
        if (toolTip != null) UIUtil.SetActive(toolTip, false);

        return true;
    }

    public void SetValue(bool bValue)
    {
        if (sprite_Select != null)
            UIUtil.SetActive(sprite_Select, bValue);
    }

    public void SetTextureColor(bool isActive)
    {
        if (texture_Item != null)
        {
            // Selected cells use CustomColor.Color_07, and all others are dimmed to a dark grey
            // with equal RGB channels.
            UIUtil.SetColor(texture_Item, (isActive) ? CustomColor.Color_07 : new UIColor(0.27450982f, 0.27450982f, 0.27450982f));
        }
    }

    public void OnClickAction()
    {
        // A locked design swallows the click, so its owner is never notified.
        if (IsLock()) return;

        if (onClickAction != null) onClickAction(uID);
    }

    public void OnClickSound()
    {
        AppSound.PlayUISound(UIEffectSound.MenuSelect);
    }

    public void OnShowToolTip()
    {
        // Hover handlers toggle the tooltip. Non-design Apply overloads hide it first, so it only
        // appears while hovered.
        UIUtil.SetActive(toolTip, true);
    }

    public void OnHideToolTip()
    {
        UIUtil.SetActive(toolTip, false);
    }

    private bool IsLock()
    {
        // Only design cells can be locked; back design, back color and back skin cells always
        // return false.
        if (uiType != Type.Design) return false;

        // A design is locked only when it is not marked isShow and its uID is not among the owned
        // marks. For example, isShow false with an unowned uID gives true.
        return !isShow && !ownedMarks.isContain(uID) ? true : false;
    }
}

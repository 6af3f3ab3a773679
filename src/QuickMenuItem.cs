/*
 * Draws one entry of a collapsible quick menu as a Main, Sub or Quick item and forwards its clicks
 * through the public Action fields. Apply runs Init on first use, fixes itemType, then colours the
 * background, selection, arrow, icon and label by that type. Sub items are attached under another
 * item's table through AddItem, and Refresh resets the open state recursively through that child
 * list. OpenMenu and CloseMenu only raise onUpdate with the item's data or null. Expanding and
 * collapsing happen in SetSelect, which opens the item whose data matches by reference and closes
 * any other.
 */
using UnityEngine;


using System;
using System.Collections.Generic;


public class QuickMenuItem : UIBase
{
    [SerializeField]
    UISprite sprite_BackGround;

    [SerializeField]
    UISprite sprite_Select;

    [SerializeField]
    UISprite sprite_Line;

    [SerializeField]
    UISprite sprite_Arrow;

    [SerializeField]
    UISprite sprite_Icon;

    [SerializeField]
    UILabel label_Title;

    [SerializeField]
    UITable uiTable;

    [SerializeField]
    TweenScale tweenScale;

    /// <summary>
    /// Init copies this into tweenScale.duration, so changing it later has no effect until Init
    /// runs again.
    /// </summary>
    public float duration = 5.0f;

    public Action<int, int> onClickItem;
    public Action onClickMenuSelectSound;
    public Action onClickOKSound;
    public Action<CommonQuickMenuData> onUpdate;
    public Action onFinished;

    /// <summary>
    /// Kept as a field so one delegate wraps OnFinished in tweenScale's finish list.
    /// </summary>
    EventDelegate onFinishedTween;

    /// <summary>
    /// Holds the child items added through AddItem; Refresh walks them recursively.
    /// </summary>
    List<QuickMenuItem> lstItem;

    /// <summary>
    /// Lets Apply call Init lazily, only the first time.
    /// </summary>
    bool isInit = false;

    public CommonQuickMenuData data { get; private set; }
    /// <summary>
    /// Stays Main, the enum's first value, until SetType assigns another.
    /// </summary>
    public type itemType { get; private set; }
    public bool isOpen { get; private set; }

    /// <summary>
    /// When no TweenScale is serialized, the one on uiTable is used, so uiTable must be set in that
    /// case. isOpen starts false so SetArrow draws the closed arrow.
    /// </summary>
    public override void Init()
    {
        if (lstItem == null)
        {
            lstItem = new List<QuickMenuItem>();
        }

        onFinishedTween = new EventDelegate(OnFinished);
    
        if (tweenScale == null)
        {
            tweenScale = uiTable.GetComponent<TweenScale>();
        }
        tweenScale.duration = duration;
        tweenScale.AddOnFinished(onFinishedTween);

        isOpen = false;
        isInit = true;
    }

    /// <summary>
    /// QuickType.Max means use the data's own type, and any other value overrides it; for example,
    /// Apply(data, QuickType.Sub) makes a Sub item whatever data.type is. SetType must run first
    /// because each following setter branches on itemType.
    /// </summary>
    public void Apply(CommonQuickMenuData data, QuickType quickType = QuickType.Max)
    {
        if(!isInit)
        {
            Init();
        }

        this.data = data;
        SetType(quickType == QuickType.Max ? data.type : quickType);

        SetBG();
        SetSelectBG();
        SetArrow();
        SetIconSprite(data.sprite_Name);
        SetLabel(data.stringID);
        // Sub items start with the line hidden; SetSelect can show it again.
        if (itemType == type.Sub)
        {
            UIUtil.SetActive(sprite_Line, false);
        }
    }

    public enum type
    {
        Main,
        Sub,
        Quick,
        Max,
    }

    /// <summary>
    /// Any value other than Main, Sub and Quick, such as Max, leaves itemType as it was.
    /// </summary>
    void SetType(QuickType type)
    {
        switch(type)
        {
            case QuickType.Main:
                itemType = QuickMenuItem.type.Main;
                break;
            case QuickType.Sub:
                itemType = QuickMenuItem.type.Sub;
                break;
            case QuickType.Quick:
                itemType = QuickMenuItem.type.Quick;
                break;
        }
    }

    /// <summary>
    /// Sub items get a fixed colour; every other type gets table colour 7.
    /// </summary>
    void SetBG()
    {
        if (sprite_BackGround != null)
        {
            Color color;
            if (itemType != type.Sub)
            {
                color = ContentsColorTBL.GetColor(7);
            }
            else
            {
                color = new Color(0.18039216f, 0.22352941f, 0.2784314f); // 2E3947
            }

            UIUtil.SetColor(sprite_BackGround, color);
        }
    }

    /// <summary>
    /// The highlight colour is chosen by type but the highlight is left hidden; clicks and
    /// SetSelect show it.
    /// </summary>
    void SetSelectBG()
    {
        if (sprite_Select != null)
        {
            Color color;
            if (itemType != type.Sub)
            {
                color = new Color(27.0f / 255.0f, 166.0f / 255.0f, 254.0f / 255.0f); // 1BA6FE
            } else {
                color = new Color(0.3764706f, 0.46666667f, 0.5803922f); // 607794
            }
            UIUtil.SetColor(sprite_Select, color);
            UIUtil.SetActive(sprite_Select, false);
        }
    }

    /// <summary>
    /// Only Main items show the arrow. Open flips it with a y scale of -1 and table colour 7,
    /// closed restores scale one and the dark colour. Other types hide it, and nothing changes
    /// while data is null.
    /// </summary>
    void SetArrow()
    {
        if (sprite_Arrow != null && data != null)
        {
            if (itemType == type.Main)
            {
                if (isOpen)
                {
                    UIUtil.SetColor(sprite_Arrow, ContentsColorTBL.GetColor(7));
                    sprite_Arrow.transform.localScale = new Vector3(1,-1, 1);
                }
                else
                {
                    UIUtil.SetColor(sprite_Arrow, new Color(0.18039216f, 0.22352941f, 0.2784314f));
                    sprite_Arrow.transform.localScale = Vector3.one;
                }
            }
            else
            {
                UIUtil.SetActive(sprite_Arrow, false);
            }
           
        }
    }

    /// <summary>
    /// A sprite name of "0" marks no icon and falls back to the fixed sprite, which Sub items
    /// always use.
    /// </summary>
    void SetIconSprite(string spriteName)
    {
        if (itemType != type.Sub)
        {
            if (spriteName != "0")
            {
                UIUtil.SetSprite(sprite_Icon, spriteName);
            }
            else
            {
                UIUtil.SetSprite(sprite_Icon, "Q_ICON_012");
            }
        }
        else
        {
            UIUtil.SetSprite(sprite_Icon, "Q_ICON_012");
        }
    }

    void SetIcon(Color color)
    {
        if (sprite_Icon != null)
        {
            UIUtil.SetColor(sprite_Icon, color);
        }
    }

    /// <summary>
    /// Main labels use the dark colour, Sub and Quick labels use table colour 7, and any other type
    /// stays white.
    /// </summary>
    void SetLabel(int stringID)
    {
        Color color = Color.white;
        switch (itemType)
        {
            case type.Main:
                color = new Color(0.18039216f, 0.22352941f, 0.2784314f); // 2E3947
                break;
            case type.Sub:
                color = ContentsColorTBL.GetColor(7);
                break;
            case type.Quick:
                color = ContentsColorTBL.GetColor(7);
                break;
        }
        SetLabel(stringID, color);
    }

    void SetLabel(int stringID, Color color)
    {
        if (label_Title != null)
        {
            UIUtil.SetLabel(label_Title, stringID, color);
        }
    }

    public void SetLabel(string string_Title)
    {
        if (label_Title != null)
        {
            UIUtil.SetLabel(label_Title, string_Title);
        }
    }

    /// <summary>
    /// Null table or item is ignored, and lstItem must already exist, which Init ensures. The child
    /// is parented under the table and laid out, then Refresh collapses this item and every item
    /// below it.
    /// </summary>
    public void AddItem(QuickMenuItem item)
    {
        if (uiTable == null || item == null)
        {
            return;
        }
        GameObjectUtil.AttachObject(uiTable.gameObject, item.gameObject);
        lstItem.Add(item);
        uiTable.repositionNow = true;
        uiTable.Reposition();
        Refresh();
    }

    /// <summary>
    /// Sample(0, true) snaps the scale tween to its start value without playing it. isOpen becomes
    /// false, so the next matching SetSelect plays forward again.
    /// </summary>
    public void Refresh()
    {       
        isOpen = false;
        tweenScale.Sample(0.0f, true);
        UIUtil.SetActive(sprite_Select, false);
        foreach (var item in lstItem)
        {
            item.Refresh();
        }
    }

    /// <summary>
    /// Main items raise open or close but do not change isOpen here; only SetSelect and Refresh
    /// change it. Sub items do nothing, not even the sound, without onClickItem. Quick items close
    /// the menu first even when onClickItem is null.
    /// </summary>
    public void OnClickItem()
    {
        if (data != null)
        {
            switch (itemType)
            {
                case type.Main:
                    if (onClickMenuSelectSound != null)
                    {
                        onClickMenuSelectSound();
                    }

                    if (isOpen)
                    {
                        CloseMenu();
                    }
                    else
                    {
                        OpenMenu();
                    }
                    break;
                case type.Sub:
                    if (onClickItem != null)
                    {
                        if (onClickOKSound != null)
                        {
                            onClickOKSound();
                        }

                        onClickItem(data.link_Type, data.link_Sub_Type);
                        UIUtil.SetActive(sprite_Select, true);
                    }
                    break;
                case type.Quick:
                    CloseMenu();
                    if (onClickItem != null)
                    {
                        if (onClickOKSound != null)
                        {
                            onClickOKSound();
                        }

                        onClickItem(data.link_Type, data.link_Sub_Type);
                        UIUtil.SetActive(sprite_Select, true);
                    }
                    break;
            }
        }
    }

    /// <summary>
    /// The open request is reported as this item's data, while CloseMenu reports null.
    /// </summary>
    void OpenMenu()
    {
        if (onUpdate != null)
        {
            onUpdate(data);
        }
    }

    void CloseMenu()
    {
        if (onUpdate != null)
        {
            onUpdate(null);
        }
    }

    /// <summary>
    /// Raised by tweenScale when a play finishes, through the delegate added in Init.
    /// </summary>
    void OnFinished()
    {
        if (onFinished != null)
        {
            onFinished();
        }
    }

    /// <summary>
    /// The match is by reference. The matching item turns white, shows its highlight and line, and
    /// plays forward only when closed, sampled at 0 so it starts from the start value. Any other
    /// item turns dark, hides both, and plays in reverse only when open. SetArrow runs last so the
    /// arrow follows the new isOpen.
    /// </summary>
    public void SetSelect(CommonQuickMenuData data)
    {
        if (this.data == data)
        {
            SetLabel(this.data.stringID, Color.white);
            SetIcon(Color.white);
            if (sprite_Select != null)
            {
                UIUtil.SetActive(sprite_Select, true);
            }
            if (sprite_Line != null)
            {
                UIUtil.SetActive(sprite_Line, true);
            }
            if (!isOpen)
            {
                tweenScale.PlayForward();
                tweenScale.Sample(0, false);
                isOpen = true;
            }

            SetArrow();
        }
        else
        {
            SetLabel(this.data.stringID, new Color(0.18039216f, 0.22352941f, 0.2784314f));
            SetIcon(new Color(0.18039216f, 0.22352941f, 0.2784314f));
            if (sprite_Select != null)
            {
                UIUtil.SetActive(sprite_Select, false);
            }
            if (sprite_Line != null)
            {
                UIUtil.SetActive(sprite_Line, false);
            }
            if (isOpen)
            {
                tweenScale.PlayReverse();
                isOpen = false;
            }
            SetArrow();
        }
    }
}

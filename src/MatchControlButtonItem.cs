/*
 * Generic match button whose click, press, release and game-state hooks all forward to assignable
 * delegates, so the owner defines its behaviour. OnEnter first lets onActive decide visibility,
 * then calls onEnter only if the item ended up active. OnUpdate and OnExit fire regardless of
 * visibility.
 */
using UnityEngine;

public class MatchControlButtonItem : UIBase, Match.IGameStateUI
{
    [SerializeField] UIButton button_Object;
    [SerializeField] UILabel label_Name;
    public System.Action onClick;
    public System.Action onPress;
    public System.Action onRelease;
    public System.Action<Match.StateType> onEnter;
    public System.Action<Match.StateType> onUpdate;
    public System.Action<Match.StateType> onExit;
    public System.Action<MatchControlButtonItem, Match.StateType> onActive;

    /// <summary>
    /// False when no button is assigned.
    /// </summary>
    public bool isEnable { get { return button_Object != null ? button_Object.isEnabled : false; } }
    //---------------------------------------------------------------------------
    public void SetSprite(string name)
    {
        if (button_Object != null)
        {
            // Normal and hover use the same sprite, so the button looks the same when hovered.
            button_Object.normalSprite = name;
            button_Object.hoverSprite = name;
        }
    }

    public void SetEnable(bool bEnable)
    {
        if (button_Object == null)
            return;

        button_Object.isEnabled = bEnable;
    }

    public void SetLabel(int nameNO)
    {
        if (label_Name != null)
            UIUtil.SetLabel(label_Name, nameNO);
    }
    //---------------------------------------------------------------------------
    // 버튼
    public void OnActionClick()
    {
        if (onClick != null)
            onClick();
    }

    public void OnActionPress()
    {
        if(onPress != null)
            onPress();
    }

    public void OnActionRelease()
    {
        if(onRelease != null)
            onRelease();
    }
    //---------------------------------------------------------------------------
    // GameStateUI
    public void OnEnter(Match.StateType state)
    {
        SetActive(state);

        if (!isActive)
            return;

        if (onEnter != null)
            onEnter(state);
    }

    public void OnUpdate(Match.StateType state)
    {
        if (onUpdate != null)
            onUpdate(state);
    }

    public void OnExit(Match.StateType state)
    {
        if (onExit != null)
            onExit(state);
    }

    /// <summary>
    /// Visibility is left entirely to onActive, which receives this item; with no handler assigned,
    /// the active state stays as it was.
    /// </summary>
    public void SetActive(Match.StateType state)
    {
        if (onActive != null)
            onActive(this, state);
    }
}

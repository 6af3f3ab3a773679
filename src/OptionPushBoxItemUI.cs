/*
 * One row of the push-notification dialog. Apply binds the row to a PushType, its title and
 * description strings and an initial state, and Refresh lets the parent set its state. A user
 * click recaptions the toggle ON/OFF and reports the row's type as an int and its new state
 * through onClickToggle, which OptionPushBoxUI assigns.
 */
using Manage;
using UnityEngine;

public class OptionPushBoxItemUI : UIBase
{
    #region Delegate
    public delegate void dgOnClickToggle(int pushType, bool isActive);
    #endregion

    #region Variable
    public dgOnClickToggle onClickToggle;

    [SerializeField]
    UILabel label_Title;
    [SerializeField]
    UILabel label_Desc;
    [SerializeField]
    UIToggleEx toggle_State;
    #endregion

    #region Property
    public bool isStateActive
    {
        get
        {
            return toggle_State.value;
        }
    }
    #endregion

    #region Function
    public PushType pushType = PushType.None;

    public override void Init()
    {
        base.Init();
    }

    /// <summary>
    /// Returns before storing anything if either label is missing, so pushType keeps its previous
    /// value, None by default.
    /// </summary>
    public void Apply(PushType type, bool isPush, int titleString, int descString)
    {
        if(null == label_Title || null == label_Desc)
        {
            return;
        }

        pushType = type;
        toggle_State.value = isPush;

        UIUtil.SetLabel(toggle_State.textLabel, toggle_State.value ? 991023 : 991024);
        UIUtil.SetLabel(label_Title, Utility.GetString(titleString));
        UIUtil.SetLabel(label_Desc, Utility.GetString(descString));
    }

    /// <summary>
    /// Sets the state and caption only; unlike OnClickToggle, it does not call onClickToggle.
    /// </summary>
    public void Refresh(bool isPush)
    {
        toggle_State.value = isPush;
        UIUtil.SetLabel(toggle_State.textLabel, toggle_State.value ? 991023 : 991024);
    }
    #endregion
    
    #region EventHandler
    public void OnClickToggle()
    {
        UIUtil.SetLabel(toggle_State.textLabel, toggle_State.value ? 991023 : 991024);

        if(null != onClickToggle)
        {
            onClickToggle(((int)pushType), toggle_State.value);
        }
    }
    #endregion
}

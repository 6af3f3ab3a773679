/*
 * Binds two toggles to the MyInfo and Member views and reports clicks as UIType ints through
 * onClick; ActivePage turns on the toggle that matches a view.
 */
using System;
using UnityEngine;
using App;
/// <summary>
/// Club main tap UI.
/// </summary>
public class ClubMainTapUI : UIBase
{
    [SerializeField]
    private UIToggle[]      tabs        = null;

    public Action<int>      onClick     = null;
    //========================================================================
    public ClubMainTapUI() { }

    // initialize.
    public override void Init()
    {
        base.Init();

        // tap.
        this.Setting(this.tabs[0], (int)ClubMainSceneUI.UIType.MyInfo, 970100);
        this.Setting(this.tabs[1], (int)ClubMainSceneUI.UIType.Member, 970101);
    }
    //========================================================================
    // event.
    public void ActivePage(ClubMainSceneUI.UIType type)
    {
        // Any other UIType value leaves the toggles unchanged.
        switch (type)
        {
            case ClubMainSceneUI.UIType.MyInfo:
                if(null != this.tabs[0])
                {
                    this.tabs[0].value = true;
                }
                break;
            case ClubMainSceneUI.UIType.Member:
                if (null != this.tabs[1])
                {
                    this.tabs[1].value = true;
                }
                break;
        }
    }

    // helper.
    private void Setting(UIToggle tap, int type, int stringID, bool isActive = false)
    {
        // A null toggle fails the assert and is skipped rather than set up.
        var isAssert = App.Utility.Assert(null != tap);
        if (isAssert)
        {
            tap.value = isActive;

            // A click passes the type on to OnClick, for example 2 for Member.
            UIActionButton.Active(tap, type, this.OnClick, Manage.Utility.GetString(stringID));
        }
    }

    //========================================================================
    private void OnClick(int type)
    {
        if (null != this.onClick)
        {
            this.onClick(type);
        }
    }
    // for ngui event.
    public void OnSelectSound()
    {
        AppSound.PlayUISound(UIEffectSound.MenuSelect);
    }
}

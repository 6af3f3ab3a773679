/*
 * Holds a grid of control menu entries for one member and passes the chosen entry to onControll
 * after an OK sound. Init and Apply wire every entry to the same callback. Apply also updates each
 * entry's visibility and hides the menu, which OnOpen shows again.
 */
using System;
using UnityEngine;

public class ClubMemberControllMenuUI : UIBase 
{
    [SerializeField] UIGrid uiGrid;
    [SerializeField] ClubMemberControllMenuItemUI[] controllMenuItems;

    public Action<ClubMemberControllMenuType> onControll;
    public Action<ClubMemberControllMenuType> onFriendMatch;

    #region 클럽전체member
    public void Init()
    {
        if (controllMenuItems != null && 0 < controllMenuItems.Length)
        {
            for (int i = 0; i < controllMenuItems.Length; ++i)
            {
                controllMenuItems[i].Init();
                controllMenuItems[i].onControll = OnControll;
            }
        }
    }

    public void Apply(Club.User baseInfo, Club.User user)
    {
        if (controllMenuItems != null && 0 < controllMenuItems.Length)
        {
            for (int i = 0; i < controllMenuItems.Length; ++i)
            {
                controllMenuItems[i].Apply(baseInfo, user);
                controllMenuItems[i].onControll = OnControll;
            }
        }

        // The menu starts closed after each Apply until the row opens it.
        this.SetActive(false);
    }

    #endregion;

    /// <summary>
    /// Repositions after activation so the grid lays out the entries Apply left visible.
    /// </summary>
    public void OnOpen()
    {
        AppSound.PlayUISound(UIEffectSound.MenuSelect, true);
        this.SetActive(true);
        uiGrid.Reposition();
    }

    public void OnClose()
    {
        AppSound.PlayUISound(UIEffectSound.Cancel, true);
        this.SetActive(false);
    }

    #region 버튼
    public void OnClickOpenControllMenu()
    {
    }

    public void OnFriendMatchInv(ClubMemberControllMenuType type)
    {
        if (null != onFriendMatch)
            onFriendMatch(type);
    }
    #endregion

    #region 콜백
    /// <summary>
    /// Plays the OK sound even when no listener is attached.
    /// </summary>
    void OnControll(ClubMemberControllMenuType type)
    {
        AppSound.PlayUISound(UIEffectSound.Ok, true);

        if (null != onControll)
            onControll(type);
    }
    #endregion

}

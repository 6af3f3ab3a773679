using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The "my club" list on the club main screen: the club card, online members, join requests and
/// top players, each a menu item that draws itself.
/// </summary>
public class ClubMyInfoListUI : UIBase
{
    /// <summary>One item of the list.</summary>
    public interface IMenu
    {
        void Apply();
        void Refresh();
        bool IsShow();
    }

    public Action onClickSetup { get; set; }

    List<IMenu> menus = new List<IMenu>();

    public override void Init()
    {
        base.Init();
        menus.Clear();
        foreach (MonoBehaviour mb in GetComponentsInChildren<MonoBehaviour>(true))
        {
            IMenu menu = mb as IMenu;
            if (menu != null && !menus.Contains(menu)) menus.Add(menu);
        }
        foreach (IMenu menu in menus)
        {
            ClubMainClubCardItemUI card = menu as ClubMainClubCardItemUI;
            if (card != null) card.onClickSetup = OnClickSetup;
        }
    }

    void OnClickSetup()
    {
        if (onClickSetup != null) onClickSetup();
    }

    public void Apply()
    {
        foreach (IMenu menu in menus)
        {
            MonoBehaviour mb = menu as MonoBehaviour;
            bool show = menu.IsShow();
            if (mb != null) mb.gameObject.SetActive(show);
            if (show) menu.Apply();
        }
    }

    public void Refresh()
    {
        foreach (IMenu menu in menus)
            if (menu.IsShow()) menu.Refresh();
    }

    public void RefreshOnline()
    {
        foreach (IMenu menu in menus)
            if (menu is ClubMainOnlineItemUI) menu.Refresh();
    }
}

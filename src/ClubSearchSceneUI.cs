using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Screen of the club search: a name input, the clubs found, and the create button.
/// </summary>
public class ClubSearchSceneUI : UIBase
{
    [SerializeField] UIInput input_Name;
    [SerializeField] Unit.ScrollViewUI unit_ScrollView;

    public Action<string> onClickSearch { get; set; }
    public Action onClickCreate { get; set; }
    public Action<Club.ClubSearch> onClickEnter { get; set; }

    /// <summary>The sub-scene whose search result is drawn.</summary>
    public ClubSearchScene scene { get; set; }

    List<Club.ClubSearch> lstSearch = new List<Club.ClubSearch>();

    /// <summary>Draws the clubs of the current search.</summary>
    public void Apply()
    {
        lstSearch = scene != null && scene.lstSearch != null ? scene.lstSearch : new List<Club.ClubSearch>();

        if (unit_ScrollView == null) return;
        unit_ScrollView.RemoveAll();
        foreach (Club.ClubSearch search in lstSearch)
        {
            ClubCardUI card = unit_ScrollView.AddItem<ClubCardUI>();
            if (card != null && search.clubBase != null) card.Apply(search.clubBase);
        }
        unit_ScrollView.Reposition();
    }

    public void OnClickSearch()
    {
        if (onClickSearch != null) onClickSearch(input_Name != null ? input_Name.value : string.Empty);
    }

    /// <summary>Opens the top club ranking; its first page comes from the server.</summary>
    public void OnClickTopRank() { ClubInterface.OnOpenTopClubRank(); }

    public void OnClickCreate()
    {
        if (onClickCreate != null) onClickCreate();
    }

    /// <summary>Asks to join the first club found.</summary>
    public void OnClickEnter()
    {
        if (onClickEnter != null && 0 < lstSearch.Count) onClickEnter(lstSearch[0]);
    }
}

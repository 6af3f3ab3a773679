using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Screen of the club search: a name input, the clubs found, and the create button. A club found is
/// picked by its card (OnClickCard) and asked to join with Join; the club picked and each club already
/// asked (isWait) read in their labels.
/// </summary>
public class ClubSearchSceneUI : UIBase
{
    [SerializeField] UIInput input_Name;
    [SerializeField] Unit.ScrollViewUI unit_ScrollView;
    /// <summary>A line per club found: its name, and "Waiting" for a club already asked.</summary>
    [SerializeField] UILabel label_Clubs;
    /// <summary>The club picked, which Join asks.</summary>
    [SerializeField] UILabel label_Picked;

    public Action<string> onClickSearch { get; set; }
    public Action onClickCreate { get; set; }
    public Action<Club.ClubSearch> onClickEnter { get; set; }

    /// <summary>The sub-scene whose search result is drawn.</summary>
    public ClubSearchScene scene { get; set; }

    List<Club.ClubSearch> lstSearch = new List<Club.ClubSearch>();
    int picked;

    /// <summary>Draws the clubs of the current search.</summary>
    public void Apply()
    {
        lstSearch = scene != null && scene.lstSearch != null ? scene.lstSearch : new List<Club.ClubSearch>();
        if (picked >= lstSearch.Count) picked = 0;

        System.Text.StringBuilder lines = new System.Text.StringBuilder();
        foreach (Club.ClubSearch search in lstSearch)
        {
            if (search.clubBase == null) continue;
            if (lines.Length > 0) lines.Append('\n');
            lines.Append(search.clubBase.clubName);
            if (search.isWait) lines.Append("  ").Append(Manage.Utility.GetString(970114));
        }
        UIUtil.SetLabel(label_Clubs, lines.ToString());
        ApplyPicked();

        if (unit_ScrollView == null) return;
        unit_ScrollView.RemoveAll();
        foreach (Club.ClubSearch search in lstSearch)
        {
            ClubCardUI card = unit_ScrollView.AddItem<ClubCardUI>();
            if (card != null && search.clubBase != null) card.Apply(search.clubBase);
        }
        unit_ScrollView.Reposition();
    }

    void ApplyPicked()
    {
        Club.ClubSearch search = picked < lstSearch.Count ? lstSearch[picked] : null;
        UIUtil.SetLabel(label_Picked, search != null && search.clubBase != null ? search.clubBase.clubName : string.Empty);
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

    /// <summary>A club's card tapped (its place in the list, from 0): Join asks that club.</summary>
    public void OnClickCard(int index)
    {
        if (index < 0 || index >= lstSearch.Count) return;
        picked = index;
        ApplyPicked();
    }

    /// <summary>Asks to join the club picked (the first found until one is picked).</summary>
    public void OnClickEnter()
    {
        if (onClickEnter != null && picked < lstSearch.Count) onClickEnter(lstSearch[picked]);
    }
}

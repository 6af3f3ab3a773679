/*
 * Shows either a no-club panel or the owning club's name and emblem. Both club-object Apply
 * overloads reduce to the name-and-emblem overload, passing nulls when the club is null. That
 * overload picks the visible root by whether the name is null or empty.
 */
using UnityEngine;
using Unit;

public class LineupClubBaseInfoUI : UIBase
{
    [SerializeField] private UILabel label_Title;

    [SerializeField] private GameObject root_NonClub;
    [SerializeField] private UILabel label_NonClub;

    [SerializeField] private GameObject root_OwnClub;
    [SerializeField] private ClubBaseUI unit_OwnClub;
    

    public override void Init() {
        base.Init();

        // Static text.
        UIUtil.SetLabel(label_Title, 900803);
        UIUtil.SetLabel(label_NonClub, 900804);
    }

    public override void Clear() {
        base.Clear();
    }

    public void Apply(Club.ClubBase club) {
        if (club != null) {
            Apply(club.clubName, club.emblem);
        }
        else {
            Apply(null, null);
        }
    }

    public void Apply(UserClubInfo club)
    {
        if (club != null)
        {
            Apply(club.clubName, club.emblem);
        }
        else
        {
            Apply(null, null);
        }
    }

    public void Apply(string name, Club.Emblem emblem) {
        // An empty name counts as no club even if an emblem is passed, and the emblem is then
        // ignored.
        if (string.IsNullOrEmpty(name)) {
            UIUtil.SetActive(root_NonClub, true);
            UIUtil.SetActive(root_OwnClub, false);
        }
        else {
            UIUtil.SetActive(root_NonClub, false);
            UIUtil.SetActive(root_OwnClub, true);
            // The roots are still switched when unit_OwnClub is unassigned; only the name and
            // emblem update is skipped.
            if (null != unit_OwnClub) {
                unit_OwnClub.SetClubName(name);
                unit_OwnClub.SetClubEmblem(emblem, 1, 0);
            }
        }
    }
}

using UnityEngine;

/// <summary>
/// Picker of the roster (A or B) a match is played with; it shows the current roster's overall
/// and tells the caller the roster picked.
/// </summary>
public class RosterSelectBoxUI : UIBase
{
    [SerializeField] UILabel label_RosterA;
    [SerializeField] UILabel label_RosterB;
    [SerializeField] GameObject go_SelectA;
    [SerializeField] GameObject go_SelectB;

    public dgOnSelectRoster onSelectRoster;

    public int rosterNo { get; private set; }
    public UserRosterInfo userRosterInfo { get; private set; }

    public void Apply(int rosterNo)
    {
        Apply(rosterNo, null);
    }

    /// <summary>With another user's roster info, that user's rosters are shown instead of the player's.</summary>
    public void Apply(int rosterNo, UserRosterInfo info)
    {
        this.rosterNo = rosterNo;
        userRosterInfo = info;
        if (info == null)
        {
            UIUtil.SetLabel(label_RosterA, Manage.Utility.GetLineupTotalOverall(Roster.defRosterNo).ToString());
            UIUtil.SetLabel(label_RosterB, Manage.Utility.GetLineupTotalOverall(Roster.maxRosterNo).ToString());
        }
        else
        {
            UIUtil.SetLabel(label_RosterA, OtherOverall(info, Roster.defRosterNo));
            UIUtil.SetLabel(label_RosterB, OtherOverall(info, Roster.maxRosterNo));
        }
        UIUtil.SetActive(go_SelectA, rosterNo == Roster.defRosterNo);
        UIUtil.SetActive(go_SelectB, rosterNo == Roster.maxRosterNo);
    }

    /// <summary>The overall of that user's roster, "-" for a roster the user does not have.</summary>
    static string OtherOverall(UserRosterInfo info, int no)
    {
        Roster roster = info.FindRoster(no);
        return roster != null ? Manage.Utility.GetLineupTotalOverall(roster.GetLineupPlayers()).ToString() : "-";
    }

    public void OnClickRosterA() { Select(Roster.defRosterNo); }
    public void OnClickRosterB() { Select(Roster.maxRosterNo); }

    void Select(int no)
    {
        Apply(no, userRosterInfo);
        if (onSelectRoster != null) onSelectRoster(no);
    }

    public void OnClose()
    {
        SetActive(false);
    }
}

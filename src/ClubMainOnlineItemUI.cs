/*
 * Online-member menu entry. It shows the club summary, a scroll list of members whose isLogin flag
 * is set, and a count of those members. Apply checks visibility and then runs Refresh, which
 * redraws all three parts in order from the club manager's online list. OnRefresh asks
 * ClubInterface for the online member list again.
 */
using UnityEngine;
using Unit;

public class ClubMainOnlineItemUI : UIBase, ClubMyInfoListUI.IMenu
{
    [SerializeField]
    private ClubBaseUI unit_ClubBase = null;
    [SerializeField]
    private ScrollViewUI unit_ScrollView = null;
    [SerializeField]
    private StringUIs unit_Strings = null;
    [SerializeField]
    private UILabel label_Count = null;
	

    // Properties
    private ClubManager clubMgr { get { return ClubManager.Inst; } }
	
	
    public override void Init ()
    {
        base.Init ();
        StringUIs.SetLabel(unit_Strings, 0, 970115);
    }

    public void Apply()
    {
        if(!IsShow())
        {
            SetActive(false);
            return;
        }

        // With visibility always true, Apply is the same as Refresh.
        Refresh();
    }

    private void ApplyClubBase()
    {
        if(unit_ClubBase == null)
            return;

        unit_ClubBase.Apply(clubMgr.clubBase);
    }

    private void ApplyScrollView()
    {
        if(unit_ScrollView == null || clubMgr.online == null)
            return;

        unit_ScrollView.RemoveAll();
        // The wrap size is the full online length, including logged-out entries, while only
        // logged-in members get items below.
        unit_ScrollView.SetWrapContents(clubMgr.online.length);
        
        for(int ii = 0; ii < clubMgr.online.length; ++ii)
        {
            Club.User mbr = clubMgr.online[ii];
            // Null entries are skipped, so gaps in the list do not stop the loop.
            if(mbr == null)
                continue;

            if(mbr.isLogin)
            {
                ClubSmallMemberItemUI itemUI = unit_ScrollView.AddItem<ClubSmallMemberItemUI>();
                if(itemUI != null)
                    itemUI.Apply(mbr);
            }
            
        }
        unit_ScrollView.Reposition();
        unit_ScrollView.ResetPosition();
    }

    private void ApplyCountLabel()
    {
        if(clubMgr.online == null)
            return;

        if(label_Count != null)
        {
            // The label shows the number of logged-in members listed.
            int count = 0;
            // The count uses the same rule as the list, logged-in and non-null. For example, 10
            // entries with 4 logged in shows "4".
            for(int ii = 0; ii < clubMgr.online.length; ++ii)
                if(Filtering(clubMgr.online[ii])) ++count;
            UIUtil.SetLabel(label_Count, count.ToString());
        }
    }

    /// <summary>
    /// Fills the pooled item at wrapIndex with the member at realIndex in the online list. Indexes
    /// past the list length are ignored, and logged-out members leave the item unchanged.
    /// </summary>
    private void UpdateWrapContents(GameObject go, int wrapIndex, int realIndex)
    {
        if(clubMgr.online == null || clubMgr.online.length < 0)
            return;

        if(realIndex < clubMgr.online.length)
        {
            Club.User mbr = clubMgr.online[realIndex];

            if(mbr.isLogin)
            {
                ClubSmallMemberItemUI itemUI = unit_ScrollView.FindItem<ClubSmallMemberItemUI>(wrapIndex);
                if(itemUI != null)
                    itemUI.Apply(mbr);
            }
        }
    }

    private bool Filtering(Club.User user)
    {
        return user != null ? user.isLogin : false;
    }

    public void Refresh()
    {
        ApplyClubBase();
        ApplyScrollView();
        ApplyCountLabel();
    }

    public bool IsShow()
    {
        return true;
    }

    public void OnRefresh()
    {
        ClubInterface.OnClubOnlineMember();
    }

    // 사운드
    public void OnOKSound() { AppSound.PlayUISound(UIEffectSound.Ok); }
}

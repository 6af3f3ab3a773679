/*
 * Top-player menu entry that would list up to five members ranked by previous-week points, drawn
 * from a pool of prefab instances under a grid. IsShow always returns false, so Apply deactivates
 * the entry before drawing anything. The shared member list is re-sorted to accumulated-point
 * order afterward, so other screens see it in that order.
 */
using UnityEngine;
using Unit;
using System.Collections.Generic;

public class ClubMainTopPlayerItemUI : UIBase, ClubMyInfoListUI.IMenu 
{
	[SerializeField]
	private GameObject go_Prefab = null;
	[SerializeField]
	private ClubBaseUI unit_ClubBase = null;
	[SerializeField]
	private StringUIs unit_Strings = null;
	[SerializeField]
	private UIGrid grid_Object = null;

    // obj pool
    private GameObjectPool goPool = null;

    // Properties
    private ClubManager clubMgr { get { return ClubManager.Inst; } }

	// List
	List<ClubSmallMemberItemUI> lstMembers = null;
	
    public override void Init ()
    {
        base.Init (); 
        StringUIs.SetLabel(unit_Strings, 0, 970116);
        StringUIs.SetLabel(unit_Strings, 1, 970134);
        StringUIs.SetLabel(unit_Strings, 2, 970117);

        if (goPool == null)
        {
            // The pool is created once and then reused by later Init calls.
            goPool = GameObjectPool.MakeComponent(gameObject, go_Prefab, 5, 1);
        }
    }

    public void Apply()
    {
        if(!IsShow())
        {
            SetActive(false);
            return;
        }

        ApplyClubBase();
        ApplyMembers();
    }

    private void ApplyClubBase()
    {
        if(unit_ClubBase == null)
            return;

        unit_ClubBase.Apply(clubMgr.clubBase);
    }

    private void ApplyMembers()
    {
        // The shared member list is sorted in place. Only the first five entries after this sort
        // are shown.
        clubMgr.members.SortByPrevWeekPointAsc();
        for (int i=0; i<5; ++i)
        {
            // With fewer than five members, the loop stops at the last one. For example, 3 members
            // give 3 items.
            if (clubMgr.members.length <= i)
                break;

            if (clubMgr.members[i] != null)
            {
                // Each shown member takes a new pooled child under the grid.
                GameObject go = goPool.AddChild(grid_Object.gameObject);
                if (go != null)
                {
                    ClubSmallMemberItemUI itemUI = go.GetComponent<ClubSmallMemberItemUI>();
                    if (itemUI != null)
                        itemUI.Apply(clubMgr.members[i]);
                }
            }
        }
        // The list is sorted back by accumulated points so other users of the shared list see that
        // order.
        clubMgr.members.SortByAccPointAsc();
    }

    public void Refresh()
    {
    }

    public bool IsShow()
    {
		// Because this always returns false, Apply always hides this entry.
		return false;
    }

    // 사운드
    public void OnOKSound() { AppSound.PlayUISound(UIEffectSound.Ok); }
}

/*
 * Shows a club's member list together with a header of club name, member count and nation. Open
 * activates the box through MainUI and calls Apply. Apply returns pooled rows to the pool, fills
 * the header and then builds one pooled row per member under the grid. A "none" object is shown
 * instead when the list is null or empty. Close and Shuts both deactivate the box through MainUI.
 */
using System;
using System.Collections.Generic;
using Club;
using UnityEngine;

public class ClubMemberBoxUI : UIBase
{
	[SerializeField] UILabel label_None;
	[SerializeField] UIScrollView sv;
	[SerializeField] UIGrid grid;
	[SerializeField] GameObjectPool goPool;
	[SerializeField] GameObject goPrefab;
	[SerializeField] GameObject goNone;
	[SerializeField] MyInfoUI uiMyInfo;
	[SerializeField] Unit.ClubBaseUI clubBaseUI;

	ClubMemberBoxUI.SetInfo setInfo;

	#region Instance
	public static ClubMemberBoxUI Open(SetInfo setInfo)
    {
		 ClubMemberBoxUI uiBox = MainUI.ActiveUI<ClubMemberBoxUI>(UI.ClubMemberBoxUI, new UIResc("Club/BoxUI/ClubMemberBoxUI"), true);

        if(null != uiBox){
            uiBox.Apply(setInfo);
        }

        return uiBox;
    }

    public static void Close()
    {
        MainUI.InactiveUI<ClubMemberBoxUI>(UI.ClubMemberBoxUI);
    }
	#endregion

	#region Override
	public override void Init()
    {
        base.Init();

        if(null == goPool){
            // Builds a pool on this object from goPrefab when none is assigned in the inspector;
            // AddItem and ClearPool rely on it being set.
            goPool = GameObjectPool.MakeComponent(gameObject, goPrefab, 10, 2);
        }

        SetLabel(label_None, 970069);
    }

    public override void Clear()
    {
		base.Clear();
    }

	public override bool Shuts()
	{
        Close();
        return true;
    }
	#endregion

	#region Apply
	void ClearPool()
    {
        // The grid is marked for repositioning only when the pool reports that it removed
        // children.
        if(goPool.Remove(grid.gameObject)) {
            grid.repositionNow = true;
        }
    }

    public void Apply(ClubMemberBoxUI.SetInfo setInfo)
    {
        this.setInfo = setInfo;

        ClearPool();

        // The header is filled before the list; SetClubInfo reads clubUsers.Count for the member
        // count.
        SetClubInfo(setInfo);

        SetList(setInfo.clubUsers);
    }

	void SetClubInfo(SetInfo setInfo)
    {
		if(uiMyInfo != null){
            uiMyInfo.ApplyInfo(setInfo.clubBase, setInfo.clubUsers.Count);
            // Runs only when uiMyInfo is assigned, so clubBaseUI is skipped without it.
            clubBaseUI.Apply(setInfo.clubBase);
        }
    }

    void SetList(List<User> lst)
    {
        if(lst == null || lst.Count < 1){
            SetActive(goNone, true);
        }else{
            SetActive(goNone, false);
            // Reverse works in place on the list held by setInfo, so the caller's list is
            // reordered too.
            lst.Reverse();
            for (int i = 0; i < lst.Count; i++)
            {
                User user = lst[i];
                if (user == null)
                    continue;

                AddItem(user, user.IsMyInfo());
                if (null != grid) {
                    // The grid is repositioned after each added row, not once at the end of the
                    // loop.
                    grid.Reposition();
                }
            }

            if(null != sv) {
                sv.ResetPosition();
            }
        }
    }

    void AddItem(User user, bool isMyMem)
    {
        GameObject goItem = goPool.AddChild(grid.gameObject);
		if(null != goItem) {
			ClubMemeberListItemUI member = goItem.GetComponent<ClubMemeberListItemUI>();
			if(null != member) {
				member.Init();
                member.Apply(false, user, null);
			}
        }
	}
	#endregion

	#region Callback
	public void OnClickClose()
    {
        Close();
	}
	#endregion

	#region InnerClass
	[Serializable]
	public class MyInfoUI
    {
        public UILabel label_Name;
        public UISprite sprite_Nation;
        public UILabel label_Desc;

		/// <summary>
		/// The member count goes into the format string 970059, so 12 members gives that string
		/// with 12 filled in.
		/// </summary>
		public void ApplyInfo(ClubBase clubBase, int memberCount)
        {
			SetLabel(label_Name, clubBase.clubName);
			SetLabel(label_Desc, Manage.Utility.GetStringFormat(970059, memberCount));
			SetNation(clubBase.nationNO);
        }

		void SetNation(int nation)
        {
			int _nationNO = 0;

			// Nation flags are shown only when Config.isCYVERA is set; otherwise a 2-pixel-wide "-"
			// sprite stands in.
			if (Config.isCYVERA) {
				_nationNO = nation;
			}

			if(null != sprite_Nation){
				if(0 < _nationNO) {
					Manage.Utility.SetNationIcon(sprite_Nation, _nationNO);
					sprite_Nation.MakePixelPerfect();
				} else {
					SetSprite(sprite_Nation, "-");
					sprite_Nation.width = 2;
				}	
			}
		}
    }

    public class SetInfo
    {
        /// <summary>
        /// A plain holder filled by the caller; Apply expects clubUsers to be non-null when it
        /// reads Count.
        /// </summary>
        public ClubBase clubBase;
        public List<User> clubUsers;
    }
	#endregion
}

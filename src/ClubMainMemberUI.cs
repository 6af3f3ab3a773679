/*
 * Shows the club's member list with filter and sort menus. Init builds a row pool, fills both
 * dropdown menus, and routes every row's control action to onMemeberControll. Member data comes
 * from ClubManager through SetInfo, whose customMembers getter filters and sorts again on every
 * read. Refresh and the menu handlers pass that list to MemberListUI, which empties the pooled
 * grid and spawns one row per user. Init must run before Apply or Refresh, because the pool and
 * SetInfo are created there.
 */
using System;
using System.Collections.Generic;
using Manage;
using Club;

/// <summary>
/// 팀원 보기
/// </summary>
public class ClubMainMemberUI : UIBase 
{
	/// <summary>
	/// Serializable so the scroll view and grid can be assigned in the Unity inspector. Init must
	/// be given a pool before Apply, since isPool gates row creation.
	/// </summary>
	[System.Serializable]
	public class MemberListUI
	{
		/// <summary>
		/// Raised with the menu type and user key when a row spawned by Apply reports a control
		/// action. If it is left null, the action is dropped.
		/// </summary>
		public System.Action<ClubMemberControllMenuType, int>	onControll;
	
		public UIScrollView				uiScrollView;
		public UIGrid					uiGrid;
		
		/// <summary>
		/// Rows currently shown, in spawn order. ApplyFilter toggles these instead of rebuilding
		/// the grid.
		/// </summary>
		public System.Collections.Generic.List<ClubMemberControllItemUI> lstMemberItems { get; private set; }
		public GameObjectPool				goPool { get; private set; }
		/// <summary>
		/// Filled only by the Club.Users overload of Apply, in rank order.
		/// </summary>
		public System.Collections.Generic.List<Club.User> clubMembers { get; private set; }

		private System.Collections.Generic.List<Club.User>	lstTempMembers = new System.Collections.Generic.List<Club.User>();

		private bool	isPool		{ get { return null != goPool ? true : false; } }

		public bool Init(GameObjectPool _itemPool)
		{
			if(null == _itemPool)
			{
				return false;
			}
			goPool = _itemPool;
			return true;
		}

		/// <summary>
		/// Rebuilds the grid from a Club.Users collection, sorting it by rank in place first, so
		/// the caller's collection changes order. A row is recorded only when the pool returns an
		/// object carrying a ClubMemberControllItemUI. Null or empty input, or no pool, leaves the
		/// grid empty and only resets the scroll position.
		/// </summary>
		public void Apply(Club.Users members)
		{
			ClearPool();
			if(null != members && 0 < members.length && isPool)
			{
				members.SortByRankAsc();
				for(int _index = 0; _index < members.length; ++_index)
				{
					UnityEngine.GameObject item = goPool.AddChild(uiGrid.gameObject);
					if(null != item)
					{
						ClubMemberControllItemUI memberItem = item.GetComponent<ClubMemberControllItemUI>();
						if(null != memberItem)
						{
							memberItem.Init();
							memberItem.Apply(members[_index]);
							memberItem.onControll = this.OnControll;
							
							this.clubMembers.Add(members[_index]);
							this.lstMemberItems.Add(memberItem);
						}
					}
					// Runs after each spawn attempt, so three members cause three grid layouts.
					this.uiGrid.Reposition();
				}
			}
			uiScrollView.ResetPosition();
		}

		/// <summary>
		/// Same rebuild as the Users overload, but it keeps the list's order as given and records
		/// rows only in lstMemberItems.
		/// </summary>
		public void Apply(List<Club.User> lstUser)
		{
			ClearPool();
			if(null != lstUser && 0 < lstUser.Count && isPool)
			{
				foreach(Club.User item in lstUser)
				{
					UnityEngine.GameObject itemGO = goPool.AddChild(uiGrid.gameObject);
					if(null != itemGO)
					{
						ClubMemberControllItemUI clubItem = itemGO.GetComponent<ClubMemberControllItemUI>();
						if(null != clubItem)
						{
							clubItem.Init();
							clubItem.Apply(item);
							clubItem.onControll = OnControll;
							
							this.lstMemberItems.Add(clubItem);
						}
					}
					this.uiGrid.Reposition();
				}
			}
			uiScrollView.ResetPosition();
		}

		/// <summary>
		/// Returns the pooled rows under the grid and resets both tracking lists. The lists are
		/// created lazily here, so they stay null until the first Apply.
		/// </summary>
		private void ClearPool()
		{
			this.uiScrollView.enabled = true;
			if(goPool.Remove(uiGrid.gameObject))
			{
				// The grid is flagged for relayout only when Remove reports that something was
				// removed.
				this.uiGrid.repositionNow = true;
			}
			if(null == this.clubMembers)
			{
				this.clubMembers = new System.Collections.Generic.List<Club.User>();
			}
			if(null == this.lstMemberItems)
			{
				this.lstMemberItems = new System.Collections.Generic.List<ClubMemberControllItemUI>();
			}

			this.clubMembers.Clear();
			this.lstMemberItems.Clear();
		}

		void OnControll(ClubMemberControllMenuType menuType, int userKey)
		{
			if(null != onControll)
			{
				onControll(menuType, userKey);
			}
		}

		/// <summary>
		/// Every sort type ends in the same clubMembers.Sort() with the default comparer.
		/// </summary>
		public void ApplySort(MemberSortType sort)
		{
			switch(sort)
			{
			case MemberSortType.High_WeekExp:	break;
			case MemberSortType.Low_WeekExp:	break;
			case MemberSortType.High_AccExp:	break;
			case MemberSortType.Low_AccExp:		break;
			case MemberSortType.High_Overall:	break;
			case MemberSortType.Low_Overall:	break;
			default:
				break;
			}
			this.clubMembers.Sort();
		}

		/// <summary>
		/// None shows every row; any other level shows only rows whose user's authLevel equals it.
		/// Nothing changes while clubMembers is null or empty.
		/// </summary>
		public void ApplyFilter(ClubMemberLevel filter)
		{
			System.Collections.Generic.List<Club.User> lstUser = new System.Collections.Generic.List<User>();
			if(null != this.clubMembers && 0 < this.clubMembers.Count)
			{
				switch(filter)
				{
				case ClubMemberLevel.None:
					foreach(ClubMemberControllItemUI itemUI in lstMemberItems)
					{
						itemUI.SetActive(true);
					}
					break;
				case ClubMemberLevel.Manager:
				case ClubMemberLevel.HeadCoach:
				case ClubMemberLevel.Coach:
				case ClubMemberLevel.Athlete:
					foreach(ClubMemberControllItemUI itemUI in lstMemberItems)
					{
						itemUI.SetActive(itemUI.currUser.authLevel == filter);
					}
					break;
				}
			}
		}
	}

	/// <summary>
	/// Row for the local user, kept apart from the pooled list.
	/// </summary>
	[UnityEngine.SerializeField]
	ClubMemberControllItemUI	myUserItem;

	[UnityEngine.SerializeField]
	MemberListUI				uiMemberList;
	
	/// <summary>
	/// Row template, loaded in Init to seed the pool.
	/// </summary>
	[UnityEngine.SerializeField]
	UIBase					prefab_Item;

	[UnityEngine.SerializeField]
	Unit.MenuListUI			unit_FilterMenu;
	[UnityEngine.SerializeField]
	Unit.MenuListUI			unit_SortMenu;

	[UnityEngine.SerializeField]
	UILabel					label_FiterType;
	[UnityEngine.SerializeField]
	UILabel					label_SortType;

	// Variable ===============================
	public SetInfo					setInfo { get; private set; }
	public GameObjectPool			goPool { get; private set; }

	/// <summary>
	/// Final receiver of control actions from myUserItem and from every list row.
	/// </summary>
	public System.Action<ClubMemberControllMenuType, int> onMemeberControll;
	
	public override void Init()
	{
		base.Init();

		setInfo = new SetInfo();
		// The pool is built on this object from the loaded prefab, and the same pool is handed to
		// uiMemberList below.
		goPool = GameObjectPool.MakeComponent(gameObject, UIManager.LoadOBJ(new UIResc(prefab_Item)), 10, 10);

		unit_FilterMenu.Apply();
		// Menu slots are filled by position, so the call order sets the entry order. A slot for
		// which Get returns null is skipped by InitFilterItem.
		int index = 0;
		InitFilterItem(index++, ClubMemberLevel.None);
		InitFilterItem(index++, ClubMemberLevel.Manager);
		InitFilterItem(index++, ClubMemberLevel.HeadCoach);
		InitFilterItem(index++, ClubMemberLevel.Coach);
		InitFilterItem(index++, ClubMemberLevel.Athlete);

		unit_SortMenu.Apply();
		index = 0;
		InitSortItem(index++, MemberSortType.High_WeekExp);
		InitSortItem(index++, MemberSortType.Low_WeekExp);
		InitSortItem(index++, MemberSortType.High_AccExp);
		InitSortItem(index++, MemberSortType.Low_AccExp);
		InitSortItem(index++, MemberSortType.High_Overall);
		InitSortItem(index++, MemberSortType.Low_Overall);

		myUserItem.Init();
		myUserItem.onControll = OnControll;

		uiMemberList.Init(goPool);
		uiMemberList.onControll = OnControll;
	}

	/// <summary>
	/// Draws from the cached ClubManager data at once, then sends the member sync request.
	/// </summary>
	public void Apply()
	{
		this.Refresh();
		
		Net.GProtocol.OnSend_R_CLUB_MEMBER_SYNC();
	}

	/// <summary>
	/// Redraws the local user row and rebuilds the list from customMembers, which is filtered and
	/// sorted again on this read. Then it updates the option labels.
	/// </summary>
	public void Refresh()
	{
		myUserItem.Apply(this.setInfo.myInfo);
		uiMemberList.Apply(this.setInfo.customMembers);

		SetOptionName();
	}

	void InitFilterItem(int index, ClubMemberLevel type)
	{
		ClubMenuListItemUI menuItem = unit_FilterMenu.Get<ClubMenuListItemUI>(index);
		if(null != menuItem)
		{
			menuItem.Apply(new ClubMenuListItemUI.BaseMenuData((int)type, GetFilterName(type)));
			menuItem.onAction = OnFilter;
		}
	}

	void InitSortItem(int index, MemberSortType type)
	{
		ClubMenuListItemUI menuItem = unit_SortMenu.Get<ClubMenuListItemUI>(index);
		if(null != menuItem)
		{
			menuItem.Apply(new ClubMenuListItemUI.BaseMenuData((int)type, GetSortName(type)));
			menuItem.onAction = OnSort;
		}
	}

	/// <summary>
	/// The menu data is the BaseMenuData built in InitFilterItem, whose type is the cast
	/// ClubMemberLevel. For example, picking the third entry stores HeadCoach.
	/// </summary>
	void OnFilter(ClubMenuListItemUI.IMenuItemData iMenu)
	{
		if(null != unit_FilterMenu)
		{
			unit_FilterMenu.OnCloseMenu();
		}

		ClubMenuListItemUI.BaseMenuData	dat	= iMenu as ClubMenuListItemUI.BaseMenuData;
		setInfo.SetFilter(dat.type);
		ApplyFilter();
	}

	void OnSort(ClubMenuListItemUI.IMenuItemData iMenu)
	{
		if(null != unit_SortMenu)
		{
			unit_SortMenu.OnCloseMenu();
		}

		ClubMenuListItemUI.BaseMenuData	dat	= iMenu as ClubMenuListItemUI.BaseMenuData;
		setInfo.SetSort(dat.type);
		ApplySort();
	}

	/// <summary>
	/// Any unlisted value gives an empty label.
	/// </summary>
	string GetFilterName(ClubMemberLevel filter)
	{
		switch(filter)
		{
		case ClubMemberLevel.None:		return Manage.Utility.GetString(970308);	// "전체"
		case ClubMemberLevel.Manager:	return Manage.Utility.GetString(970309);	// "매니저"
		case ClubMemberLevel.HeadCoach:	return Manage.Utility.GetString(970310);	// "감독"
		case ClubMemberLevel.Coach:		return Manage.Utility.GetString(970311);	// "코치"
		case ClubMemberLevel.Athlete:	return Manage.Utility.GetString(970312);	// "선수"
		}
		return string.Empty;
	}

	string GetSortName(MemberSortType sort)
	{
		switch(sort)
		{
		case MemberSortType.High_WeekExp:	return Manage.Utility.GetString(970314);	// 주간 경험치(높은순)
		case MemberSortType.Low_WeekExp:	return Manage.Utility.GetString(970313);	// 주간 경험치(낮은순)
		case MemberSortType.High_AccExp:	return Manage.Utility.GetString(970316);	// 누적 경험치(높은순)
		case MemberSortType.Low_AccExp:		return Manage.Utility.GetString(970315);	// 누적 경험치(낮은순)
		case MemberSortType.High_Overall:	return Manage.Utility.GetString(970318);	// 출전 능력치(높은순)
		case MemberSortType.Low_Overall:	return Manage.Utility.GetString(970317);	// 출전 능력치(낮은순)
		}
		return string.Empty;
	}

	/// <summary>
	/// Rebuilds rows from SetInfo's filtered list rather than toggling row visibility through
	/// MemberListUI.ApplyFilter.
	/// </summary>
	void ApplyFilter()
	{
		SetOptionName();
		this.uiMemberList.Apply(this.setInfo.customMembers);
	}

	/// <summary>
	/// Like ApplyFilter, it rebuilds the rows from customMembers, which is already sorted by the
	/// stored sortType.
	/// </summary>
	void ApplySort()
	{
		SetOptionName();
		this.uiMemberList.Apply(this.setInfo.customMembers);
	}

	void OnControll(ClubMemberControllMenuType menuType, int userKey)
	{
		if(null != onMemeberControll)
		{
			onMemeberControll(menuType, userKey);
		}
	}

	/// <summary>
	/// Called after every rebuild, so the labels always name the filter and sort stored in setInfo.
	/// </summary>
	void SetOptionName()
	{
		UIUtil.SetLabel(label_FiterType, GetFilterName(setInfo.filterType));
		UIUtil.SetLabel(label_SortType,  GetSortName(setInfo.sortType));
	}


	/// <summary>
	/// Holds the chosen filter and sort, and derives the displayed list from ClubManager's members
	/// each time it is asked.
	/// </summary>
	public class SetInfo 
	{
		public ClubMemberLevel	filterType	{ get; private set; }
		public MemberSortType	sortType	{ get; private set; }
		
		public User				myInfo		{ get { return Singleton<ClubManager>.Inst.myMemberInfo; } }
		public Users			members 	{ get { return Singleton<ClubManager>.Inst.members; } }

		/// <summary>
		/// Copies members into a fresh List on every read, so the filtering and sorting below act
		/// on that copy. A null or empty collection yields an empty list.
		/// </summary>
		private List<User>	lstMembers
		{
			get
			{
				List<User> users = new List<User>();
				if(null != members && 0 < members.length)
				{
					for(int i = 0; i < members.length; ++i)
					{
						users.Add(members[i]);
					}
				}
				return users;
			} 
		}
		
		/// <summary>
		/// Each read filters the current ClubManager members by filterType, sorts them by sortType,
		/// and overwrites makeMembers, so ClubManager changes appear on the next read.
		/// </summary>
		public List<User>	customMembers
		{
			get 
			{ 
				this.makeMembers = Club.Utility.FliterList(lstMembers, this.filterType);
				SetSort(this.sortType);
				return this.makeMembers;
			}
		}

		private List<User>	makeMembers;
		
		/// <summary>
		/// Starts with the enum's default filter and High_AccExp as the sort.
		/// </summary>
		public SetInfo()
		{
			this.makeMembers = Club.Utility.FliterList(lstMembers, filterType);
			SetSort(MemberSortType.High_AccExp);
		}

		/// <summary>
		/// Takes the int type stored in menu data and casts it back; SetSort(int) below does the
		/// same.
		/// </summary>
		public void SetFilter(int type)
		{
			SetFilter((ClubMemberLevel)type);
		}
		public void SetFilter(ClubMemberLevel type)
		{
			this.filterType = type;
			this.makeMembers = Club.Utility.FliterList(lstMembers, this.filterType);
			SetSort(this.sortType);
		}

		public void SetSort(int type)
		{
			SetSort((MemberSortType)type);
		}
		/// <summary>
		/// Records the sort and reorders makeMembers in place through MultiCompare, passing true
		/// for each High_ variant. An unlisted value is stored but leaves the order unchanged.
		/// </summary>
		public void SetSort(MemberSortType type)
		{
			this.sortType = type;
			switch(this.sortType)
			{
			case MemberSortType.High_WeekExp:	
				Club.Utility.MultiCompare(this.makeMembers, Club.Utility.SortType.WeekExp, true);	
				break;
			case MemberSortType.Low_WeekExp:	
				Club.Utility.MultiCompare(this.makeMembers, Club.Utility.SortType.WeekExp, false);	
				break;
			case MemberSortType.High_AccExp:	
				Club.Utility.MultiCompare(this.makeMembers, Club.Utility.SortType.AccExp, true);	
				break;
			case MemberSortType.Low_AccExp:	
				Club.Utility.MultiCompare(this.makeMembers, Club.Utility.SortType.AccExp, false);	
				break;
			case MemberSortType.High_Overall:	
				Club.Utility.MultiCompare(this.makeMembers, Club.Utility.SortType.Overall, true);	
				break;
			case MemberSortType.Low_Overall:	
				Club.Utility.MultiCompare(this.makeMembers, Club.Utility.SortType.Overall, false);	
				break;
			}
		}
	}
	
	/// <summary>
	/// Each High_/Low_ pair maps to one Club.Utility.SortType in SetSort.
	/// </summary>
	public enum MemberSortType
	{
		High_WeekExp,	// 주간 경험치(높은순)	

		Low_WeekExp,	// 주간 경험치(낮은순)

		High_AccExp,	// 누적 경험치(높은순)

		Low_AccExp,		// 누적 경험치(낮은순)

		High_Overall,	// 출전 능력치(높은순)

		Low_Overall,	// 출전 능력치(낮은순)
	}
}

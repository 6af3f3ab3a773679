/*
 * Builds the year and team pickers as two centring wrap lists, using entries taken from one pool.
 * Each list starts with a placeholder entry of value 0. Centring on a team sets minYear from that
 * team's table data and recolours the years that fall before it. Both selections are passed to the
 * owner through onCenterYear and onCenterTeam. Init has to run before SetWrapYear and SetWrapTeam,
 * because those methods use the pool and the lists it creates.
 */
using Manage;
using Utility = Manage.Utility;
using System.Collections.Generic;
using Unit;
using UnityEngine;


public class StaffItemUseWrapUI : UIBase
{
    [SerializeField]
	private UIWrapContent		wrap_Year;
    [SerializeField]
	private UIWrapContent		wrap_Team;
    [SerializeField]
	private UIScrollView		sv_Team;
    [SerializeField]
	private UIGrid				grid_Team;

	private List<StaffItemUseListItemUI> listTeam;
	private List<StaffItemUseListItemUI> listYear;

	public dgOnUIEventArg1		onCenterYear { get; set; }
	public dgOnUIEventArg1		onCenterTeam { get; set; }

	public GameObjectPool		goPool { get; private set; }

	/// <summary>
	/// minYear is the selected team's teamYear, and it is 0 when no team is chosen or the team is
	/// unknown. selYear is the year currently centred.
	/// </summary>
	private int minYear;
	private int selYear;
	
	public bool isFirstSort = true; 
	
	public override void Init()
	{ 
		base.Init();
		goPool = GameObjectPool.MakeComponent(this.gameObject, UIManager.LoadOBJ(new UIResc("MailBox/StaffItemUseListItemUI")), 30, 30);
		listTeam = new List<StaffItemUseListItemUI>();
		listYear = new List<StaffItemUseListItemUI>();
		minYear = 0;
		selYear = 0;

	}

	public override void Clear()
	{
		base.Clear();
	}

	public void SetWrapYear()
	{
		int min = 0;
		int max = 0;
		GetTBLValue("Year", out min, out max);

		// The placeholder named "0" goes first. Year entries get names of at least four digits, so
		// SortAlphabetically keeps four-digit years in numeric order after the placeholder.
		SetFirstListItem (this.wrap_Year.gameObject);
		// When the table row is missing, min and max are both 0, and a single year entry with
		// value 0 follows the placeholder.
		for (int i = min; i <= max; i++)
		{
			GameObject wrapObj = goPool.AddChild(this.wrap_Year.gameObject);
			if (null != wrapObj)
			{
				SetListItemYear (wrapObj, i, i.ToString());
			}
		}
		this.wrap_Year.GetComponent<UICenterOnChild>().onCenter = SelectYear;
		this.wrap_Year.SortAlphabetically(); 

	}

	public void SetWrapTeam()
	{
		int min = 0;
		int max = 0;
		GetTBLValue("Team", out min, out max);
		
		GameObject centerObj = SetFirstListItemForTeam (this.wrap_Team.gameObject);
		grid_Team.Reposition();
		
		for (int i = min; i <= max; i++)
		{
			// Only ids that have team data get an entry, so the team list can skip ids inside the
			// range.
			TeamGroupData teamData = Utility.GetTeamGroupData(i);
			if(null != teamData)
			{
				GameObject wrapObj = goPool.AddChild(this.wrap_Team.gameObject);
				if (null != wrapObj)
				{
					SetListItemTeam (wrapObj, teamData.teamGroupNo, Utility.GetString(teamData.teamNameShortNo));
				}
			}
			
			grid_Team.Reposition();
		} 
		// Calls after the first one reset the scroll view with a centre pivot before sorting.
		if(!isFirstSort)
		{
			sv_Team.ResetPosition();
			sv_Team.contentPivot = UIWidget.Pivot.Center;
			sv_Team.ResetPosition();
		}
		
		this.wrap_Team.SortAlphabetically();
		this.wrap_Team.GetComponent<UICenterOnChild>().onCenter = SelectTeam;
		// The team list is centred on the placeholder entry returned above.
		this.wrap_Team.GetComponent<UICenterOnChild>().CenterOn(centerObj.transform);
		
		isFirstSort = false;
	}

	//년도 스코롤이 선택하면 불린다.
	void SelectYear (GameObject center)
	{
		// Years are recoloured without a centre highlight before the centred item gets its own
		// colour. selYear is stored only when a listener is set.
		RefrashTeamYearList(false);
		StaffItemUseListItemUI item = center.GetComponent<StaffItemUseListItemUI>();
		if (null != onCenterYear)
		{
			selYear = item.value;
			onCenterYear(item.value);
			if(!item.IsEnable(minYear))
			{
				item.SelectUnable();
				return;
			}
			else
			{
				item.SelectCenter();
			}			
		}
	}


	void SelectTeam (GameObject center)
	{
		StaffItemUseListItemUI item = center.GetComponent<StaffItemUseListItemUI>();
		if (null != onCenterTeam)
		{
			// The team's teamYear becomes the earliest usable year. The year list is then
			// recoloured against it, with the current year highlighted, and every team is reset to
			// the enabled colour.
			GetTBLTeamValue(item.value, out minYear);
			RefrashTeamYearList(true);
			RefrashTeamTextList();
			onCenterTeam(item.value);
			item.SelectCenter();
			

		}
	}

	private void RefrashTeamTextList()
	{
		for(int i = 0; i < this.listTeam.Count ; i ++)
		{
			this.listTeam[i].SelectEnable();
		}
	}

	private void RefrashTeamYearList(bool bTeam)
	{
		// Years before minYear get the disabled colour. Other years get the centre colour when
		// bTeam is set and they match selYear, and the enabled colour otherwise.
		for(int i = 0 ; i < this.listYear.Count ; i ++)
		{
			if(bTeam)
			{
				//팀 셀렉트시.
				if(this.selYear == this.listYear[i].value)
				{
					if(!this.listYear[i].IsEnable(minYear))
					{
						this.listYear[i].SelectUnable();
					}
					else
					{
						this.listYear[i].SelectCenter();
					}
				}
				else
				{
					if(!this.listYear[i].IsEnable(minYear))
					{
						this.listYear[i].SelectUnable();
					}
					else
					{
						this.listYear[i].SelectEnable();
					}
				}

			}
			else
			{
				if(!this.listYear[i].IsEnable(minYear))
				{
					this.listYear[i].SelectUnable();
				}
				else
				{
					this.listYear[i].SelectEnable();
				}
			}
		}


	}

	private void SetFirstListItem (GameObject root)
	{
		GameObject wrapObj = goPool.AddChild(root);
		if (null != wrapObj)
		{
			wrapObj.name = "0";
			StaffItemUseListItemUI item = wrapObj.GetComponent<StaffItemUseListItemUI>();
			if (null != item)
			{
				item.Apply(0, Utility.GetString(981077));
				listYear.Add(item);
			}
		}
	}

	
	/// <summary>
	/// Returns the placeholder object so that SetWrapTeam can centre on it. It returns null when
	/// the pool gives no object.
	/// </summary>
	private GameObject SetFirstListItemForTeam (GameObject root)
	{
		GameObject wrapObj = goPool.AddChild(root);
		if (null != wrapObj)
		{
			wrapObj.name = "0";
			StaffItemUseListItemUI item = wrapObj.GetComponent<StaffItemUseListItemUI>();
			if (null != item)
			{
				item.Apply(0, Utility.GetString(981078));
				listTeam.Add(item);
			}
			return item.gameObject;
		}
		return null;
	}
	
	private void SetListItemTeam (GameObject go, int value, string name)
	{
		go.name = value.ToString ("0000");
		StaffItemUseListItemUI item = go.GetComponent<StaffItemUseListItemUI>();
		if (null != item)
		{
			item.Apply(value, name);
			listTeam.Add(item);
		}
	}
	
	private void SetListItemYear (GameObject go, int value, string name)
	{
		go.name = value.ToString ("0000");
		StaffItemUseListItemUI item = go.GetComponent<StaffItemUseListItemUI>();
		if (null != item)
		{
			item.Apply(value, name);
			listYear.Add(item);
		}
	}

	/// <summary>
	/// Uses the three-argument Apply, which sets the label text without choosing a colour.
	/// </summary>
	private void SetListItem (GameObject go, int value, int league, string name)
	{
		go.name = value.ToString ("0000");
		StaffItemUseListItemUI item = go.GetComponent<StaffItemUseListItemUI>();
		if (null != item)
		{
			item.Apply(value, league, name);
			listTeam.Add(item);
		}
	}

	/// <summary>
	/// Reads the MarketSearchTBL row with the given name. Both outputs stay 0 when that row is
	/// missing.
	/// </summary>
	private void GetTBLValue(string tblName, out int min, out int max)
	{
		min = 0;
		max = 0;
		MarketSearchData data = MarketSearchTBL.GetData(tblName);
		if(data != null)
		{
			min = data.minRange;
			max = data.maxRange;
		}
	}

	private void GetTBLTeamValue(int teamID ,out int minYear)
	{
		minYear = 0;
		TeamGroupData teamData = TeamGroupTBL.GetData(teamID);
		if(teamData != null)
		{
			minYear = teamData.teamYear;
		}
	}
}                   

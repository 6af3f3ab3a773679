/*
 * A single selectable label in the team or year list. It holds the entry's value, and value 0
 * marks the placeholder entry. Each Select method recolours the label.
 */
using Unit;
using UnityEngine;

public class StaffItemUseListItemUI : UIBase
{
	[SerializeField]
	private UILabel label_Name;

	public int value 			{ get; private set; }
	public int league 			{ get; private set; }
	public string name	 		{ get; private set; }
	
	public void Apply (int value, string name)
	{
		this.value = value;
		this.name = name;
		UIUtil.SetLabel (label_Name, name, (value == 0)? CustomColor.Color_14 : CustomColor.Color_20);
	}

	public void Apply (int value,int league, string name)
	{
		this.value = value;
		this.league = league;
		this.name = name;
		UIUtil.SetLabel (label_Name, name);
	}
	
	public void RefreshLeague (int leage)
	{
		this.league = leage;
	}

	public void SelectCenter()
	{
		UIUtil.SetLabel (label_Name, name, CustomColor.Color_20);
	}

	public void SelectEnable()
	{
		UIUtil.SetLabel (label_Name, name, CustomColor.Color_10);
	}

	public void SelectUnable()
	{
		UIUtil.SetLabel (label_Name, name, CustomColor.Color_14);
	}

	/// <summary>
	/// Example: with minYear 1990, the value 1985 is disabled and 1990 is enabled. Value 0 is
	/// always enabled, and a minYear of 0 enables every non-negative value.
	/// </summary>
	public bool IsEnable(int minYear)
	{
		//0이면 무조건 활성.
		if(value == 0)
		{
			return true;
		}
		else 
		{
			if(minYear > value)
			{
				return false;
			}
			else
			{
				return true;
			}
		}
	}
}

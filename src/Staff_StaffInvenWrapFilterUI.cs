/*
 * Provides the list items and spinning wrap lists used to pick a staff filter by type, year or
 * team. Each list item keeps a filter type, a value and a display name; StaffFilterWrapUI fills
 * its wraps from a pool of these items and, when a wrap centers on an item, reports that item's
 * type and value through onCenter. Item object names control their order, since each wrap is
 * sorted alphabetically by name.
 */
using UnityEngine;

public class StaffFilterListItemUI : UIBase
{
	[SerializeField]
	UILabel label_Name = null;

	public StaffFilterType type { get; private set; }
	public int value { get; private set; }
	public string name { get; private set; }

	public void Apply(StaffFilterType type, int value, string name)
	{
		this.type = type;
		this.value = value;
		this.name = name;

		UIUtil.SetLabel(label_Name, name, null);
	}

	/// <summary>
	/// Only recolors and relabels the label; the stored name, type and value are left unchanged.
	/// </summary>
	public void SelectCenter(string name)
	{
		UIUtil.SetLabel(label_Name, name, CustomColor.Color_20);
	}
}

public class StaffFilterWrapUI : UIBase
{
	public GameObjectPool goPool { get; private set; }

	[SerializeField]
	UIWrapContent wrap_Type = null;
	[SerializeField]
	UIWrapContent wrap_Year = null;
	[SerializeField]
	UIWrapContent wrap_Team = null;

	public System.Action<StaffFilterType, int> onCenter { get; set; }

	public override void Init()
	{
		base.Init();

		// The pool is built from the list item prefab loaded here, so SetWrap calls need Init
		// first.
		goPool = GameObjectPool.MakeComponent(this.gameObject, UIManager.LoadOBJ(new UIResc("TeamManage/StaffFilterListItemUI")), 30, 30);
	}

	public override void Clear()
	{
		base.Clear();
	}

	public void SetWrapType()
	{
		// Adds one pooled item under the wrap, then hooks centering and re-sorts the wrap's
		// children by name.
		goPool.AddChild(wrap_Type.gameObject);

		wrap_Type.GetComponent<UICenterOnChild>().onCenter = Select;

		wrap_Type.SortAlphabetically();
	}

	public void SetWrapYear()
	{
		goPool.AddChild(wrap_Year.gameObject);

		wrap_Year.GetComponent<UICenterOnChild>().onCenter = Select;

		wrap_Year.SortAlphabetically();
	}

	public void SetWrapTeam()
	{
		goPool.AddChild(wrap_Team.gameObject);

		wrap_Team.GetComponent<UICenterOnChild>().onCenter = Select;

		wrap_Team.SortAlphabetically();
	}

	void Select(GameObject center)
	{
		var wrap = center.GetComponent<StaffFilterListItemUI>();
		// Reads the centered item's stored filter and value, not its label text.
		if (null != onCenter)
			onCenter(wrap.type, wrap.value);
	}

	void SetFirstListItem(GameObject root)
	{
		var fisrt = goPool.AddChild(root);
		if (null != fisrt)
		{
			// Naming it "0" sorts it ahead of every zero-padded name, so the no-filter entry
			// always comes first.
			fisrt.name = "0";
			var item = fisrt.GetComponent<StaffFilterListItemUI>();
			if (null != item)
			{
				item.Apply(StaffFilterType.None, 0, Manage.Utility.GetString(900401));
			}
		}
	}

	void SetListItem(GameObject go, StaffFilterType type, int value, string name)
	{
		// Zero-padding to four digits keeps name order equal to numeric order: 7 becomes "0007"
		// and sorts before 2015.
		go.name = value.ToString("0000");
		var item = go.GetComponent<StaffFilterListItemUI>();
		if (null != item)
		{
			item.Apply(type, value, name);
		}
	}
}

/*
 * Shows a text tooltip for an ItemUnit that follows a target GameObject. Show builds the text by
 * item category, sizes the background to the label, snaps to the target and schedules Hide after
 * showTime seconds. Each frame, Update copies the target's position and scale, and deactivates the
 * window once the target is null or inactive. go_attached is the state shared by Show, Update and
 * Hide.
 */
using UnityEngine;
using Manage;
using Unit;
using Card;
using Utility = Manage.Utility;

public class ItemToolTipUI : UIBase
{
	[SerializeField]
	private GameObject go_attached = null;
	[SerializeField]
	private UILabel label_tooltip = null;
	/// <summary>
	/// Found by child name in Init, not serialized; CalcFrame skips resizing unless both are found.
	/// </summary>
	private UISprite sprite_BG = null;
	private UISprite sprite_Edge = null;

	public const float defaultShowTime = 2.0f;

	/// <summary>
	/// Padding in pixels: a 100x30 label gives a 120x50 background and a 121x51 edge.
	/// </summary>
	private Vector2 spacing = new Vector2(20f, 20f);

	public override void Init()
	{
		base.Init();
		sprite_BG = GameObjectUtil.FindChildComponentByName<UISprite>(this.transform, "Sprite_BG");
		sprite_Edge = GameObjectUtil.FindChildComponentByName<UISprite>(this.transform, "Sprite_Edge");
	}

	public override void Clear()
	{
		base.Clear();
	}

	public override bool Shuts()
	{
		return false;
	}

	public void Show(ItemUnit item, GameObject go, float showTime = defaultShowTime)
	{
		SetActive(true);

		this.go_attached = go;
		UIUtil.SetLabel(label_tooltip, GetItemToolTip(item));
		CalcFrame();
		// Called directly so the window lands on the target in the same frame.
		Update();

		// Cancelling first restarts the timer on repeated Show calls, so an older timer cannot
		// hide a newer tooltip early.
		CancelInvoke("Hide");
		Invoke("Hide", showTime);
	}

	public void Hide()
	{
		go_attached = null;
		SetActive(false);
	}

	void Update()
	{
		if(null == go_attached || !go_attached.activeInHierarchy)
		{
			UIUtil.SetActive(this, false);
			return;
		}

		this.transform.position = go_attached.transform.position;
		this.transform.localScale = go_attached.transform.localScale;
	}

	string GetItemToolTip(ItemUnit item)
	{
		ItemTBLData itemData = Utility.GetItemData(item.itemID);

		if(null == itemData)
			return "--NONE--";

		// Checked before the filter switch, so player pieces take this path whatever their filter
		// is.
		if(itemData.effectCategory == ITEM_EFFECT_CATEGORY.PlayerPiece)
		{
			return GetPlayerPieceToolTip(itemData, item);
		}

		switch(itemData.filter)
		{
			case ITEM_FILTER.GameMoney:
			case ITEM_FILTER.Cash:
			case ITEM_FILTER.Mileage:
				return GetGameMoneyToolTip(itemData, item);
			case ITEM_FILTER.Equip:
				return GetEquipItemToolTip(Singleton<EquipManager>.Inst.FindEquip(item.uniqueID));
			default:
				return GetDefaultItemToolTip(itemData, item);
		}
	}


	string GetPlayerPieceToolTip(ItemTBLData data, ItemUnit item)
	{
		// itemCount is used as the PlayerTBL key here, not as a quantity.
		PlayerData playerData = PlayerTBL.GetData((int)item.itemCount);
		if(playerData != null)
		{
			return Utility.GetStringFormat(900078, PlayerDefineKindTBL.GetKindNameKor(playerData.kind), Card.Utility.GetPlayerYearAndName(playerData));
		}

		return "-";
	}


	string GetDefaultItemToolTip(ItemTBLData data, ItemUnit item)
	{
		if(!item.isValid)
			return Utility.GetString(data.itemName);

		return Utility.GetStringFormat(900072, Utility.GetString(data.itemName), Utility.GetMoneyText(item.itemCount, false));
	}

	string GetGameMoneyToolTip(ItemTBLData data, ItemUnit item)
	{
		if(!item.isValid)
			return Utility.GetString(data.itemName);

		return Utility.GetStringFormat(900071, Utility.GetString(data.itemName), Utility.GetMoneyText(item.itemCount, false));
	}

	string GetEquipItemToolTip(EquipBase equipBase)
	{
		if(null == equipBase)
			return "--NONE--";

		// itemEffValue keys the equip stat table; with no entry, the default tooltip is shown with
		// a count of 1.
		PlayerEquipData equipData = EquipListTBL.GetData(equipBase.itemEffValue);
		if(null == equipData)
			return GetDefaultItemToolTip(equipBase.itemData, new ItemUnit(equipBase.itemID, 1));

		int stringID = 900074;
		// Holds up to three stat lines: base stats fill first, then tuning stats, and any past
		// three are dropped.
		string[] effstr = new string[3];
		int idx = 0;

		foreach(AddStatData stat in equipData.addStat)
		{
			if(stat.isValid && idx < 3)
			{
				effstr[idx++] = Utility.GetStringFormat(900073, Utility.GetAddStatName(stat.statType), stat.statValue.ToString());
			}
		}

		if(equipBase.isTuning)
		{
			foreach(AddStatData stat in equipBase.tuningAddStat.listStat)
			{
				if(idx < 3)
					effstr[idx++] = Utility.GetStringFormat(900073, Utility.GetAddStatName(stat.statType), stat.statValue.ToString());
			}
		}

		// The format is chosen by the number of filled lines: 3 gives 900077, 2 gives 900076, 1
		// gives 900075, and 0 keeps 900074.
		if(2 < idx)
			stringID = 900077;
		else if(1 < idx)
			stringID = 900076;
		else if(0 < idx)
			stringID = 900075;

		// Empty slots become "-", so the format always gets four arguments whatever idx reached.
		return Utility.GetStringFormat(stringID, GetDefaultItemToolTip(equipBase.itemData, new ItemUnit(equipBase.itemID, 1)), string.IsNullOrEmpty(effstr[0]) ? "-" : effstr[0], string.IsNullOrEmpty(effstr[1]) ? "-" : effstr[1], string.IsNullOrEmpty(effstr[2]) ? "-" : effstr[2]);
	}

	void CalcFrame()
	{
		if(null != sprite_BG && null != sprite_Edge)
		{
			sprite_BG.width = label_tooltip.width + (int)spacing.x;
			sprite_BG.height = label_tooltip.height + (int)spacing.y;

			sprite_Edge.width = sprite_BG.width + 1;
			sprite_Edge.height = sprite_BG.height + 1;
		}
	}

}

/*
 * One row of the help-item list. It shows an item's icon, grade, remaining stock and chosen count,
 * and changes the count on its TrainingHelper.HelpItem. A tap changes the count by one. Holding a
 * button sets plusValue, and Update keeps stepping while it is held. Each change raises
 * onClickRefresh so the owning list can recompute the total and redraw.
 */
using Manage;
using UnityEngine;

public class TrainingHelpItemUI : UIDragScrollView
{
	public delegate void dgOnClick();

	public TrainingHelpItemUI.dgOnClick onClickRefresh;

	[SerializeField]
	private UILabel label_Amount;

	[SerializeField]
	private UILabel label_UseCnt;

	[SerializeField]
	private UITexture texture_Item;

	[SerializeField]
	private UISprite sprite_Grade;

	[SerializeField]
	private UIButtonGx btn_Down;

	[SerializeField]
	private UIButtonGx btn_Up;

	private TrainingHelper.HelpItem helpItem;

	/// <summary>
	/// Direction of a held button: 1 for up, -1 for down, 0 when nothing is held.
	/// </summary>
	private int plusValue;

	/// <summary>
	/// Seconds the current button has been held. Reset to 0 on release or when a step fails.
	/// </summary>
	private float deltaTime;

	public int helpItemID
	{
		get
		{
			return (this.helpItem != null) ? this.helpItem.itemID : 0;
		}
	}

	public void Init()
	{
		this.helpItem = null;
		UIUtil.SetLabel(this.label_Amount, string.Empty, null);
		UIUtil.SetLabel(this.label_UseCnt, string.Empty, null);
	}

	public void Clear()
	{
		this.helpItem = null;
	}

	public void Set_ItemIcon(ItemTBLData data)
	{
		if (data != null)
		{
			UIUtil.SetTexture(this.texture_Item, Utility.GetItemIcon(data.uID), false);
			// Equipment items take their grade icon from the whole table entry; other items take
			// it from the grade value.
			if (data.effectCategory == ITEM_EFFECT_CATEGORY.PlayerEquip)
			{
				Equip.Utility.SetEquipGrade(this.sprite_Grade, Utility.GetEquipGradeIconName(data), true);
			}
			else
			{
				Equip.Utility.SetEquipGrade(this.sprite_Grade, Utility.GetEquipGradeIconName(data.grade), true);
			}
		}
	}

	public void Apply(TrainingHelper.HelpItem item)
	{
		App.Utility.Assert(null != item);
		this.helpItem = item;
		if (this.helpItem == null)
		{
			return;
		}
		ItemTBLData data = ItemTBL.GetData(this.helpItem.itemID);
		if (data != null)
		{
			this.Set_ItemIcon(data);
		}
		this.Refresh();
	}

	public void Refresh()
	{
		if (this.helpItem == null)
		{
			return;
		}
		// Remaining stock is held count minus chosen count. For example, 5 held with 2 chosen
		// shows "X3".
		UIUtil.SetLabel(this.label_Amount, string.Format("X{0}", this.helpItem.remainCount), null);
		UIUtil.SetLabel(this.label_UseCnt, this.helpItem.usedCount.ToString(), null);
		UIUtil.SetButton(this.btn_Up, this.helpItem.isPlusEnable, null, null);
		UIUtil.SetButton(this.btn_Down, this.helpItem.isMinusEnable, null, null);
	}

	/// <summary>
	/// The press triggers one step on its first frame. Once more than half a second has built up,
	/// deltaTime is never lowered, so a step happens on every frame until release.
	/// </summary>
	private void Update()
	{
		if (this.plusValue != 0)
		{
			if (this.deltaTime == 0f)
			{
				this.UpdateValue();
			}
			this.deltaTime += Time.deltaTime;
			if (this.deltaTime > 0.5f)
			{
				this.UpdateValue();
			}
		}
	}

	private void ResetValue()
	{
		this.plusValue = 0;
		this.deltaTime = 0f;
	}

	private void UpdateValue()
	{
		if (this.onClickRefresh != null)
		{
			// A step that fails because a limit was reached calls ResetValue, which stops the
			// repeat even while the button stays down.
			if (this.plusValue > 0)
			{
				if (this.helpItem.OnPlus())
				{
					this.onClickRefresh();
				}
				else
				{
					this.ResetValue();
				}
			}
			if (this.plusValue < 0)
			{
				if (this.helpItem.OnMinus())
				{
					this.onClickRefresh();
				}
				else
				{
					this.ResetValue();
				}
			}
		}
	}

	/// <summary>
	/// Only arms the repeat. The count itself changes in Update.
	/// </summary>
	public void OnPress_Up()
	{
		this.plusValue = 1;
		AppSound.PlayUISound(UIEffectSound.Ok, true, 0f, 0f);
	}

	public void OnRelease_Up()
	{
		this.ResetValue();
	}

	public void OnPress_Down()
	{
		this.plusValue = -1;
		AppSound.PlayUISound(UIEffectSound.Ok, true, 0f, 0f);
	}

	public void OnRelease_Down()
	{
		this.ResetValue();
	}

	/// <summary>
	/// Single tap: adds one and always raises the refresh callback, even when OnPlus refused the
	/// change.
	/// </summary>
	public void OnClick_Up()
	{
		if (this.helpItem == null)
		{
			return;
		}
		this.helpItem.OnPlus();
		if (this.onClickRefresh != null)
		{
			this.onClickRefresh();
		}
	}

	public void OnClick_Down()
	{
		if (this.helpItem == null)
		{
			return;
		}
		this.helpItem.OnMinus();
		if (this.onClickRefresh != null)
		{
			this.onClickRefresh();
		}
	}
}

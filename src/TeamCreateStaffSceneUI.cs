/*
 * Staff confirmation panel for team creation. Each serialized slot is tied to one StaffPosition,
 * and Init builds a StaffCardUI per slot. Apply fills each slot with the first staff member whose
 * position matches and hides slots that get none. The back and next buttons play a sound and call
 * the actions stored by Apply; the back key (Shuts) acts as back.
 */
using System;
using System.Collections.Generic;
using Unit;
using UnityEngine;

public class TeamCreateStaffSceneUI : UIBase
{
	[Serializable]
	private class StaffSlotUI
	{
		[SerializeField]
		private GameObject root_object;

		[SerializeField]
		private StaffCardUI prefab_object;

		[SerializeField]
		private StaffPosition position;

		public StaffCardUI uiObject
		{
			get;
			private set;
		}

		public StaffPosition staff_position
		{
			get
			{
				return this.position;
			}
		}

		public void Init()
		{
			// A slot missing its container or prefab gets no card.
			if (null != this.root_object && null != this.prefab_object)
			{
				this.uiObject = UIBase.MakeUI<StaffCardUI>(this.root_object, new UIResc(this.prefab_object), true, false);
			}
		}

		public void Clear()
		{
			if (null != this.uiObject)
			{
				this.uiObject.Clear();
				this.uiObject = null;
			}
		}

		public void Apply(StaffBase staff)
		{
			// The container is hidden for null staff, so a position with no staff shows nothing.
			UIUtil.SetActive(this.root_object, (staff != null) ? true : false);
			if (null != this.uiObject && staff != null)
			{
				this.uiObject.Apply(staff);
			}
		}
	}

	[SerializeField]
	private StringUIs unit_strings;

	private Action onBack;

	private Action onNext;

	[SerializeField]
	private TeamCreateStaffSceneUI.StaffSlotUI[] unit_staffs = new TeamCreateStaffSceneUI.StaffSlotUI[4];

	public override void Init()
	{
		base.Init();
		StringUIs.SetLabel(this.unit_strings, 0, 920050, null);
		StringUIs.SetLabel(this.unit_strings, 1, 920051, null);
		StringUIs.SetLabel(this.unit_strings, 2, 920052, null);
		StringUIs.SetLabel(this.unit_strings, 3, 920026, null);
		StringUIs.SetLabel(this.unit_strings, 4, 920013, null);
		TeamCreateStaffSceneUI.StaffSlotUI[] staffSlots = this.unit_staffs;
		for (int i = 0; i < staffSlots.Length; i++)
		{
			TeamCreateStaffSceneUI.StaffSlotUI staffSlotUI = staffSlots[i];
			if (staffSlotUI != null)
			{
				staffSlotUI.Init();
			}
		}
	}

	public override void Clear()
	{
		TeamCreateStaffSceneUI.StaffSlotUI[] staffSlots = this.unit_staffs;
		for (int i = 0; i < staffSlots.Length; i++)
		{
			TeamCreateStaffSceneUI.StaffSlotUI staffSlotUI = staffSlots[i];
			if (staffSlotUI != null)
			{
				staffSlotUI.Clear();
			}
		}
		base.Clear();
	}

	public override bool Shuts()
	{
		this.OnBack();
		return true;
	}

	/// <summary>
	/// The actions are stored before the slots are filled, so the buttons work even when staffs is
	/// empty. For each slot with a card, the first non-null staff in list order with that slot's
	/// position wins; later staff with the same position are ignored. Slots whose card was never
	/// built are skipped, and their container visibility is left as it was.
	/// </summary>
	public void Apply(List<StaffBase> staffs, Action onBack, Action onNext)
	{
		this.onBack = onBack;
		this.onNext = onNext;
		TeamCreateStaffSceneUI.StaffSlotUI[] staffSlots = this.unit_staffs;
		for (int i = 0; i < staffSlots.Length; i++)
		{
			TeamCreateStaffSceneUI.StaffSlotUI staffSlotUI = staffSlots[i];
			if (staffSlotUI != null)
			{
				if (!(null == staffSlotUI.uiObject))
				{
					StaffBase staff = null;
					foreach (StaffBase current in staffs)
					{
						if (current != null && current.enum_position == staffSlotUI.staff_position)
						{
							staff = current;
							break;
						}
					}
					staffSlotUI.Apply(staff);
				}
			}
		}
	}

	/// <summary>
	/// With no stored action, only the sound plays.
	/// </summary>
	public void OnBack()
	{
		AppSound.PlayUISound(UIEffectSound.Ok, true, 0f, 0f);
		if (this.onBack != null)
		{
			this.onBack();
		}
	}

	public void OnNext()
	{
		AppSound.PlayUISound(UIEffectSound.Ok, true, 0f, 0f);
		if (this.onNext != null)
		{
			this.onNext();
		}
	}
}

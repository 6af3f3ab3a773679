/*
 * Shows one equipment slot, which holds either an item or nothing, and turns its button clicks
 * into callbacks. Initialize fixes the slot's role through isDest, and that flag picks label IDs,
 * colors and whether the equip button unequips. Apply stores the item and hands it to both nested
 * groups, which toggle their roots in opposite ways so only one is visible. The click handlers
 * read the stored item and raise the public Action fields, leaving enhancement, transcend, tuning
 * and equip work to whoever assigns them.
 */
using UnityEngine;
using System;

public class EquipChangeSlotUI : UIBase
{
	[SerializeField]
	private EquipGroupUI equipGroupUI;

	[SerializeField]
	private EmptyGroupUI emptyGroupUI;

	/// <summary>
	/// Set only by Initialize; when true, OnClickEquip raises onUnEquip with the item instead of
	/// onEquip.
	/// </summary>
	public bool isDest
	{
		get;
		private set;
	}

	public EquipBase equipBase
	{
		get;
		private set;
	}

	public bool isFullExp
	{
		get
		{
			return this.equipBase != null ? 100 <= this.equipBase.expPrecent : false;
		}
	}

	public Action<EquipBase> onEquipExpUp;
	public Action<EquipBase> onEquipTranscend;
	public Action<EquipBase> onEquipTuning;
	public Action onEquip;
	public Action<EquipBase> onUnEquip;
	public Action onClickReset;

	/// <summary>
	/// Passes the same flag to both groups so their texts match the slot role; it leaves the item
	/// alone, so shown data changes only through Apply.
	/// </summary>
	public void Initialize(bool isDest)
	{
		this.isDest = isDest;
		this.equipGroupUI.Initialize(isDest);
		this.emptyGroupUI.Initialize(isDest);
	}


	public void Apply( EquipBase equipBase )
	{
		this.equipBase = equipBase;
		this.equipGroupUI.Apply( equipBase );
		this.emptyGroupUI.Apply( equipBase );
	}

	/// <summary>
	/// Items with no experience cap, shown as MAX, ignore the click. A full gauge fires
	/// onEquipTranscend. Any other state fires onEquipExpUp.
	/// </summary>
	public void OnClickEnchant()
	{
		// Also returns on an empty slot; the maxExpPoint test is the same one EquipGroupUI.Apply
		// uses to disable button_Expup.
		if( equipBase == null || equipBase.maxExpPoint <= 0)
			return;

		if( this.isFullExp )
		{
			if( this.onEquipTranscend != null )
				this.onEquipTranscend( this.equipBase );
		}
		else if (this.onEquipExpUp != null) 
			this.onEquipExpUp (this.equipBase);
	}

	/// <summary>
	/// Nothing checks equipBase here, so an empty slot passes null to the handler.
	/// </summary>
	public void OnClickTuning()
	{
		if( this.onEquipTuning == null )
			return;

		if( this.onEquipTuning != null )
			this.onEquipTuning(this.equipBase);
	}

	public void OnClickEquip()
	{
		if( this.equipBase == null )
			return;

		// The source slot raises onEquip with no argument, while the destination slot passes its
		// stored item to onUnEquip.
		if( this.isDest )
		{
			if( this.onUnEquip != null )
				this.onUnEquip(this.equipBase);
		}
		else
		{
			if( this.onEquip != null )
				this.onEquip();
		}
	}

	public void OnClickReset()
	{
		if (this.onClickReset != null)
			this.onClickReset();
	}

	[Serializable]
	public class StateBaseUI
	{
		[SerializeField]
		private GameObject root;

		public void SetActive(bool active)
		{
			UIUtil.SetActive(this.root, active);
		}
	}

	[Serializable]
	public class EquipGroupUI : StateBaseUI
	{
		[SerializeField]
		private GameObject equipUIRoot;

		[SerializeField]
		private EquipmentEquipInfoItemUI equipUI;

		[SerializeField]
		private ExpGaugeUI expGaugeUI;

		[SerializeField]
		private UILabel label_State;
		[SerializeField]
		private UISprite sprite_StateLabel;
		[SerializeField]
		private UILabel label_Name;
		[SerializeField]
		private UILabel label_Value;
		[SerializeField]
		private UILabel label_Enchant;
		[SerializeField]
		private UILabel label_Tuning;
		[SerializeField]
		private UILabel label_Equip;
		[SerializeField]
		private UISprite sprite_EquipBG;
		[SerializeField]
		private UIButton button_Expup;
		[SerializeField]
		private UIButton button_EquipControll;

		/// <summary>
		/// Loads the item info prefab under equipUIRoot only when none was assigned, so a second
		/// call reuses the existing instance; the state label, its sprite color and the equip label
		/// then follow isDest.
		/// </summary>
		public void Initialize(bool isDest)
		{
			if (null == this.equipUI)
			{
				this.equipUI = UIUtil.GetPrefab<EquipmentEquipInfoItemUI>(this.equipUIRoot, new UIResc("Equipment/EquipInfoItemUI"), true);
			}

			UIUtil.SetLabel ( this.label_State, isDest ? 930410 : 930411 );
			UIUtil.SetColor ( this.sprite_StateLabel, ContentsColorTBL.GetColor ( isDest ? 20 : 27) );

			UIUtil.SetLabel(this.label_Tuning, 930404);
			UIUtil.SetLabel(this.label_Equip, isDest ? 932125 : 929044);

			SetButtonColorTypeByEquip(isDest);
		}

		public void Apply(EquipBase equipBase)
		{
			// Visible only with an item; EmptyGroupUI.Apply uses the opposite test, so exactly one
			// group shows.
			this.SetActive ( equipBase != null ? true : false );
			if(equipBase != null )
			{
				if (null != this.equipUI)
				{
					this.equipUI.Apply(equipBase, false);
				}

				if(expGaugeUI != null)
					this.expGaugeUI.Apply (equipBase);

				// A maxExpPoint of 0 or less means no cap to fill, so the label reads "MAX" and
				// the button is disabled; otherwise the label switches at 100 percent, matching
				// the transcend/exp-up split in OnClickEnchant.
				if( equipBase.maxExpPoint <= 0 )
				{
					UIUtil.SetLabel ( this.label_Enchant, "MAX" );
					UIUtil.SetButton ( this.button_Expup, false );
				}
				else
				{
					UIUtil.SetLabel ( this.label_Enchant, 100 <= equipBase.expPrecent ? 932106 : 932105 );
					UIUtil.SetButton ( this.button_Expup, true );
				}

				UIUtil.SetLabel(this.label_Name, Manage.App.Utility.GetString(equipBase.nameID));

				UIUtil.SetLabel(this.label_Value, Manage.App.PlayerEquip.Utility.GetEquipValue(equipBase), null);
			}
		}

		private void SetButtonColorTypeByEquip(bool bDest)
		{
			if (null != this.button_EquipControll)
			{
				this.button_EquipControll.defaultColor = bDest ? ContentsColorTBL.GetColor(15) : ContentsColorTBL.GetColor(19);
				this.button_EquipControll.hover  = bDest ? ContentsColorTBL.GetColor(15) : ContentsColorTBL.GetColor(19);
				this.button_EquipControll.pressed = bDest ? ContentsColorTBL.GetColor(14) : ContentsColorTBL.GetColor(20);
				this.button_EquipControll.disabledColor = ContentsColorTBL.GetColor(7);
			}
		}
	}

	[Serializable]
	public class EmptyGroupUI : StateBaseUI
	{
		[SerializeField]
		private UILabel label_Name;

		public void Initialize(bool isDest)
		{
			UIUtil.SetLabel(this.label_Name, isDest ? 930412 : 930413);
		}

		public void Apply(EquipBase equipBase)
		{
			this.SetActive ( equipBase != null ? false : true );
		}
	}

	[Serializable]
	public class ExpGaugeUI : StateBaseUI
	{
		[SerializeField]
		private UIProgressBar uiGauge;
		[SerializeField]
		private UILabel label_Percent;
		[SerializeField]
		private UILabel label_Value;

		/// <summary>
		/// Expects a non-null item, which EquipGroupUI ensures by calling it inside its null check.
		/// For example, exp 30 and maxExpPoint 120 show "30/120" and the bar takes expAmount; with
		/// maxExpPoint 0 the bar is drawn full at 1 and the percent reads "MAX".
		/// </summary>
		public void Apply(EquipBase equipBase)
		{
			UIUtil.SetLabel(this.label_Value, string.Format("{0}/{1}", equipBase.exp, equipBase.maxExpPoint));

			if( equipBase.maxExpPoint <= 0 )
			{
				UIUtil.SetLabel(this.label_Percent, "MAX");
			}
			else
				UIUtil.SetLabel(this.label_Percent, string.Format("{0}%", equipBase.expPrecent));

			if (null != this.uiGauge)
			{
				this.uiGauge.value = equipBase.maxExpPoint <= 0 ? 1f : equipBase.expAmount;
			}
		}
	}
}

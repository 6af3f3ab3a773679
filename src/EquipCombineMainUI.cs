/*
 * Drives the main panel of the combine screen. Three slots show the chosen equipment, four toggles
 * preview which result ranks a combine could give, and an animation plays the result. Apply reads
 * the selection from an EquipUpgrade.SetInfo, fills the slots in order and recomputes the rank
 * preview from the summed mix value of the chosen items. OnCombinePlay stores the result and
 * starts the animation. When endAniCheck fires, it calls OnEndCombinePlay by name, which shows the
 * obtained item and then invokes onEndCombinePlay.
 */
using System;
using UnityEngine;
using System.Collections.Generic;
using System.Text;
using Unit;

public class EquipCombineMainUI : UIBase
{
	/// <summary>
	/// Holds one slot's widgets, and Apply either shows an item with its stats or falls back to the
	/// none-selected label.
	/// </summary>
	[Serializable]
	public class EquipItemUI
	{
		[SerializeField]
		private UILabel label_NoneSelect;
		[SerializeField]
		private ItemIconUI unit_ItemIcon;
		[SerializeField]
		private UILabel label_ItemName;
		[SerializeField]
		private UILabel label_ItemStat;
		[SerializeField]
		private UILabel label_TuningStat;

		[SerializeField]
		private GameObject goEffTuning;

		public bool isSelected
		{
			get { return label_NoneSelect != null ? label_NoneSelect.gameObject.activeSelf : false; }
		}

		public void Apply(EquipBase equipBase)
		{
			// Tuning text and the tuning effect are set first, so they are refreshed even when the
			// slot ends up empty.
			SetTuningStat(equipBase);
			SetEffectTuning(equipBase);

			if (equipBase != null)
			{
				int itemID = equipBase.itemID;
				ItemTBLData itemData = equipBase.itemData;
				PlayerEquipData equipData = equipBase.equipData;
				
				// Table data and player data must both exist, or control falls through to the
				// empty-slot branch below.
				if (itemData != null && equipData != null)
				{
					UIUtil.SetActive(label_NoneSelect, false);
					UIUtil.SetActive(unit_ItemIcon, true);
					UIUtil.SetActive(label_ItemName, true);
					UIUtil.SetActive(label_ItemStat, true);
					
					if (unit_ItemIcon != null)
					{
						unit_ItemIcon.Apply(itemID);
					}
					
					if (label_ItemName != null)
					{
						UIUtil.SetLabel(label_ItemName, itemData.GetItemName());
					}
					
					if (label_ItemStat != null)
					{
						StringBuilder sb = new StringBuilder();
						sb.Length = 0;
						
						// Base stats of 0 or less are skipped, and " / " goes only between shown
						// entries. For example, base +5 and +0 plus tuning +2 give "A +5 / C +2".
						for (int idx = 0; idx < equipData.addStat.Length; ++idx)
						{
							if (0 < equipData.addStat[idx].statValue)
							{
								if (0 < sb.Length)
								{
									sb.Append(" / ");
								}
								
								sb.AppendFormat("{0} +{1}", Manage.Utility.GetAddStatName(equipData.addStat[idx].statType), equipData.addStat[idx].statValue);
							}
						}

						// Tuning stats are added to the same line only while the item is tuned.
						if (equipBase.isTuning)
						{
							List<AddStatData> listTuningAdd = equipBase.tuningAddStat.listStat;
							for (int idx = 0; idx < listTuningAdd.Count; ++idx)
							{
								if (0 < listTuningAdd[idx].statValue)
								{
									if (0 < sb.Length)
									{
										sb.Append(" / ");
									}

									sb.AppendFormat("{0} +{1}", Manage.Utility.GetAddStatName(listTuningAdd[idx].statType), listTuningAdd[idx].statValue);
								}
							}
						}
						
						UIUtil.SetLabel(label_ItemStat, sb.ToString());
					}
					
					// Returning here skips the empty-slot code below.
					return;
				}
			}
			
			UIUtil.SetActive(label_NoneSelect, true);
			UIUtil.SetActive(unit_ItemIcon, false);
			UIUtil.SetActive(label_ItemName, false);
			UIUtil.SetActive(label_ItemStat, false);
		}

		/// <summary>
		/// Unlike the panel in EquipBaseUI, an item with no valid tuning stat leaves this label
		/// empty.
		/// </summary>
		private void SetTuningStat( EquipBase eqBase )
		{
			StringBuilder sb = new StringBuilder();
			sb.Length = 0;

			int tuneCnt = 0;
			
			if (eqBase != null)
			{
				foreach (AddStatData stat in eqBase.tuningAddStat.listStat)
				{
					if (stat.isValid)
					{
						if (0 < tuneCnt)
						{
							sb.Append( ", " );
						}
						
						sb.Append( string.Format( "{0} +{1}", Manage.Utility.GetAddStatName(stat.statType), stat.statValue ) );
						tuneCnt++;
					}
				}
			}

			UIUtil.SetLabel( label_TuningStat, sb.ToString() );
		}

		private void SetEffectTuning(EquipBase equipBase)
		{
			UIUtil.SetActive( goEffTuning, equipBase != null ? equipBase.isTuning : false );
		}
	}

	[SerializeField]
	private Animation						animation;
	[SerializeField]
	private EffectAniCheck					endAniCheck;

	[SerializeField]
	private EquipItemUI[]					ui_EquipItems = new EquipItemUI[3];
	[SerializeField]
	private UIToggle[]						toggle_ExpectRanks = new UIToggle[4];
	[SerializeField]
	private Unit.StringUIs					string_Static = new Unit.StringUIs(9);

	public EquipBase						equipData 		{ get; private set; }
	/// <summary>
	/// This is 0 until a combine result has been stored.
	/// </summary>
	public int								combineUID		{ get { return equipData != null ? equipData.uniqueID : 0; } }
	public bool								isEffectPlay	{ get; private set; }

	public System.Action					onEndCombinePlay;

	/// <summary>
	/// These values also serve as indices into the grade flags of an ItemMixTBL row and into
	/// toggle_ExpectRanks.
	/// </summary>
	public enum RankGradeType : int
	{
		C_Rank = 0,
		B_Rank = 1,
		A_Rank = 2,
		S_Rank = 3,
		SS_Rank = 4,
	}

	// 초기화.
	public override void Init()
	{
		base.Init();

		Unit.StringUIs.SetLabel( string_Static, 0, 929024 );
		Unit.StringUIs.SetLabel( string_Static, 1, 929032 );
		Unit.StringUIs.SetLabel( string_Static, 2, 929124 );
		Unit.StringUIs.SetLabel( string_Static, 3, 929124 );
		Unit.StringUIs.SetLabel( string_Static, 4, 929124 );
		Unit.StringUIs.SetLabel( string_Static, 5, 929126 );
		Unit.StringUIs.SetLabel( string_Static, 6, 929127 );
		Unit.StringUIs.SetLabel( string_Static, 7, 929128 );
		Unit.StringUIs.SetLabel( string_Static, 8, 929125 );

		if (null != endAniCheck)
		{
			// The event names the method as a string, so renaming OnEndCombinePlay stops the
			// callback.
			endAniCheck.AddEvent(this, "OnEndCombinePlay");
		}
	}

	// 정리.
	public override void Clear()
	{
		// Every slot is emptied before the animation events are dropped and the base cleanup runs.
		Reset();

		if (null != endAniCheck)
		{
			endAniCheck.onEvent.Clear();
		}

		base.Clear();
	}

	private void Reset()
	{
		for (int idx = 0; idx < ui_EquipItems.Length; ++idx)
		{
			SetEquipItem(idx, null);
		}
	}

	public void OnCombinePlay(EquipBase _equipData)
	{
		equipData = _equipData;

		if (null != animation)
		{
			animation.Play();
		}

		isEffectPlay = true;
	}

	public void OnEndCombinePlay()
	{
		// Without a stored result, only the callback runs.
		if (equipData != null)
		{
			int itemID = equipData.itemID;
			var equipInfo = EquipListTBL.GetData(equipData.itemEffValue);
			string msgStr = string.Format( Manage.Utility.GetString( 929085 ), Manage.Utility.GetItemName(new ItemUnit(itemID,1), true) );
			MessageItemBoxExUI.OpenDialog(MessageItemBoxExUI.TYPE.Item, itemID, 1, MsgType.Ok, null, NotiType.Notification, null, msgStr );
		}

		// EquipCombineUI wires this to EndCombinePlay, which clears the selection and redraws.
		if (onEndCombinePlay != null)
		{
			onEndCombinePlay();
		}
	}

	// 장비 선택
	public void OnSelectEquip(int itemID)
	{
		if (ui_EquipItems == null) { return; }

		for(int idx = 0; idx < ui_EquipItems.Length; ++idx)
		{ 
			if (!ui_EquipItems[idx].isSelected)
			{
				return;
			}
		}
	}

	private void SetEquipItem(int slotID, EquipBase equipBase)
	{
		if (ui_EquipItems == null || ui_EquipItems.Length <= slotID) { return; }
		ui_EquipItems[slotID].Apply(equipBase);
	}

	public void Apply(EquipUpgrade.SetInfo setInfo)
	{
		int idx = 0;
		// idx advances only when a slot takes an item. With selItemCount 2, slots 0 and 1 get the
		// first two items and slot 2 is emptied.
		SetEquipItem( 0, idx < setInfo.selItemCount ? setInfo.selItemDatas[idx++] : null );
		SetEquipItem( 1, idx < setInfo.selItemCount ? setInfo.selItemDatas[idx++] : null );
		SetEquipItem( 2, idx < setInfo.selItemCount ? setInfo.selItemDatas[idx++] : null );

		SetExpectRank(setInfo);
	}

	private void SetExpectRank( EquipUpgrade.SetInfo setInfo )
	{
		int mixValue = 0;

		// A mix value is added for the grade of each selected item, and items missing from
		// EquipListTBL add nothing. EquipCombineUI.OnCombine sums the same way to look up the
		// cost.
		for( int i = 0; i < setInfo.selItemDatas.Count; i++ )
		{
			var equipData = EquipListTBL.GetData( setInfo.selItemDatas[ i ].itemEffValue );
			if( equipData != null )
			{
				mixValue += ItemCostsTBL.GetItemMixValue( equipData.grade );
			}
		}

		if( 0 < mixValue )
		{
			var data = ItemMixTBL.GetData( mixValue );
			
			// If no row matches the sum, the toggles keep their previous state.
			if( data != null )
			{
				int min = 0;
				int max = 0;
				
				if( data != null )
				{
					// min is the first true grade flag and max is the last. Flags false, true,
					// true, false, false give min 1 and max 2, which lights B and A. If no flag is
					// true, both stay 0 and only C is lit.
					for( int i = 0; i < data.grade.Length; i++ )
					{
						if( true == data.grade[ i ] )
						{
							min = i;
							break;
						}
					}
					
					for( int i = data.grade.Length - 1; i >= 0; i-- )
					{
						if( true == data.grade[ i ] )
						{
							max = i;
							break;
						}
					}
					
					SetExpectRank( min, max );
				}
			}
		}
		else
		{
			// With nothing selected, every rank toggle is switched off.
			ResetExpentRank();
		}
	}

	private void SetExpectRank( int min, int max )
	{
		int idx = 0;
		// A toggle is on when its rank lies within min..max inclusive, and SS has no toggle here.
		toggle_ExpectRanks[ idx++ ].Set( ( min <= (int)RankGradeType.C_Rank ) && ( (int)RankGradeType.C_Rank <= max ) ? true : false, true );
		toggle_ExpectRanks[ idx++ ].Set( ( min <= (int)RankGradeType.B_Rank ) && ( (int)RankGradeType.B_Rank <= max ) ? true : false, true );
		toggle_ExpectRanks[ idx++ ].Set( ( min <= (int)RankGradeType.A_Rank ) && ( (int)RankGradeType.A_Rank <= max ) ? true : false, true );
		toggle_ExpectRanks[ idx++ ].Set( ( min <= (int)RankGradeType.S_Rank ) && ( (int)RankGradeType.S_Rank <= max ) ? true : false, true );
	}
	
	private void ResetExpentRank()
	{
		for( int i = 0; i < toggle_ExpectRanks.Length; i++ )
		{
			toggle_ExpectRanks[ i ].Set( false, true );
		}
	}
}

/*
 * Fills the player panel of the equipment screen: base info, seven stat rows read with one flag
 * set, a second set of rows showing only stats that differ under a wider flag set, six equipment
 * slots, a pitcher or batter silhouette and a detail view of the chosen item. Init sets the two
 * flags and wires slot and detail-view events to handlers that forward to public callbacks without
 * playing sounds. Apply then draws everything from a PlayerEquipManage.SetInfo, and SetSelected
 * refreshes only the slot highlight and the detail view. Rows and slots are filled by position, so
 * the stat order in the two panels must stay the same.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Unit;

public class EquipmentPlayerSelectPlayerInfoUI : UIBase
{
	public Action<int> onPlayerEquip;

	public Action<EquipBase> onEquipExpUp;

	public Action<EquipBase> onEquipTranscend;

	public Action<EquipBase> onEquipDetail;

	public Action<EquipBase> onUnEquip;

	public Action<EquipBase> onEquipCancel;

	[SerializeField]
	private PlayerBaseUI uiPlayerBase;

	[SerializeField]
	private PlayerStatUI uiPlayerStat;

	[SerializeField]
	private PlayerStatUI uiAddStat;

	[SerializeField]
	private EquipmentEquipInfoItemUI[] uiEquipInfoItems;

	[SerializeField]
	private EquipDetailViewItemUI uiDetailViewItem;

	[SerializeField]
	private UISprite sprite_Shihouette;

	/// <summary>
	/// Passed to PlayerBase.GetStat and the stat panels; addEquipFlag sets bits 0 to 3, one more
	/// than this flag's 0 to 2, and a stat row counts as changed when the two give different
	/// values.
	/// </summary>
	private Bit32Flag noneEquipFlag;

	private Bit32Flag addEquipFlag;

	public override void Init()
	{
		base.Init();
		noneEquipFlag.Active(0, 1, 2);
		addEquipFlag.Active(0, 1, 2, 3);
		if (uiEquipInfoItems != null && 0 < uiEquipInfoItems.Length)
		{
			foreach (EquipmentEquipInfoItemUI equipmentEquipInfoItemUI in uiEquipInfoItems)
			{
				if (null != equipmentEquipInfoItemUI)
				{
					equipmentEquipInfoItemUI.Init();
					equipmentEquipInfoItemUI.onClickEquipSelect = OnClickPlayerEquip;
				}
			}
		}
		if (null != uiDetailViewItem)
		{
			uiDetailViewItem.Init();
			uiDetailViewItem.onEquipExpUp = OnEquipExpUp;
			uiDetailViewItem.onEquipTranscend = OnEquipTranscend;
			uiDetailViewItem.onEquipDetail = OnEquipDetail;
			uiDetailViewItem.onUnEquip = OnUnEquip;
			uiDetailViewItem.onEquipCancel = OnEquipCancel;
		}
	}

	private void OnClickPlayerEquip(int itemID)
	{
		if (onPlayerEquip != null)
		{
			onPlayerEquip(itemID);
		}
	}

	public void Apply(PlayerEquipManage.SetInfo setInfo)
	{
		SetPlayerBase(setInfo.selPlayer);
		SetPlayerStat(setInfo.selPlayer);
		SetAddPlayerStat(setInfo.selPlayer);
		SetEquipInfos(setInfo);
		SetPlayerSilhouette(setInfo.selPlayer);
		SetDeatilView(setInfo);
	}

	/// <summary>
	/// Refreshes only highlights and the detail view; it walks uiEquipInfoItems with no null
	/// checks, so the array and each entry must be set.
	/// </summary>
	public void SetSelected(PlayerEquipManage.SetInfo setInfo)
	{
		foreach (EquipmentEquipInfoItemUI equipmentEquipInfoItemUI in uiEquipInfoItems)
		{
			equipmentEquipInfoItemUI.SetSelected(setInfo.playerModeEQBase);
		}
		SetDeatilView(setInfo);
	}

	private void SetPlayerBase(PlayerBase player)
	{
		if (player != null && null != uiPlayerBase)
		{
			uiPlayerBase.Apply(player);
		}
	}

	private void SetPlayerStat(PlayerBase player)
	{
		if (player != null && null != uiPlayerStat)
		{
			// Pitcher and batter each get seven rows, and SetAddPlayerStat uses the same order so
			// row i is the same stat in both panels.
			int row = 0;
			if (player.isPitcher)
			{
				uiPlayerStat.SetType(row++, UnitEnum.PlayerStat.P_Control);
				uiPlayerStat.SetType(row++, UnitEnum.PlayerStat.P_Movement);
				uiPlayerStat.SetType(row++, UnitEnum.PlayerStat.P_Power);
				uiPlayerStat.SetType(row++, UnitEnum.PlayerStat.P_Speed);
				uiPlayerStat.SetType(row++, UnitEnum.PlayerStat.P_Stamina);
				uiPlayerStat.SetType(row++, UnitEnum.PlayerStat.P_Spirits);
				uiPlayerStat.SetType(row++, UnitEnum.PlayerStat.P_Recovery);
			}
			else
			{
				uiPlayerStat.SetType(row++, UnitEnum.PlayerStat.B_LContact);
				uiPlayerStat.SetType(row++, UnitEnum.PlayerStat.B_RContact);
				uiPlayerStat.SetType(row++, UnitEnum.PlayerStat.B_Power);
				uiPlayerStat.SetType(row++, UnitEnum.PlayerStat.B_Eye);
				uiPlayerStat.SetType(row++, UnitEnum.PlayerStat.B_Speed);
				uiPlayerStat.SetType(row++, UnitEnum.PlayerStat.B_Defense);
				uiPlayerStat.SetType(row++, UnitEnum.PlayerStat.B_Throw);
			}
			uiPlayerStat.Apply(player, noneEquipFlag);
		}
	}

	private void SetAddPlayerStat(PlayerBase player)
	{
		if (player != null && null != uiAddStat)
		{
			int row = 0;
			if (player.isPitcher)
			{
				SetAddStatActive(row++, player, UnitEnum.PlayerStat.P_Control);
				SetAddStatActive(row++, player, UnitEnum.PlayerStat.P_Movement);
				SetAddStatActive(row++, player, UnitEnum.PlayerStat.P_Power);
				SetAddStatActive(row++, player, UnitEnum.PlayerStat.P_Speed);
				SetAddStatActive(row++, player, UnitEnum.PlayerStat.P_Stamina);
				SetAddStatActive(row++, player, UnitEnum.PlayerStat.P_Spirits);
				SetAddStatActive(row++, player, UnitEnum.PlayerStat.P_Recovery);
			}
			else
			{
				SetAddStatActive(row++, player, UnitEnum.PlayerStat.B_LContact);
				SetAddStatActive(row++, player, UnitEnum.PlayerStat.B_RContact);
				SetAddStatActive(row++, player, UnitEnum.PlayerStat.B_Power);
				SetAddStatActive(row++, player, UnitEnum.PlayerStat.B_Eye);
				SetAddStatActive(row++, player, UnitEnum.PlayerStat.B_Speed);
				SetAddStatActive(row++, player, UnitEnum.PlayerStat.B_Defense);
				SetAddStatActive(row++, player, UnitEnum.PlayerStat.B_Throw);
			}
			uiAddStat.Apply(player, addEquipFlag);
		}
	}

	/// <summary>
	/// Shows row index only when the stat under addEquipFlag differs from its value under
	/// noneEquipFlag. Example: 50 and 55 shows the row, 50 and 50 hides it. It always returns
	/// false, and the callers ignore the result.
	/// </summary>
	private bool SetAddStatActive(int index, PlayerBase player, UnitEnum.PlayerStat type)
	{
		int stat = player.GetStat(ConvertTo(type), noneEquipFlag);
		int stat2 = player.GetStat(ConvertTo(type), addEquipFlag);
		uiAddStat.SetType(index, type);
		uiAddStat.SetActive(index, stat != stat2);
		return false;
	}

	/// <summary>
	/// Maps a display stat to the PlayerAddStat that GetStat takes; any stat without a case maps to
	/// Max.
	/// </summary>
	private PlayerAddStat ConvertTo(UnitEnum.PlayerStat stat)
	{
		switch (stat)
		{
		case UnitEnum.PlayerStat.P_Power:
			return PlayerAddStat.P_Power;
		case UnitEnum.PlayerStat.P_Control:
			return PlayerAddStat.P_Control;
		case UnitEnum.PlayerStat.P_Movement:
			return PlayerAddStat.P_Movement;
		case UnitEnum.PlayerStat.P_Speed:
			return PlayerAddStat.P_Speed;
		case UnitEnum.PlayerStat.P_Stamina:
			return PlayerAddStat.P_Stamina;
		case UnitEnum.PlayerStat.P_Spirits:
			return PlayerAddStat.P_Spirits;
		case UnitEnum.PlayerStat.P_Recovery:
			return PlayerAddStat.P_Recovery;
		case UnitEnum.PlayerStat.B_RContact:
			return PlayerAddStat.B_RContact;
		case UnitEnum.PlayerStat.B_LContact:
			return PlayerAddStat.B_LContact;
		case UnitEnum.PlayerStat.B_Power:
			return PlayerAddStat.B_Power;
		case UnitEnum.PlayerStat.B_Eye:
			return PlayerAddStat.B_Eye;
		case UnitEnum.PlayerStat.B_Speed:
			return PlayerAddStat.B_Speed;
		case UnitEnum.PlayerStat.B_Defense:
			return PlayerAddStat.B_Defense;
		case UnitEnum.PlayerStat.B_Throw:
			return PlayerAddStat.B_Throw;
		default:
			return PlayerAddStat.Max;
		}
	}

	/// <summary>
	/// slotIdx advances only for non-null entries, so a null entry does not use up a slot. There
	/// must be at most six non-null entries to stay inside the six-element array. selPlayer is used
	/// here without a null check.
	/// </summary>
	private void SetEquipInfos(PlayerEquipManage.SetInfo setInfo)
	{
		if (uiEquipInfoItems != null && 0 < uiEquipInfoItems.Length)
		{
			int slotIdx = 0;
			EquipUnit[] equipUnitList = GetEquipUnitList(setInfo.selPlayer);
			foreach (EquipmentEquipInfoItemUI equipmentEquipInfoItemUI in uiEquipInfoItems)
			{
				if (null != equipmentEquipInfoItemUI)
				{
					equipmentEquipInfoItemUI.Initialize(slotIdx, setInfo.selPlayer.isPitcher);
					equipmentEquipInfoItemUI.Apply(equipUnitList[slotIdx], false);
					equipmentEquipInfoItemUI.SetSelected(setInfo.playerModeEQBase);
					slotIdx++;
				}
			}
		}
	}

	private void SetPlayerSilhouette(PlayerBase player)
	{
		if (player != null)
		{
			UIUtil.SetSprite(sprite_Shihouette, player.isPitcher ? "TM_Playerpitcher" : "TM_Playerbatter", true);
		}
	}

	/// <summary>
	/// The item is applied even when the view is hidden because isPlayerModeItem is false.
	/// </summary>
	private void SetDeatilView(PlayerEquipManage.SetInfo setInfo)
	{
		if (null != uiDetailViewItem)
		{
			uiDetailViewItem.SetActive(setInfo.isPlayerModeItem);
			uiDetailViewItem.Apply(setInfo.playerModeEQBase);
		}
	}

	/// <summary>
	/// Same slot mapping as GetEquipUnitList, but each slot keeps the matching entry's itemUnit
	/// instead of the EquipUnit.
	/// </summary>
	private ItemUnitEx[] GetItemUnitList(PlayerBase playerBase)
	{
		List<EquipUnit> equipList = playerBase.GetEquipList();
		ItemUnitEx[] itemUnits = new ItemUnitEx[6];
		Array.Clear(itemUnits, 0, 6);
		if (0 >= equipList.Count)
		{
			return itemUnits;
		}
		for (int i = 0; i < 6; i++)
		{
			for (int j = 0; j < equipList.Count; j++)
			{
				// The itemUnits[i] == null check keeps the first match in list order, so if two items
				// share a type the later one is ignored.
				if (EquipListTBL.IsMatchType(i, equipList[j].equipData.uniqueID) && itemUnits[i] == null)
				{
					itemUnits[i] = equipList[j].itemUnit;
				}
			}
		}
		return itemUnits;
	}

	/// <summary>
	/// Builds six slots where slot i holds the first equipment in list order whose uniqueID matches
	/// type i. Unmatched slots, and every slot for an empty list, stay null. Example: A and B both
	/// of type 2 plus C of type 0 gives slot 0 C, slot 2 A, others null.
	/// </summary>
	private EquipUnit[] GetEquipUnitList(PlayerBase playerBase)
	{
		List<EquipUnit> equipList = playerBase.GetEquipList();
		EquipUnit[] equipUnits = new EquipUnit[6];
		Array.Clear(equipUnits, 0, 6);
		if (0 >= equipList.Count)
		{
			return equipUnits;
		}
		for (int i = 0; i < 6; i++)
		{
			for (int j = 0; j < equipList.Count; j++)
			{
				if (EquipListTBL.IsMatchType(i, equipList[j].equipData.uniqueID) && equipUnits[i] == null)
				{
					equipUnits[i] = equipList[j];
				}
			}
		}
		return equipUnits;
	}

	/// <summary>
	/// These forwarders play no sound and do nothing when the callback is unset.
	/// </summary>
	private void OnEquipExpUp(EquipBase equipBase)
	{
		if (onEquipExpUp != null)
		{
			onEquipExpUp(equipBase);
		}
	}

	private void OnEquipTranscend(EquipBase equipBase)
	{
		if (onEquipTranscend != null)
		{
			onEquipTranscend(equipBase);
		}
	}

	private void OnEquipDetail(EquipBase equipBase)
	{
		if (onEquipDetail != null)
		{
			onEquipDetail(equipBase);
		}
	}

	private void OnUnEquip(EquipBase equipBase)
	{
		if (onUnEquip != null)
		{
			onUnEquip(equipBase);
		}
	}

	private void OnEquipCancel(EquipBase equipBase)
	{
		if (onEquipCancel != null)
		{
			onEquipCancel(equipBase);
		}
	}
}

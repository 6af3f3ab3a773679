/*
 * Shows one player row in a list: the player summary, a selection marker and small icons for the
 * player's equipment. Apply stores the player and builds the equipment area. SetSelect and
 * OnClickSelect set the marker, and a click also reports the player through onEnchantPlayer.
 */
using UnityEngine;
using TeamManage;
using Equip;
using Unit;

public class PlayerListItem : UIBase
{

	[SerializeField]
	private UISprite			sprite_select;
	[SerializeField]
	private UILabel				label_noEquip;
	[SerializeField]
	private GameObject[]		equipmentGroup;
	[SerializeField]
	private EnchantEquipItem[] 	equipmentItem;

	[SerializeField]
	private PlayerBaseUI		unit_PlayerBase;

	public bool					isSelect { get; private set; }
	// 0pos, 15pos
	Vector3[]					GroupOneposition = new Vector3[2];

	private PlayerBase playerBase;

	public System.Action<PlayerBase, bool> onEnchantPlayer;

	// 데이터 세팅 후 보여주기
	public void Apply(PlayerBase data)
	{
		// A null player is ignored, and the previously stored one stays.
		if (data != null) {
			playerBase = data;
		} else { return; }
		SetUI();
		unit_PlayerBase.Apply(playerBase);
		Card.Utility.AllSetPlayerCardIconAtlas (this.gameObject);
	}
	//info
	private void SetUI()
	{
		// Both positions are rewritten on every call.
		GroupOneposition [0] = new Vector3 (216.28f, -0.9f, 0);
		GroupOneposition [1] = new Vector3 (216.28f, 15.3f, 0);
		var equipItemData = playerBase.GetEquipList ();
		UIUtil.SetLabel(label_noEquip, 929064);
		if (equipItemData.Count == 0) {
			UIUtil.SetActive (label_noEquip, true);
			for(int i =0; i < equipmentGroup.Length; i ++){
				equipmentGroup[i].SetActive(false);
			}
		}
		else {
			UIUtil.SetActive (label_noEquip, false);

			// More than three items show every group and move the first one up to y 15.3. One to
			// three items show only the first group at y -0.9, so at least two groups must be
			// assigned.
			if(equipItemData.Count > 3){
				for(int i =0; i < equipmentGroup.Length; i ++){
					equipmentGroup[i].SetActive(true);
				}
				equipmentGroup[0].transform.localPosition = GroupOneposition[1];
			}else{
				equipmentGroup[0].SetActive(true);
				equipmentGroup[1].SetActive(false);
				equipmentGroup[0].transform.localPosition = GroupOneposition[0];
			}

			// Icon slot i shows the i-th piece of equipment. With 5 items, slots 0 to 4 are shown
			// and the rest are hidden.
			for(int i=0; i < equipmentItem.Length; i++)
			{
				int index = i;
				if(equipItemData.Count > index)
				{
					UIUtil.SetActive (equipmentItem[index], true);
					string iconName = GetIconSprite((EquipType)equipItemData[index].equipData.equipType);
					equipmentItem[index].SettingEquipIcon(iconName, equipItemData[index].equipData.grade);
				}
				else {
					UIUtil.SetActive(equipmentItem[index], false);
				}
			}
		}
	}

	public void SetSelect(PlayerBase selectPlayerBase)
	{
		if (selectPlayerBase != null) {
			// Rows match by uniqueID, and a null player clears the marker.
			isSelect = selectPlayerBase.uniqueID == playerBase.uniqueID ? true : false;
		}
		else {
			isSelect = false;
		}
		UIUtil.SetActive (sprite_select, isSelect);
	}

	/// <summary>
	/// 버튼이벤트
	/// </summary>
	public void OnClickSelect()
	{
		AppSound.PlayUISound( UIEffectSound.MenuSelect, true, 0.0f, 0.0f );

		// The marker flips locally without a uniqueID check, and the callback always gets false as
		// its second argument.
		isSelect = !isSelect;
		UIUtil.SetActive (sprite_select, isSelect);
		if (onEnchantPlayer != null) {
			onEnchantPlayer(playerBase, false);
		}
	}

	/// <summary>
	/// 장비 타입별 아이콘 스프라이트 이름
	/// </summary>
	private string GetIconSprite(EquipType eType)
	{
		// Several equip types share one sprite, and an unlisted type logs an error and yields an
		// empty name.
		switch (eType)
		{
			case EquipType.BatterGoggles:
			case EquipType.PitcherGoggles:
				return "TM_ICON_001";
			case EquipType.BatterGlove:
				return "TM_ICON_002";
			case EquipType.BatterDefGlove:
			case EquipType.PitcherGlove:
				return "TM_ICON_003";
			case EquipType.Bat:
				return "TM_ICON_004";
			case EquipType.PitcherRosinbag:
				return "TM_ICON_005";
			case EquipType.ElbowGuard:
			case EquipType.AnkleGuard:
			case EquipType.BatterGuard:
				return "TM_ICON_006";
			case EquipType.BatterSpikes:
			case EquipType.PitcherSpikes:
				return "TM_ICON_007";
			case EquipType.PitcherBubblegum:
				return "TM_ICON_009";
			case EquipType.BatterNecklace:
			case EquipType.PitcherNecklace:
				return "TM_ICON_010";
			default:
				Debug.LogErrorFormat( "ERROR  getIconSprite{0}", eType );
				break;
		}
		return string.Empty;
	}


}

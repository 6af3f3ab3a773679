/*
 * One upgrade list cell with two modes: an equipment mode that shows icon, stats, grade, upgrade
 * state and effects, and a material mode that shows icon, name and stack count. Each Apply
 * overload switches which group is visible before its null check, so a null input still shows that
 * group with whatever it held before. Clicks forward the stored equipment unless it is at the
 * transcend limit, and press and release drive the item unit's tooltip.
 */
using System;
using System.Text;
using UnityEngine;
using Manage;

public class EquipUpgradeItemListUI : UIBase
{
	public Action<EquipBase> onClickItem = null;

	[SerializeField] UITexture texture_EquipItem;
	[SerializeField] GameObject goEquipGroup;
	[SerializeField] UISprite sprite_EquipGrade;
	[SerializeField] UILabel label_EquipStat;
	[SerializeField] UILabel label_EquipTuningStat;			// 튜닝된 부가 옵션
	[SerializeField] UILabel label_EquipExp;				// 장비 강화 가능 단계 업그레이드 가능은 100% 을 나타낸다.
	[SerializeField] UISprite sprite_UpgradeState;
	[SerializeField] UILabel label_UpgradeState;			// 업그레이드 상태에 따른 밑단 글씨
	[SerializeField] GameObject goUpgradeItemGroup;

	[SerializeField] UILabel label_ItemName;				// 강화재료 이름 ( 선천적 강화 시에도 사용 )
	[SerializeField] UILabel label_ItemCount;				// 강화재료 갯수
	[SerializeField] GameObject goEffEnchantBtn;			// 강화 가능 이펙트 버튼
	[SerializeField] GameObject goEffTuning;				// 조율옵션이 있을때 꽂히는 이펙트

	[SerializeField] Unit.ItemUnitUI	uiItemUnit;
	[SerializeField] GameObject			goRootTooltip;
	[SerializeField] UIBase goPrefab;

	EquipBase equipBase = null;
	ItemData itemData = null;
	bool isPress = false;

	public void Apply(EquipBase equipData)
	{
		UIUtil.SetActive(goEquipGroup, true);
		UIUtil.SetActive(goUpgradeItemGroup, false);

		// On null, equipBase keeps its previous value and the labels keep their old text.
		if (null == equipData)
			return;

		equipBase = equipData;

		// The helpers below read the equipBase field, so it has to be assigned before they are
		// called.
		SetTexture(equipData.itemID);
		SetEquipStat();
		SetEquipGrade();
		SetUpgradeState();
		SetEffectTuning();

		if (null != uiItemUnit)
		{
			uiItemUnit.SetToolTip(Singleton<ItemToolTip>.Inst);
			uiItemUnit.SetViewer(new Unit.ItemUnitUI.Viewer(true, true));
			uiItemUnit.SetItemIconPrefab(new UIResc(goPrefab));

			uiItemUnit.Apply(new ItemUnit(equipData));
		}
	}

	public void Apply(ItemData itemData)
	{
		UIUtil.SetActive(goEquipGroup, false);
		UIUtil.SetActive(goUpgradeItemGroup, true);

		if (null == itemData)
			return;

		// Stored because SetItemInfo reads the field rather than a parameter.
		this.itemData = itemData;

		SetTexture(itemData.nItemID);
		SetItemInfo();
	}

	void SetTexture(int itemID)
	{
		UIUtil.SetTexture(texture_EquipItem, Utility.GetItemIcon(itemID));
	}

	void SetEquipStat()
	{
		if (null == equipBase)
			return;

		// Only the first base stat is shown, as "Name +Value".
		var format = string.Format("{0} +{1}", Utility.GetAddStatName(equipBase.equipData.addStat[0].statType), equipBase.equipData.addStat[0].statValue);

		UIUtil.SetLabel(label_EquipStat, format);

		SetTuningStat(equipBase);
	}



	/// <summary>
	/// 조율 옵션 세팅
	/// </summary>
	/// <param name="eqBase"></param>
	void SetTuningStat(EquipBase eqBase)
	{
		StringBuilder strBuilder = new StringBuilder();
		strBuilder.Length = 0;

		int count = 0;

		if (null != eqBase)
		{
			// Separators are added only between valid stats; valid A and C with an invalid B give
			// "A +x, C +z".
			foreach (var item in eqBase.tuningAddStat.listStat)
			{
				if (false == item.isValid)
					continue;

				if (0 < count)
					strBuilder.Append(", ");

				strBuilder.Append(string.Format("{0} +{1}", Utility.GetAddStatName(item.statType), item.statValue));
				count++;
			}
		}

		UIUtil.SetLabel(label_EquipTuningStat, strBuilder.ToString());
	}

	void SetEquipGrade()
	{
		// This local itemData is item table data and hides the ItemData field of the same name.
		ItemTBLData itemData = Utility.GetItemData(equipBase.itemID);
		if (null == itemData)
			return;

		UIUtil.SetSprite(sprite_EquipGrade, Utility.GetEquipGradeIconName(itemData), true);
	}

	void SetUpgradeState()
	{
		int _ExpPrecent = equipBase.expPrecent;
		int titleStrID = 0;
		UIColor titleColor = null;

		// Below 100 percent, the text is 929194 with Color_09 at the transcend limit, otherwise
		// 929150 with a fixed RGB color; at 100 or more it is 929151 with Color_19. For example,
		// 60 percent and not at the limit gives 929150.
		if (100 > _ExpPrecent)
		{
			if (equipBase.isTranscendMax)
			{
				titleStrID = 929194;
				titleColor = CustomColor.Color_09;
			}
			else
			{
				titleStrID = 929150;
				titleColor = new UIColor(0.0f, 0.20392157f, 0.52156866f);
			}
		}
		else
		{
			titleStrID = 929151;
			titleColor = CustomColor.Color_19;
		}


		// At the transcend limit the percentage is blanked in every branch above.
		UIUtil.SetLabel(label_EquipExp, equipBase.isTranscendMax ? string.Empty : string.Format("{0}%", _ExpPrecent));					// 강화 끝나면 100% 표시 강화 가능 못함
		UIUtil.SetLabel(label_UpgradeState, Utility.GetString(titleStrID));
		UIUtil.SetColor(sprite_UpgradeState, titleColor);
		// The effect shows only at exactly 100, while the ready text above covers 100 and above.
		UIUtil.SetActive(goEffEnchantBtn, 100 == _ExpPrecent ? true : false);	// 강화 이펙트 처리				// 강화 가능 표시 여부
	}

	void SetEffectTuning()
	{
		UIUtil.SetActive(goEffTuning, null != equipBase ? equipBase.isTuning : false);
	}

	void SetItemInfo()
	{
		// Uses the itemData stored by the material-mode Apply.
		UIUtil.SetLabel(label_ItemName, Utility.GetItemName(itemData.nItemID));				// 아이템 이름 셋트

		UIUtil.SetLabel(label_ItemCount, string.Format("x{0}", itemData.nStackCount));			// 아이템 갯수 셋트
	}

	/// <summary>
	/// equipBase is read without a null check, so this assumes equipment mode was applied with
	/// non-null data.
	/// </summary>
	public void OnClickItem()
	{
		// 초월 가능한지 체크
		if (equipBase.isTranscendMax)
		{
			// 초월 불가능
			return;
		}

		if (null != onClickItem)
			onClickItem(equipBase);
	}

	public void OnPressEquipTooltip()
	{
		if (null != uiItemUnit)
		{
			uiItemUnit.OnShowToolTip(goRootTooltip);
			isPress = true;
		}
	}

	public void OnReleaseEquipTooltip()
	{
		if (null != uiItemUnit)
		{
			uiItemUnit.OnHideToolTip();
			isPress = false;
		}
	}
}

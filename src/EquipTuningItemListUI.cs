/*
 * Displays one equipment entry for tuning: its first base stat, its valid tuning stats joined on
 * one line, an experience percentage, a fixed bottom label and color, and effect objects for a
 * full percentage and for tuning. Apply stores the equipment, fills these parts and then sets up
 * the item unit with a tooltip, viewer and icon prefab. OnClickItem passes the stored equipment to
 * onClickItem, and press and release show and hide the tooltip.
 */
using System;
using System.Text;
using UnityEngine;
using Manage;

public class EquipTuningItemListUI : UIBase
{
	public Action<EquipBase> onClickItem = null;

	[SerializeField] UILabel label_EquipStat;
	[SerializeField] UILabel label_EquipTuningStat;			// 튜닝된 부가 옵션
	[SerializeField] UILabel label_EquipExp;                // 장비 강화 가능 단계 업그레이드 가능은 100% 을 나타낸다.
	[SerializeField] UISprite sprite_BotBG;
	[SerializeField] UILabel label_BotName;

	[SerializeField] GameObject goEffEnchantBtn;                // 강화 가능 이펙트 버튼
	[SerializeField] GameObject goEffTuning;                    // 조율옵션이 있을때 꽂히는 이펙트

	[SerializeField] Unit.ItemUnitUI	uiItemUnit;
	[SerializeField] GameObject			goRootTooltip;
	[SerializeField] UIBase goPrefab;

	EquipBase equipBase = null;
	ItemData itemData = null;
	bool isPress = false;

	public void Apply(EquipBase eqBase)
	{
		// equipBase is stored even when null, so a later click would report null.
		equipBase = eqBase;

		if (null != eqBase)
		{
			SetEquipStat();
			SetEquipExp();
			SetEffectTuning();

			if (null != uiItemUnit)
			{
				uiItemUnit.SetToolTip(Singleton<ItemToolTip>.Inst);
				uiItemUnit.SetViewer(new Unit.ItemUnitUI.Viewer(true, true));
				uiItemUnit.SetItemIconPrefab(new UIResc(goPrefab));

				uiItemUnit.Apply(new ItemUnit(eqBase));
			}
		}
	}

	void SetEquipStat()
	{
		if (null == equipBase)
			return;

		// Only addStat[0] is shown, formatted as "Name +Value".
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
			// Invalid stats are skipped, and separators go only between the stats shown, so valid
			// A and C with an invalid B give "A +x, C +z".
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

		// If there are no valid tuning stats, the label is set to an empty string.
		UIUtil.SetLabel(label_EquipTuningStat, strBuilder.ToString());
	}

	/// <summary>
	/// 아이템이 튜닝 가능 여부에 따른 이팩트 처리
	/// </summary>
	void SetEffectTuning()
	{
		UIUtil.SetActive(goEffTuning, null != equipBase ? equipBase.isTuning : false);
	}

	void SetEquipExp()
	{
		// No null check here; Apply calls this only after checking eqBase.
		int _ExpPrecent = equipBase.expPrecent;
		// At the transcend limit the percentage text is blanked.
		UIUtil.SetLabel(label_EquipExp, equipBase.isTranscendMax ? string.Empty : string.Format("{0}%", _ExpPrecent));

		UIUtil.SetLabel(label_BotName, Utility.GetString(932514));
		UIUtil.SetColor(sprite_BotBG, ContentsColorTBL.GetColor(19));

		// The enchant effect shows only at exactly 100 percent.
		UIUtil.SetActive(goEffEnchantBtn, 100 == _ExpPrecent ? true : false);	// 강화 이펙트 처리
	}

	public void OnClickItem()
	{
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

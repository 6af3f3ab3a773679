/*
 * Runs one row in an equipment picker. Apply stores the EquipBase, clears the selection and delete
 * markers, fills the stat, tuning, exp and icon views, and hides any tooltip. Several SetSelected
 * overloads work out the selection and then call the bool version. That version also swaps the
 * stat labels for the delete button when a delete callback exists. Pressing shows a tooltip and
 * sets isPress, which blocks both click handlers until release hides the tooltip and clears it.
 */
using UnityEngine;
using System;
using TeamManage.Equip;
using System.Text;
using Manage;


/// <summary>
/// 일반/던젼 - 캐릭터 선택 에서 나오는 장비아이템 선택 아이템
/// </summary>
public class EquipSelectEquipInfoItemUI : UIBase
{
	/// <summary>
	/// Callbacks from the owner; assigning onDeleteEquip also enables the delete-button swap in
	/// SetSelected.
	/// </summary>
	public Action<EquipBase>	onSelectEquip;
	public Action<EquipBase>	onDeleteEquip;

	[SerializeField]
	private Unit.ItemUnitUI uiItemUnit;

	[SerializeField]
	private UILabel label_EquipExp = null;
	[SerializeField]
	private UILabel label_EquipStat = null;
	[SerializeField]
	private UILabel label_EquipTuningStat = null;
	[SerializeField]
	private UILabel label_EquipDelete = null;
	[SerializeField]
	private UISprite sprite_SelectedBG = null;
	[SerializeField]
	private GameObject	goRootTooltip = null;
	[SerializeField]
	private GameObject  goEffTuning = null;
	[SerializeField]
	private GameObject	goEquipDelete = null;

	/// <summary>
	/// True while the tooltip is held open; the click handlers ignore clicks while it is set.
	/// </summary>
	public bool isPress =false;		//< 누른상태

	public EquipBase equipBase {get; private set;}
	/// <summary>
	/// These accessors return null, 0 or false when no equipment is stored.
	/// </summary>
	public ItemTBLData itemData { get { return equipBase != null ? equipBase.itemData : null; } }
	public PlayerEquipData equipData { get { return equipBase != null ? equipBase.equipData : null; } }
	public int uID { get { return equipBase != null ? equipBase.uniqueID : 0; } }
	public int itemID { get { return equipBase != null ? equipBase.itemID : 0; } }
	public bool isValid { get { return equipBase != null ? equipBase.isValid : false; } }
	

	public void Reset()
	{
		UIUtil.SetActive(sprite_SelectedBG, false);
		UIUtil.SetActive(goEquipDelete, false);
	}

	public void Apply(EquipBase _eqBase)
	{
		Reset();
		// equipBase is assigned before the null check, so after a null Apply the accessors return
		// their fallbacks.
		this.equipBase = _eqBase;

		if (null == _eqBase)
		{
			Debug.LogError("[EquipmentListItem] Initalize ERROR ");
			return;
		}

		SetItem();
		// Hides any tooltip left from an earlier item and clears isPress.
		OnReleaseEquipTooltip();
	}

	void SetItem()
	{
		//삭제=929011#삭제
		UIUtil.SetLabel( label_EquipDelete, 929011);
		if (null != equipBase && equipBase.isValid)
		{
			// Only the first addStat entry is shown, as its name plus " +value", so the list needs
			// at least one entry.
			string strEquipStat = string.Format( "{0} +{1}", Utility.GetAddStatName(equipBase.equipData.addStat[0].statType), equipBase.equipData.addStat[0].statValue );
	        UIUtil.SetLabel(label_EquipStat, strEquipStat);

			SetTuningStat( equipBase );

			SetEffectTuning();

			UIUtil.SetLabel(label_EquipExp, string.Format( "{0}%", equipBase.expPrecent));

			if (null != uiItemUnit)
			{
				uiItemUnit.SetViewer(new Unit.ItemUnitUI.Viewer(true, true, 0));

				uiItemUnit.SetItemIconPrefab(new UIResc(AppResc.uiItemIconCMK64), false);
				uiItemUnit.Apply(new ItemUnit(equipBase), true);
			}
		}
		else
		{
			Debug.LogErrorFormat("[ EquipmentListItem Initalize ERROR ] DATA UID : {0}   EQUIPMENT ID : {1}", 
				equipBase.uniqueID, equipBase.itemEffValue);
			return;
		}
	}

	/// <summary>
	/// Invalid entries are skipped and the rest are joined with ", ". An untuned item, or one with
	/// no valid entries, shows "-".
	/// </summary>
	private void SetTuningStat( EquipBase eqBase )		//< #5894 장비 튜닝
	{
		StringBuilder strBuilder = new StringBuilder();
		strBuilder.Length = 0;
		int nCount = 0;
		if( null != eqBase && eqBase.isTuning )
		{
			foreach( var addStatData in eqBase.tuningAddStat.listStat )
			{
				if (!addStatData.isValid)
					continue;

				if (0 < nCount )
					strBuilder.Append(", ");
				strBuilder.Append( Utility.GetAddStatName( addStatData.statType ) ).Append( string.Format(" +{0}", addStatData.statValue ) );
				++nCount;
			}
		}			

        UIUtil.SetLabel(label_EquipTuningStat, string.IsNullOrEmpty(strBuilder.ToString()) ? "-" : strBuilder.ToString());
    }
	private void SetEffectTuning()
	{
		UIUtil.SetActive(goEffTuning, null != equipBase ? equipBase.isTuning : false);
	}


	/// <summary>
	/// The row is selected only when the item is valid and equals the change source; a null source
	/// means not selected.
	/// </summary>
	public void SetSelected(PlayerEquipManage.SetInfo setInfo)
	{
		if (isValid)
			SetSelected(null != setInfo.changeSrcEquip ? equipBase.Equals(setInfo.changeSrcEquip) : false);
	}

	public void SetSelected(EquipUpgrade.SetInfo setInfo)
	{
		SetSelected(setInfo.IsEqurls(equipBase));
	}

	public void SetSelected(EquipUpgrade.Expup.SetInfo setInfo)
	{
		SetSelected(setInfo.IsEqualsByMaterial(equipBase));
	}

	/// <summary>
	/// The delete button and stat labels swap visibility only when onDeleteEquip is set; without
	/// it, only the highlight changes.
	/// </summary>
	public void SetSelected(bool bActive)
	{
		UIUtil.SetActive(sprite_SelectedBG, bActive);

		if (null != onDeleteEquip)
		{
			UIUtil.SetActive(goEquipDelete, bActive);
			UIUtil.SetActive(label_EquipStat, !bActive);
			UIUtil.SetActive(label_EquipTuningStat, !bActive);
		}
    }

	public void OnClickEquipSelect()
	{
		if( isPress )
			return;

		AppSound.PlayUISound( UIEffectSound.MenuSelect );

		if (null != onSelectEquip)
			onSelectEquip(equipBase);
	}

	public void OnClickEquipDelete()
	{
		if( isPress )
			return;

		AppSound.PlayUISound( UIEffectSound.Ok );

		if (null != onDeleteEquip)
			onDeleteEquip(equipBase);
	}

	/// <summary>
	/// Without uiItemUnit, neither the tooltip nor isPress changes.
	/// </summary>
	public void OnPressEquipTooltip()
	{
		if ( null != uiItemUnit)
		{
			uiItemUnit.OnShowToolTip(goRootTooltip);
			isPress = true;		//< 누름 상태
		}
	}

	public void OnReleaseEquipTooltip()
	{
		if (null != uiItemUnit)
		{
			uiItemUnit.OnHideToolTip();
			isPress = false;		//< 풀림 상태
		}
	}
}

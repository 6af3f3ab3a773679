/*
 * Shows one piece of equipment in one of three panels chosen by its state. A set item gets the
 * set-detail panel, otherwise a transcended item gets the transcend panel, and anything else, null
 * included, gets the enchant panel. The outer Apply picks the mode, toggles each panel's root so
 * at most one stays visible, and then calls only that panel's Apply, which fills labels, the grade
 * sprite and the gauge from the EquipBase. Init must run first so the buttons get their text. The
 * On* methods pass button events to the public Action fields.
 */
using UnityEngine;
using System;
using System.Text;
using System.Collections.Generic;
using TeamManage.Equip;
using Manage;


/// <summary>
/// 장비 상세 보기 UI
/// </summary>
public class EquipDetailViewItemUI : UIBase
{
	/// <summary>
	/// The owner supplies these callbacks, and each is called by the matching On* method below with
	/// the equipment it receives; a callback left unassigned is skipped.
	/// </summary>
	public Action<EquipBase>	onEquipExpUp;		//< 강화
	public Action<EquipBase>	onEquipTranscend;	//< 초월
	public Action<EquipBase>	onEquipDetail;		//< 상세보기
	public Action<EquipBase>	onUnEquip;			//< 장비 탈착
	public Action<EquipBase>	onEquipCancel;		//< 장비 취소
	public Action<EquipBase>	onEquipTuning;		//< 부가 옵션

	/// <summary>
	/// 장비 강화 정보 UI
	/// </summary>
	[Serializable]
	public class EquipEnchantInfoUI
	{
		/// <summary>
		/// Parent object whose active state shows or hides the whole enchant panel through
		/// SetActive.
		/// </summary>
		public GameObject root;
		public UILabel	label_EquipName;
		public UISprite	sprite_EquipGrade;
		public UILabel	label_EquipStat;
		public UILabel	label_EquipTuningStat;		//< #5894 장비 튜닝
		public UILabel	label_ExpPoint;
		public UILabel	label_ExpPercent;
		public UISprite	sprite_Gauge;
		public UILabel	label_srcDesc;
		public UILabel	label_SrcCount;
		public UIButtonEx buttonEx_ExpUp;
		public UIButtonEx buttonEx_UnEquip;

		/// <summary>
		/// Sets the two button captions from string-table ids; run once before Apply.
		/// </summary>
		public void Init()
		{		
			UIUtil.SetButton(buttonEx_ExpUp, true, 932105);
			UIUtil.SetButton(buttonEx_UnEquip, true, 932125);
		}

		/// <summary>
		/// A null item hides the panel and returns here, so the private setters below never receive
		/// null. Otherwise the panel is shown and every field is refreshed from _eqBase.
		/// </summary>
		public void Apply(EquipBase _eqBase)
		{
			if (null == _eqBase)
			{
				SetActive(false);
				return;
			}

			SetActive(true);
			SetEquipName(_eqBase);
			SetEquipGrade(_eqBase);
			SetEquipStat(_eqBase);
			SetEquipTuningStat(_eqBase);		//< #5894 장비 튜닝
			SetGauge(_eqBase);
			SetExpPrecent(_eqBase);
			SetExpPoint(_eqBase);
			SetSrcCount(_eqBase);
		}

		public void SetActive(bool bActive)
		{
			UIUtil.SetActive(root, bActive);
		}

		private void SetEquipName(EquipBase _eqBase)
		{
			UIUtil.SetLabel(label_EquipName, _eqBase.nameID);
		}

		private void SetEquipGrade(EquipBase _eqBase)
		{
			Equip.Utility.SetEquipGrade(sprite_EquipGrade, _eqBase.gradeIcon, true);
		}

		private void SetEquipStat(EquipBase _eqBase)
		{
			// Joins each positive entry of equipData.addStat with ", ", and nCount rather than the
			// builder length decides when a separator goes in. Example: values 5, 0, 3 give two
			// formatted entries with one comma between them. If no value is positive, the label is
			// set to an empty string.
			StringBuilder strBuilder = new StringBuilder();
			int nCount = 0;
			foreach (AddStatData unit in _eqBase.equipData.addStat)
			{
				if (0 >= unit.statValue)
					continue;

				if (0 < nCount)
					strBuilder.Append(", ");
				strBuilder.Append(Utility.GetStringFormat(932128, Utility.GetAddStatName(unit.statType), unit.statValue));
				++nCount;
			}
			UIUtil.SetLabel(label_EquipStat, strBuilder.ToString());
		}

		private void SetEquipTuningStat(EquipBase _eqBase)		//< #5894 장비 튜닝
		{
			// The label is visible only for a non-null, tuned item. Visibility is set before the
			// null return, so a tuning line from an earlier item does not stay on screen.
			UIUtil.SetActive(label_EquipTuningStat, null != _eqBase && _eqBase.isTuning);
			if (null == _eqBase)
				return;

			if (_eqBase.isTuning)
			{
				StringBuilder strBuilder = new StringBuilder();
				strBuilder.Length = 0;
				// Null or invalid entries are skipped, and the builder length decides the " / "
				// separator, so the first written entry has none. Each entry is the stat name
				// followed by " +value", for example "+4" for a value of 4.
				foreach (var addStatData in _eqBase.tuningAddStat.listStat)
				{
					if (addStatData == null || !addStatData.isValid)
						continue;

					if (0 < strBuilder.Length)
						strBuilder.Append( " / " );
					strBuilder.Append( Utility.GetAddStatName( addStatData.statType ) ).Append( string.Format(" +{0}", addStatData.statValue ) );
				}
				UIUtil.SetLabel(label_EquipTuningStat, strBuilder.ToString());
			}
		}

		private void SetGauge(EquipBase _eqBase)
		{
			// With no gauge sprite assigned this is skipped; expAmount is written straight into
			// fillAmount, which the sprite reads as a fraction from 0 to 1.
			if (null != sprite_Gauge)
				sprite_Gauge.fillAmount = _eqBase.expAmount;
		}

		private void SetExpPrecent(EquipBase _eqBase)
		{
			// The percent text comes from a string-table format here, while the transcend panel
			// builds it with a plain "{0}%".
			string strPrecent = Utility.GetStringFormat(932130, _eqBase.expPrecent);
			UIUtil.SetLabel(label_ExpPercent, strPrecent);
		}

		private void SetExpPoint(EquipBase _eqBase)
		{
			//932129	##EXP##/##needExp## (##132129##) 
			string strExp = Utility.GetStringFormat(932129, _eqBase.exp, _eqBase.partsData.maxExpPoint);
			UIUtil.SetLabel(label_ExpPoint, strExp);
		}

		private void SetSrcCount(EquipBase _eqBase)
		{			
			UIUtil.SetLabel(label_srcDesc, 932102);

			#region 장비 소지 수
			// Counts the unequipped items that pass the filter derived from this item's equipment
			// type. A count above zero is shown through a format string, and a fixed string is
			// shown when nothing matches.
			List<EquipBase> filterEquips = new List<EquipBase>();
			List<EquipBase> noneEquips = Singleton<EquipManager>.Inst.GetNoneEquips();
			foreach (EquipBase eq in noneEquips)
			{
				TeamManage.Equip.EquipFilterType filterType = Equip.Utility.GetFilterTypeByEquipType(_eqBase.enum_EquipType);
				if (Equip.Utility.IsFilter(filterType, eq))
				{
					filterEquips.Add(eq);
				}
			}

			if (null != filterEquips && 0 < filterEquips.Count)
			{ 
				UIUtil.SetLabel(label_SrcCount, Utility.GetStringFormat(932101, Utility.GetMoneyText(filterEquips.Count)));
			}
			else
			{
				UIUtil.SetLabel(label_SrcCount, 932103);
			}
			#endregion
		}
	}

	/// <summary>
	/// 장비 초월 정보 UI
	/// </summary>
	[Serializable]
	public class EquipTranscendInfoUI
	{
		/// <summary>
		/// Parent object whose active state shows or hides the whole transcend panel.
		/// </summary>
		public GameObject root;
		public UILabel	label_EquipName;
		public UISprite	sprite_EquipGrade;
		public UILabel	label_EquipStat;
		public UILabel	label_ExpPoint;
		public UILabel	label_ExpPercent;
		public UISprite	sprite_Gauge;
		public UILabel	label_srcDesc;
		public UILabel	label_SrcCount;

		public UIButtonEx buttonEx_Transcend;
		public UIButtonEx buttonEx_UnEquip;

		public void Init()
		{
			UIUtil.SetButton(buttonEx_Transcend, true, 932106);
			UIUtil.SetButton(buttonEx_UnEquip, true, 932125);
		}

		/// <summary>
		/// Same flow as the enchant panel, without the tuning line.
		/// </summary>
		public void Apply(EquipBase _eqBase)
		{
			if (null == _eqBase)
			{
				SetActive(false);
				return;
			}

			SetActive(true);
			SetEquipName(_eqBase);
			SetEquipGrade(_eqBase);
			SetEquipStat(_eqBase);
			SetGauge(_eqBase);
			SetExpPrecent(_eqBase);
			SetExpPoint(_eqBase);
			SetSrcCount(_eqBase);
		}

		public void SetActive(bool bActive)
		{
			UIUtil.SetActive(root, bActive);
		}

		private void SetEquipName(EquipBase _eqBase)
		{
			UIUtil.SetLabel(label_EquipName, _eqBase.nameID);
		}

		private void SetEquipGrade(EquipBase _eqBase)
		{
			Equip.Utility.SetEquipGrade(sprite_EquipGrade, _eqBase.gradeIcon, true);
		}

		private void SetEquipStat(EquipBase _eqBase)
		{
			StringBuilder strBuilder = new StringBuilder();
			int nCount = 0;
			foreach (AddStatData unit in _eqBase.equipData.addStat)
			{
				if (0 >= unit.statValue)
					continue;

				if (0 < nCount)
					strBuilder.Append(", ");
				strBuilder.Append(Utility.GetStringFormat(932128, Utility.GetAddStatName(unit.statType), unit.statValue));
				++nCount;
			}
			UIUtil.SetLabel(label_EquipStat, strBuilder.ToString());
		}

		private void SetGauge(EquipBase _eqBase)
		{
			if (null != sprite_Gauge)
				sprite_Gauge.fillAmount = _eqBase.expAmount;
		}

		private void SetExpPrecent(EquipBase _eqBase)
		{
			// Plain formatting, so an expPrecent of 42 shows as "42%".
			string strPrecent = string.Format("{0}%", _eqBase.expPrecent);
			UIUtil.SetLabel(label_ExpPercent, strPrecent);
		}

		private void SetExpPoint(EquipBase _eqBase)
		{
			string strExp = Utility.GetStringFormat(932129, _eqBase.exp, _eqBase.partsData.maxExpPoint);
			UIUtil.SetLabel(label_ExpPoint, strExp);
		}

		private void SetSrcCount(EquipBase _eqBase)
		{
			UIUtil.SetLabel(label_srcDesc, 932136);

			// Whether transcending is possible depends only on grade and equipment type, and the
			// result picks both the message id and the text color.
			bool bResult = Equip.Utility.IsPossibleTranscend(_eqBase.grade, _eqBase.equipType);
			UIUtil.SetLabel(label_SrcCount, bResult ? 932137 : 932138);
			UIUtil.SetColor(label_SrcCount, bResult ? ContentsColorTBL.GetColor(12) : ContentsColorTBL.GetColor(15));	//< 텍스트 색상
		}
	}


	/// <summary>
	/// 장비 세트 상세 정보 UI
	/// </summary>
	[Serializable]
	public class EquipDetailSetInfoUI
	{
		public GameObject root;
		public UILabel	label_EquipName;		//< 장비명
		public UISprite	sprite_EquipGrade;		//< 등급
		public UILabel	label_EquipStat;		//< 보유 수치

		//< Set 정보
		public UILabel	label_EquipSetName;			//< 장비셋장착시 이름칸에 세트명
		public UILabel	label_EquipSetDesc;			//< 세트 설명
		//< 세트 효과		
		public EquipSetStatViewUI uiSetStatView1;
		public EquipSetStatViewUI uiSetStatView2;

		public UIButtonEx buttonEx_DetailOk;
		public UIButtonEx buttonEx_UnEquip;

		/// <summary>
		/// Apply caches these three. A later call with null returns before reassigning them, so
		/// they keep their last values.
		/// </summary>
		public PlayerBase	playerBase { get; private set; }
		public EquipSetData	setData { get; private set; }
		public EquipBase	equipBase { get; private set; }


		public void Init()
		{
			UIUtil.SetButton(buttonEx_DetailOk, true, 932107);
			UIUtil.SetButton(buttonEx_UnEquip, true, 932125);
		}

		public void Apply(EquipBase _eqBase)
		{
			if (null == _eqBase)
			{
				SetActive(false);
				return;
			}

			SetActive(true);
			this.equipBase = _eqBase;
			// The owning player is looked up by playerUniqueID only for an equipped item. An
			// unequipped item leaves it null, which makes both set views color their rows as not
			// reached.
			playerBase = _eqBase != null && _eqBase.isEquip ? Manage.Utility.FindPlayerCard(_eqBase.playerUniqueID) : null;
			// setData is null when the set table has no row for setID; the set views then only
			// reset.
			setData = _eqBase != null ? EquipSetTBL.GetData(_eqBase.setID) : null;

			SetEquipName(_eqBase);
			SetEquipGrade(_eqBase);
			SetEquipStat(_eqBase);
			SetSetDescInfo(_eqBase);

			//@{ Set 보너스
			uiSetStatView1.Apply(playerBase, setData);
			uiSetStatView2.Apply(playerBase, setData);
		}

		public void SetActive(bool bActive)
		{
			UIUtil.SetActive(root, bActive);
		}

		private void SetEquipName(EquipBase _eqBase)
		{
			UIUtil.SetLabel(label_EquipName, _eqBase.nameID);
		}

		private void SetEquipGrade(EquipBase _eqBase)
		{
			Equip.Utility.SetEquipGrade(sprite_EquipGrade, _eqBase.gradeIcon, true);
		}

		private void SetEquipStat(EquipBase _eqBase)
		{
			StringBuilder strBuilder = new StringBuilder();
			int nCount = 0;
			foreach (AddStatData unit in _eqBase.equipData.addStat)
			{
				if (0 >= unit.statValue)
					continue;

				if (0 < nCount)
					strBuilder.Append(", ");
				strBuilder.Append(Utility.GetStringFormat(932128, Utility.GetAddStatName(unit.statType), unit.statValue));
				++nCount;
			}
			UIUtil.SetLabel(label_EquipStat, strBuilder.ToString());
		}

		private void SetSetDescInfo(EquipBase _eqBase)
		{
			if (null != _eqBase)
			{
				// Set name and description appear only for set items. If the set table has no
				// entry, the labels keep their previous text.
				UIUtil.SetActive(label_EquipSetName, _eqBase.isSetEquip);
				UIUtil.SetActive(label_EquipSetDesc, _eqBase.isSetEquip);
				if (_eqBase.isSetEquip)
				{
					EquipSetData eqSetData = EquipSetTBL.GetData(_eqBase.setID);
					if (null != eqSetData)
					{
						UIUtil.SetLabel(label_EquipSetName, eqSetData.nameNO);
						UIUtil.SetLabel(label_EquipSetDesc, eqSetData.descNO);
					}
				}
			}
		}
	}

	[Serializable]
	public class EquipSetStatViewUI		//< 장비 세트 효과 뷰
	{
		/// <summary>
		/// Index into EquipSetData.setDatas: First reads entry 0 and Secound reads entry 1.
		/// </summary>
		public enum SetNoType
		{
			First=0,
			Secound=1,
		}

		public SetNoType	enum_SetType;
		public UIGrid		uiGrid;
		public UILabel		label_SetName;
		//@{ Set 효과
		public GameObject	goRootStat1;
		public UILabel		label_Stat1;
		public UISprite		sprite_StatBG1;
		public GameObject	goRootStat2;
		public UILabel		label_Stat2;
		public UISprite		sprite_StatBG2;

		/// <summary>
		/// The tier read from setDatas at this view's index. It is null when the set data is
		/// missing or has too few tiers.
		/// </summary>
		private EquipSetUnit setUnit;

		public void Apply(PlayerBase player, EquipSetData _eqSet)
		{
			// Reset clears the title and hides both stat rows first, so a missing tier leaves the
			// view blank.
			Reset();
			// Example: with two tiers, a Secound view reads setDatas[1]; with only one tier it
			// gets null and stays reset.
			setUnit = (null != _eqSet && (int)enum_SetType < _eqSet.setDatas.Count) ? _eqSet.setDatas[(int)enum_SetType] : null;
			if (null != setUnit)
			{
				//@{ 상세보기 제목 - "2set 보너스"
				UIUtil.SetLabel(label_SetName, Utility.GetStringFormat(932108, _eqSet.setDatas[(int)enum_SetType].setCount));
				SetOption1(_eqSet);
				// The player's SetEquip for this set id decides the highlighting; a null player or
				// no matching set uses color 9 for both backgrounds.
				SetEquip	playerEquipSet = null != player ? player.equipment.GetSetEquip(_eqSet.uID ) : null;
				if (playerEquipSet != null && null != setUnit)
				{
					// A tier counts as reached when its required setCount is at most the setCount
					// held by the player's SetEquip. For example, a tier needing 2 is highlighted
					// when that count is 2 or 3.
					UIUtil.SetColor(sprite_StatBG1, setUnit.setCount <= playerEquipSet.setUnitData.setCount ? ContentsColorTBL.GetColor(20) : ContentsColorTBL.GetColor(9));
					UIUtil.SetColor(sprite_StatBG2, setUnit.setCount <= playerEquipSet.setUnitData.setCount ? ContentsColorTBL.GetColor(20) : ContentsColorTBL.GetColor(9));
				}
				else
				{
					UIUtil.SetColor(sprite_StatBG1, ContentsColorTBL.GetColor(9));
					UIUtil.SetColor(sprite_StatBG2, ContentsColorTBL.GetColor(9));
				}
			}
		}

		private void Reset()
		{
			UIUtil.SetLabel(label_SetName, string.Empty);
			UIUtil.SetActive(goRootStat1, false);
			UIUtil.SetActive(goRootStat2, false);
		}

		/// <summary>
		/// Shows the first stat row only when setDatas has an entry at this view's index, and
		/// labels it with that tier's single addStats entry.
		/// </summary>
		private void SetOption1(EquipSetData _eqSet)
		{
			if (null != _eqSet)
			{
				bool bActive = null != _eqSet.setDatas && (int)enum_SetType < _eqSet.setDatas.Count;
				UIUtil.SetActive(goRootStat1, bActive);

				if (bActive)
				{
					var unit = _eqSet.setDatas[(int)enum_SetType];
					UIUtil.SetLabel(label_Stat1, Utility.GetStringFormat(932127, GetAddStatName(unit.addStats.statType), unit.addStats.statValue));
				}
			}
		}

		//@{ 스탯 타입 네임
		public static string GetAddStatName(AddStatType statType)
		{
			switch (statType)
			{
				case AddStatType.P_Power:       return Utility.GetString(932110);
				case AddStatType.P_Control:     return Utility.GetString(932111);
				case AddStatType.P_Movement:    return Utility.GetString(932112);
				case AddStatType.P_Speed:       return Utility.GetString(932113);
				case AddStatType.P_Stamina:     return Utility.GetString(932114);
				case AddStatType.P_Spirits:     return Utility.GetString(932115);
				case AddStatType.P_Recovery:    return Utility.GetString(932116);

				case AddStatType.B_Contact:     return Utility.GetString(932117);
				case AddStatType.B_Power:       return Utility.GetString(932118);
				case AddStatType.B_BattingEye:  return Utility.GetString(932119);

				case AddStatType.C_Speed:       return Utility.GetString(932120);
				case AddStatType.C_Defense:     return Utility.GetString(932121);
				case AddStatType.C_Throw:       return Utility.GetString(932122);

				case AddStatType.B_AllStat:     return Utility.GetString(932123);
				case AddStatType.P_AllStat:     return Utility.GetString(932124);
			}
			return string.Empty;
		}
	}
	/// <summary>
	/// Selects which panel is visible; GetModeType sets it from the item's state.
	/// </summary>
	public enum ViewModeType
	{
		Enchant,		//< 장비 강화
		Transcend,		//< 초월
		Detail,			//< 상세
	}

	public EquipEnchantInfoUI uiEnchantInfo;
	public EquipTranscendInfoUI uiTranscendInfo;
	public EquipDetailSetInfoUI uiDetailSetInfo;

	/// <summary>
	/// Last mode chosen by Apply; it starts as Enchant.
	/// </summary>
	private ViewModeType modeType = ViewModeType.Enchant;
	/// <summary>
	/// Each panel is initialised only if assigned, but Apply expects all three panels to be
	/// present.
	/// </summary>
	public override void Init()
	{
		if (null != uiEnchantInfo)
			uiEnchantInfo.Init();

		if (null != uiTranscendInfo)
			uiTranscendInfo.Init();

		if (null != uiDetailSetInfo)
			uiDetailSetInfo.Init();
	}

	public void Apply(EquipBase _eqBase)
	{
		modeType = GetModeType(_eqBase);

		// All three roots are toggled before the chosen panel's Apply, so switching modes hides
		// the panel that was shown before.
		uiEnchantInfo.SetActive(modeType == ViewModeType.Enchant);
		uiTranscendInfo.SetActive(modeType == ViewModeType.Transcend);
		uiDetailSetInfo.SetActive(modeType == ViewModeType.Detail);

		switch (modeType)
		{
			case ViewModeType.Enchant: uiEnchantInfo.Apply(_eqBase); break;	
			case ViewModeType.Transcend: uiTranscendInfo.Apply(_eqBase);break;		 
			case ViewModeType.Detail: uiDetailSetInfo.Apply(_eqBase); break;	
		}

	}

	public void SetActive(bool bActive)
	{
		base.SetActive(bActive);
	}

	/// <summary>
	/// A set item takes priority, so an item that is both a set item and transcended shows the
	/// set-detail panel. Null falls through to Enchant, whose Apply then hides that panel.
	/// </summary>
	private ViewModeType GetModeType(EquipBase _eqBase)
	{
		if (null != _eqBase)
		{
			if (_eqBase.isSetEquip)
				return ViewModeType.Detail;
			else if (_eqBase.isTranscend)
				return ViewModeType.Transcend;
		}

		return ViewModeType.Enchant;
	}

	/// <summary>
	/// Each handler below passes the item to its callback and does nothing when the callback is
	/// unassigned.
	/// </summary>
	public void OnEquipExpUp(EquipBase _eqBase)
	{
		if (null != onEquipExpUp )
			onEquipExpUp(_eqBase);
	}

	public void OnEquipTranscend(EquipBase _eqBase)
	{
		if (null != onEquipTranscend)
			onEquipTranscend(_eqBase);
	}

	public void OnEquipDetail(EquipBase _eqBase)
	{
		if (null != onEquipDetail)
			onEquipDetail(_eqBase);
	}

	public void OnUnEquip(EquipBase _eqBase)
	{
		if (null != onUnEquip)
			onUnEquip(_eqBase);
	}

	public void OnEquipCancel(EquipBase _eqBase)
	{
		if (null != onEquipCancel)
			onEquipCancel(_eqBase);
	}
	
	public void OnEquipTuning(EquipBase _eqBase)
	{
		if( null != onEquipTuning )
			onEquipTuning( _eqBase );
	}
}

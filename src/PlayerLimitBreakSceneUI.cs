/*
 * Drives a player limit-break screen in Unity. The top-level component owns several serialized
 * sub-panels: target slot, material slots, limit-break item, next-step info and flow message, plus
 * the target list, material list and cost panels. It pushes one shared SetInfo into each panel.
 * Init must run first, because it builds the panels' children and wires their callbacks back into
 * this class, which re-raises them through its public Action fields. Apply stores the SetInfo, and
 * Refresh then updates every panel, with visibility chosen from isTarget, isMaterial and stepType.
 * Open and close methods swap the selection lists against the next-info panel and the cost button.
 */
using System;
using System.Text;
using System.Collections.Generic;
using UnityEngine;
using TeamManage.Limit;

public class PlayerLimitBreakSceneUI : UIBase
{
	#region Sub Class
	/// <summary>
	/// Shows either the static description group or the chosen target's card, never both. Init must
	/// run before Apply, because targetCard is only created there, and only when both the prefab
	/// and the card root are assigned.
	/// </summary>
	[Serializable]
	public class TargetSlotUI //타겟 페이즈
	{
		[SerializeField] private GameObject root;
		[SerializeField] private GameObject rootStaticGroup;
		[SerializeField] private GameObject rootCardGroup;
		[SerializeField] private PlayerCardUI prefabCard;

		public PlayerCardUI targetCard { get; private set; }

		public void Init()
		{
			if(null != prefabCard && null != rootCardGroup)
			{ targetCard = rootCardGroup.GetPrefab<PlayerCardUI>(prefabCard); }	

			// These description labels are set once by string ID on named children, so Apply never
			// touches them again.
			rootStaticGroup.SetLabel("Label_TargetDescTitle", 973002);
			rootStaticGroup.SetLabel("LabelGx_TargetDesc", 973063);
		}

		public void Apply(SetInfo setInfo)
		{
			SetActiveGroup(setInfo);
			SetCardGroup(setInfo);
		}

		private void SetActiveGroup(SetInfo setInfo)
		{
			rootStaticGroup.SetActive(!setInfo.isTarget);
			rootCardGroup.SetActive(setInfo.isTarget);
		}

		/// <summary>
		/// The card is refreshed on every Apply, even while its group is hidden because no target
		/// is chosen.
		/// </summary>
		private void SetCardGroup(SetInfo info)
		{
			targetCard.Apply(info.targetBase);
		}
	}

	/// <summary>
	/// Holds one SmallCardItem per slot root, created at Init. On each Apply every card is hidden,
	/// and then one card is shown for each selected material, in selection order.
	/// </summary>
	[Serializable]
	public class MaterialSlotUI //재료 페이즈
	{
		[SerializeField] private GameObject[] roots = new GameObject[5];		
		[SerializeField] private Unit.StringUIs stringUIs;
		[SerializeField] private SmallCardItem selectPrefab;
		[SerializeField] private GameObject resetButton;
		private SetInfo setInfo;
		public Action<PlayerBase> onClickBase;
		public Action onClickResetCost;

		public List<SmallCardItem> cardList { get; private set; }

		public void Init()
		{
			cardList = new List<SmallCardItem>();

			if(null != stringUIs && 0 < stringUIs.Length)
			{
				int idx = 0;
				// Indices 0 to 4 all get the same string ID, one per slot.
				stringUIs.Apply(idx++, 973016);
				stringUIs.Apply(idx++, 973016);
				stringUIs.Apply(idx++, 973016);
				stringUIs.Apply(idx++, 973016);
				stringUIs.Apply(idx++, 973016);
			}

			if(null != roots && 0 < roots.Length)
			{
				foreach(GameObject temp in roots)
				{
					// A root whose GetPrefab returns null gets no card. In that case cardList is
					// shorter than roots, and a card's index no longer matches its root's
					// position.
					var obj = temp.GetPrefab<SmallCardItem>(selectPrefab);
					if(null != obj)
					{
						obj.Init();
						cardList.Add(obj);
					}
				}
			}
		}
			
		/// <summary>
		/// The order matters: ResetCardSlot hides all cards first so that SetSelectCard only needs
		/// to show the selected ones. Cards from a previous, larger selection therefore stay
		/// hidden.
		/// </summary>
		public void Apply(SetInfo setInfo)
		{
			this.setInfo = setInfo;

			SetActive(setInfo);
			ResetCardSlot();
			SetSelectCard(setInfo);
		}

		private void ClearCardList()
		{
			if(null == cardList)
			{ cardList = new List<SmallCardItem>(); }

			cardList.Clear();
		}
			
		private void SetActive(SetInfo setInfo)
		{
			resetButton.SetActive(setInfo.isMaterial);
		}

		private void SetSelectCard(SetInfo setInfo)
		{
			if(null != setInfo)
			{
				// Example: with 3 selected materials and 5 cards, cards 0 to 2 are shown and
				// filled, and cards 3 and 4 stay hidden. Materials past cardList.Count are not
				// shown at all. Assigning the click handler with = replaces it, so repeated
				// Applies do not stack handlers.
				for(int i  = 0; i < setInfo.selMaterialBases.Count; ++i)
				{
					if(i < cardList.Count)
					{
						var card = cardList[i];
						if(null != card)
						{
							card.SetActive(true);
							card.onClickBase = ((player) => { OnClickCard(player); });
							card.Apply(setInfo.selMaterialBases[i]);
						}
					}
				}
			}
		}

		private void ResetCardSlot()
		{
			if(null != cardList && 0 < cardList.Count)
			{
				foreach(var card in cardList)
				{
					card.SetActive(false);
				}
			}
		}

		/// <summary>
		/// A slot click first forwards the player, then asks for a cost refresh. In the scene UI
		/// these two actions are bound to OnClickCard and OnResetCost.
		/// </summary>
		private void OnClickCard(PlayerBase player)
		{
			if(null != onClickBase)
			{ onClickBase(player); }

			if(null != onClickResetCost)
			{ onClickResetCost(); }	
		}
	}

	/// <summary>
	/// Shows the limit-break item: owned count, icon, name, description and a check mark. Whether
	/// its root or the no-item label is visible depends on the step and on what is selected.
	/// </summary>
	[Serializable]
	public class ItemGroupUI // 하단 한계 돌파석
	{
		[SerializeField]private GameObject root;
		[SerializeField]private UILabel label_Desc;
		[SerializeField]private UILabel label_Value;
		[SerializeField]private UISprite sprite_CheckIcon;
		[SerializeField]private UITexture texture_ItemIcon;
		[SerializeField]private UILabel label_ItemName;
		[SerializeField]private UILabel label_ItemDesc;

		[SerializeField]private UILabel label_NonItemString;

		public LimitBreakItemData lbItemData { get; private set; }
		public ItemData itemData { get; private set; }
		public ItemTBLData itemTBLData { get; private set; }
		/// <summary>
		/// itemData is not part of this check. A valid item with no owned stack still draws its
		/// icon and name and shows a count of 0.
		/// </summary>
		public bool isValid { get { return (null != lbItemData && null != itemTBLData ); } }

		public void Init()
		{
			this.label_Desc.SetLabel(973013);
			this.sprite_CheckIcon.SetActive(false);
			this.label_NonItemString.SetLabel(973038);
		}

		/// <summary>
		/// SetItemString runs before the validity check, so visibility is updated even when the
		/// table data is missing. The detail setters run only when isValid is true.
		/// </summary>
		public void Apply(SetInfo setInfo)
		{			
			lbItemData = setInfo.limitBreakItemData;
			itemData = setInfo.itemData;
			itemTBLData = setInfo.itemTBLData;
			SetItemString(setInfo);

			if(isValid)
			{
				SetCheckIcon(setInfo.isPersentItem);
				SetItemIcon();	
				SetItemName();
				SetItemDesc();
				SetItemCount();
			}
		}

		public void SetCheckIcon(bool active)
		{
			sprite_CheckIcon.SetActive(active);
		}

		private void SetItemName()
		{
			if(null != itemTBLData)
			{
				label_ItemName.SetLabel(Manage.Utility.GetString(itemTBLData.itemName));
			}else{
				label_ItemName.SetLabel(string.Empty);
			}
		}

		private void SetItemIcon()
		{
			if(null != itemTBLData)
			{
				this.texture_ItemIcon.SetTexture(Manage.Utility.GetItemIcon(itemTBLData.uID));
			}
		}

		private void SetItemDesc()
		{
			if(null != itemTBLData)
			{
				label_ItemDesc.SetLabel(Manage.Utility.GetString(itemTBLData.itemDesc));
			}else{
				label_ItemDesc.SetLabel(string.Empty);
			}
		}

		private void SetItemCount()
		{
			// Example: nStackCount 3 formats the label with 3 and uses color 22. A null itemData
			// or a zero stack shows 0 with color 15.
			bool valid = ( null != itemData && 0 < itemData.nStackCount );
			label_Value.SetLabel(Manage.Utility.GetStringFormat(970221, valid ? itemData.nStackCount : 0));
			label_Value.SetColor(valid ? ContentsColorTBL.GetColor(22) : ContentsColorTBL.GetColor(15));
		}

		/// <summary>
		/// In the Select_Material step, the root shows only when the item is owned and materials
		/// are chosen; otherwise the no-item label shows. In Wait_None with a target chosen, only
		/// the no-item label shows. Every other case hides both. SetActive here toggles this
		/// panel's own root.
		/// </summary>
		private void SetItemString(SetInfo setInfo)//보유중이면 no item을 가리고 "선택" 보유중이되 대상이면 no item. 대상일때 no item 스트링 셋팅 안함
		{
			bool valid = ( null != itemData && 0 < itemData.nStackCount );

			if(setInfo.stepType == SetInfo.StepType.Select_Material)
			{
				if(valid) //보유중이면 
				{
					if(setInfo.isMaterial)//재료일때
					{
						this.label_NonItemString.SetActive(false);
						this.SetActive(true);
					}else{
						this.label_NonItemString.SetActive(true);
						this.SetActive(false);
					}
				}else{//보유 미보유
					this.label_NonItemString.SetActive(true);
					this.SetActive(false);
				}
			}else if(setInfo.isTarget && setInfo.stepType == SetInfo.StepType.Wait_None)
			{
				this.label_NonItemString.SetActive(true);
				this.SetActive(false);
			}else{
				this.label_NonItemString.SetActive(false);
				this.SetActive(false);
			}				
		}

		public void SetActive(bool active)
		{
			this.root.SetActive(active);			
		}
	}

	/// <summary>
	/// Draws the enchant icon from enchantNo and breakValue. Nothing happens if the unit UI is not
	/// assigned.
	/// </summary>
	[Serializable]
	public class EnchantIconUI // 인챈트 아이콘
	{
		[SerializeField] private Unit.PlayerBaseUI unit_PlayerBaseUI;
		
		public void Apply(int enchantNo, int breakValue, string teamName)
		{
			if(null != unit_PlayerBaseUI)
			{
				unit_PlayerBaseUI.SetPlayerEnchantEx(enchantNo, breakValue);
			}
		}
	}

	/// <summary>
	/// Compares the target's current and next break step: price, cumulative Level and Condition
	/// bonuses, and enchant icons. When there is no target, the empty group shows instead. uiGrid
	/// needs at least two entries, and each property label array needs index 0 for Level and index
	/// 1 for Condition.
	/// </summary>
	[Serializable]
	public class NextInfoUI //오른쪽 인챈트 강화,비용 강화 정보
	{
		[SerializeField] private GameObject root;
		[SerializeField] private GameObject emptyGroup;
		[SerializeField] private GameObject nextInfoGroup;
		[SerializeField] private UILabel label_CurrPrice;
		[SerializeField] private UILabel label_NextPrice;
		[SerializeField] private UILabel label_CurrPro;
		[SerializeField] private UILabel label_NextPro;
		[SerializeField] private UILabel[] label_CurrProperty;
		[SerializeField] private UILabel[] label_NextProperty;
		[SerializeField] private UIGrid[] uiGrid;
		[SerializeField] private EnchantIconUI uiCurrEnchantIcon;
		[SerializeField] private EnchantIconUI uiNextEnchantIcon;

		public SetInfo setInfo;
		/// <summary>
		/// Reloaded from the target's cardKind by each property setter, so it always matches the
		/// last target applied.
		/// </summary>
		private List<LimitBreakPropertyData> calData;//대상 강화차수 까지의 한계돌파 강화 능력치 정보

		public void Init()
		{
			calData = new List<LimitBreakPropertyData>();
			root.SetLabel("Label_EnchantDesc", 973009);
			root.SetLabel("Label_PriceDesc", 925514);
			root.SetLabel("Label_AbilityDesc", 973010);
			emptyGroup.SetLabel("Label_DetailDesc", 973012);

			for(int i = 0; i < label_CurrProperty.Length ;i++)
			{
				label_CurrProperty[i].SetLabel(0);
			}

			for(int i = 0; i < label_NextProperty.Length ;i++)
			{
				label_NextProperty[i].SetLabel(0);
			}
 		}

		public void Apply(SetInfo info)
		{
			setInfo = info;
			SetGroup();
			SetPrice();
			SetCurrPropertyx(uiGrid[0]);
			SetNextPropertyx(uiGrid[1]);
			SetEnchantIcon();
		}

		private void SetGroup()
		{
			nextInfoGroup.SetActive(null != setInfo.targetBase ? true : false);
			emptyGroup.SetActive(null != setInfo.targetBase ? false : true);
		}

		/// <summary>
		/// When there is no target, both price labels keep whatever they last showed.
		/// </summary>
		private void SetPrice()
		{
			if(null != setInfo.targetBase)
			{
				label_CurrPrice.SetLabel(Manage.Utility.GetMoneyText(setInfo.targetBase.price));
				label_NextPrice.SetLabel(Manage.Utility.GetMoneyText(setInfo.targetNextPrice));
			}
		}

		/// <summary>
		/// Shows one label per property row and hides rows of kind None. Level and Condition rows
		/// pick their own string IDs, and any other kind formats with ID 0. The label array is
		/// indexed in step with data.property, so it must be at least as long.
		/// </summary>
		private void SetProperty(LimitBreakPropertyData data, UILabel[] label_Property, UIGrid grid)
		{
			if(null == data || null == label_Property || null == grid)
			{
				return;
			}

			for(int i = 0; i < data.property.Count; i++)
			{
				bool active = (LimitBreakProperty.PropertyKind.None != data.property[i].kind);
				label_Property[i].SetActive(active);
				if(active)
				{
					int sttID = 0;
					if(LimitBreakProperty.PropertyKind.Level == data.property[i].kind)
					{
						sttID = 973011; //레벨 스트링 아이디
					}else if(LimitBreakProperty.PropertyKind.Condition == data.property[i].kind)
					{
						sttID = 973102;
					}

					label_Property[i].SetLabel(Manage.Utility.GetStringFormat(sttID, data.property[i].propertymValue));
				}
			}
			grid.Reposition();
		}

		private void SetCurrPropertyx(UIGrid grid)
		{			
			if(null != setInfo && null != setInfo.targetBase)
			{
				calData = LimitBreakPropertyTBL.CalData(setInfo.targetBase.cardKind);
				// Current totals are taken up to the target's present breakValue.
				var currData = LimitBreakPropertyTBL.GetData(setInfo.targetBase.cardKind, setInfo.targetBase.breakValue);
				
				if(null != calData)
				{
					SetLevel(calData, currData, label_CurrProperty[0]);
					SetCondition(calData, currData, label_CurrProperty[1]);
				}
				grid.Reposition();
			}			
		}

		private void SetNextPropertyx(UIGrid grid)
		{
			if(null != setInfo && null != setInfo.targetBase)
			{
				calData = LimitBreakPropertyTBL.CalData(setInfo.targetBase.cardKind);
				// When the table has no row for breakValue + 1, the next-step labels keep their
				// previous text.
				var nextData = LimitBreakPropertyTBL.GetData(setInfo.targetBase.cardKind, setInfo.targetBase.breakValue + 1);
				
				if(null != calData && null != nextData)
				{
					SetLevel(calData, nextData, label_NextProperty[0]);
					SetCondition(calData, nextData, label_NextProperty[1]);
				}
				grid.Reposition();
			}
		}

		/// <summary>
		/// Sums the Level values over the calData rows in list order, and writes the running total
		/// when a row's breakBase matches data.breakBase. Example: rows with breakBase 1, 2, 3 and
		/// Level values 2, 3, 5, with data.breakBase 2, give a label of 2 + 3 = 5. Later rows still
		/// add to the total but do not rewrite the label. The label is visible only when breakBase
		/// is above 0.
		/// </summary>
		private void SetLevel(List<LimitBreakPropertyData> calData, LimitBreakPropertyData data, UILabel label)
		{
			int keepLevel = 0;
			for(int i = 0; i < calData.Count; ++i)
			{
				var p = calData[i].GetData(LimitBreakProperty.PropertyKind.Level);
				if(null != p)
				{
					label.SetActive(0 < data.breakBase ? true : false);
					keepLevel += p.propertymValue;
					if(calData[i].breakBase == data.breakBase)
					{
						label.SetLabel(Manage.Utility.GetStringFormat(973011, keepLevel));
					}
				}
			}
		}

		/// <summary>
		/// Same running sum as SetLevel but for Condition values. The label becomes visible only
		/// from breakBase 2 upward.
		/// </summary>
		private void SetCondition(List<LimitBreakPropertyData> calData, LimitBreakPropertyData data, UILabel label)
		{
			int keepLevel = 0;
			for(int i = 0; i < calData.Count; ++i)
			{
				var p = calData[i].GetData(LimitBreakProperty.PropertyKind.Condition);
				if(null != p)
				{
					label.SetActive(1 < data.breakBase ? true : false); //1부터 컨디션 증가
					keepLevel += p.propertymValue;
					if(calData[i].breakBase == data.breakBase)
					{
						label.SetLabel(Manage.Utility.GetStringFormat(973102, keepLevel));
					}
				}
			}
		}

		/// <summary>
		/// Unlike the x variants, these show the raw per-step increase of a single table row, not a
		/// sum over earlier steps.
		/// </summary>
		private void SetCurrProperty() 
		{
			if(null != setInfo && null != setInfo.targetBase)
			{
				var currData = LimitBreakPropertyTBL.GetData(setInfo.targetBase.cardKind, setInfo.targetBase.breakValue);
				if(null != currData && null != uiGrid && null != uiGrid[0])
				{
					SetProperty(currData, label_CurrProperty, uiGrid[0]); //누적되지 않은 한계돌파 증가분
				}
			}
		}

		private void SetNextProperty()
		{
			if(null != setInfo && null != setInfo.targetBase)
			{
				var nextData = LimitBreakPropertyTBL.GetData(setInfo.targetBase.cardKind, setInfo.targetBase.breakValue + 1); 
				if(null != nextData && null != uiGrid && null != uiGrid[1])
				{
					SetProperty(nextData, label_NextProperty, uiGrid[1]); //누적되지 않은 한계돌파 증가분
				}
			}
		}

		/// <summary>
		/// Both icons use the same enchant value. The next icon differs only by breakValue + 1.
		/// Nothing is drawn until a target is chosen.
		/// </summary>
		private void SetEnchantIcon()
		{
			if(null != setInfo && setInfo.isTarget)
			{
				if(null != uiCurrEnchantIcon)
				{ uiCurrEnchantIcon.Apply(setInfo.targetBase.playerEnchant, setInfo.targetBase.breakValue, setInfo.targetBase.breakTeamName);	}
				
				if(null != uiNextEnchantIcon)
				{ uiNextEnchantIcon.Apply(setInfo.targetBase.playerEnchant, setInfo.targetBase.breakValue + 1, setInfo.targetBase.breakTeamName);}
			}
		}

		public void SetActive(bool active)
		{
			this.root.SetActive(active);
		}
	}

	/// <summary>
	/// Turns on exactly one message state. None-wait needs no target, no material and Wait_None.
	/// Target select needs stepType Select_Target. Anything else is the material view, which turns
	/// on three roots together, for example during Select_Material.
	/// </summary>
	[Serializable]
	public class FlowInfoUI //타겟 선정중,재료 선정중, 합성 대기중 으로 문구를 바꾼다.
	{
		[SerializeField] private Unit.StringUIs unit_Strings;
		[SerializeField] private GameObject rootNoneWait; 
		[SerializeField] private GameObject rootTargetSelect;
		[SerializeField] private GameObject rootTargetWait;
		[SerializeField] private GameObject rootMaterialSelect;
		[SerializeField] private GameObject rootReadyLimitBreak;

		public void Init()
		{
			ApplyStringID();
		}

		public void Apply(SetInfo setInfo)
		{
			this.rootNoneWait.SetActive(IsNoneWait(setInfo));
			this.rootTargetSelect.SetActive(IsTargetSelect(setInfo));
			this.rootTargetWait.SetActive(IsMaterialView(setInfo));
			this.rootMaterialSelect.SetActive(IsMaterialView(setInfo));
			this.rootReadyLimitBreak.SetActive(IsMaterialView(setInfo));
		}

		private bool IsNoneWait(SetInfo setInfo)
		{
			return (!setInfo.isTarget && !setInfo.isMaterial && setInfo.stepType == SetInfo.StepType.Wait_None);
		}

		private bool IsTargetSelect(SetInfo setInfo)
		{
			return (setInfo.stepType == SetInfo.StepType.Select_Target);
		}

		private bool IsMaterialView(SetInfo setInfo)
		{
			return (!IsNoneWait(setInfo) && !IsTargetSelect(setInfo));
		}

		/// <summary>
		/// Fills string slots 0 to 2 once. Apply only toggles roots and never changes these texts.
		/// </summary>
		private void ApplyStringID()
		{
			Unit.StringUIs.SetLabel(unit_Strings, 0, 973020); //타이틀
			Unit.StringUIs.SetLabel(unit_Strings, 1, 973064); //재료선정중 (공통)
			Unit.StringUIs.SetLabel(unit_Strings, 2, 973065); //합성대기중
		}
	}
	#endregion

	#region Action
	/// <summary>
	/// Set by the owner of this screen. The callback handlers raise them after playing their sound.
	/// </summary>
	public Action onTargetClickSlot;
	public Action onMaterialClickSlot;
	public Action onClickBreakOK;
	public Action onResetTarget;
	public Action onSelectOkTarget;
	public Action onResetMarterial;
	public Action onSelectOkMaterial;
	public Action onClickItem;
	public Action<PlayerBase> onClickCard;
	#endregion

	[SerializeField] private TargetSlotUI uiTargetSlot; //타겟 슬롯
	[SerializeField] private MaterialSlotUI uiMaterialSlot; //재료 슬롯
	[SerializeField] private ItemGroupUI uiItem; //한계 돌파석
	[SerializeField] private NextInfoUI uiNextInfo; //인챈트 강화, 비용 강화 정보
	[SerializeField] private PlayerLimitBreakListUI uiPlayerList;
	[SerializeField] private PlayerLimitBreakMaterialListUI uiMaterialList;
	[SerializeField] private PlayerLimitBreakCostInfo uiCostInfo;

	[SerializeField] private GameObject enchantGroup;
	[SerializeField] private GameObject materialGroup;
	[SerializeField] private UILabel label_Desc; //플레이어를 아래에서 선택해 주세요
	[SerializeField] private FlowInfoUI uiFlowInfo;

	

	public SetInfo setInfo;
	/// <summary>
	/// True while either selection list is open. Slot clicks are ignored during that time.
	/// </summary>
	public bool isSelectStep { get { return uiPlayerList.isActive || uiMaterialList.isActive; } }

	/// <summary>
	/// Creates a default SetInfo if none was given, then initializes each assigned panel and wires
	/// its callbacks. The slot, the target list and the material list all route card clicks to the
	/// same OnClickCard.
	/// </summary>
	public override void Init()
	{
		base.Init();			

		if(null == this.setInfo)
		{ 
			this.setInfo = new SetInfo();
		}

		if(null != uiTargetSlot)
		{
			uiTargetSlot.Init();		
		}

		if(null != uiMaterialSlot)
		{
			uiMaterialSlot.Init();
			uiMaterialSlot.onClickBase = new System.Action<PlayerBase>(OnClickCard);
			uiMaterialSlot.onClickResetCost = new Action(OnResetCost);
		}

		if(null != uiPlayerList)
		{
			uiPlayerList.Init();
			uiPlayerList.onClickBase = new System.Action<PlayerBase>(OnClickCard);
			uiPlayerList.onClickSelect = new Action(OnSelectOkTarget);
			uiPlayerList.onClickCancel = new Action(OnResetTarget);
		}

		if(null != uiMaterialList)
		{
			uiMaterialList.Init();
			uiMaterialList.onClickCard = new Action<PlayerBase>(OnClickCard);
			uiMaterialList.onClickCancel = new Action(OnResetMaterial);
		}

		if(null != uiCostInfo)
		{
			this.uiCostInfo.Init();
			this.uiCostInfo.onClickBreakOK = new Action(OnClickBreakOK);
		}			

		if(null != uiNextInfo)
		{
			this.uiNextInfo.Init();
		}

		if(null != uiItem)
		{
			this.uiItem.Init();
		}

		if(null != uiFlowInfo)
		{
			this.uiFlowInfo.Init();
		}

		label_Desc.SetLabel(973005);
	}

	/// <summary>
	/// Replaces the stored SetInfo by reference, so later callbacks such as OnResetCost and
	/// OnClickItem read this instance.
	/// </summary>
	public void Apply(SetInfo setInfo)
	{
		this.setInfo = setInfo;
		Refresh();
	}

	/// <summary>
	/// Apply alone only sets the material list's button and selection marks. Applying the info to
	/// the material list afterwards also refreshes its contents.
	/// </summary>
	public void Adjust(SetInfo setInfo) //돌파석 착용시 카드를 초기화후 돌파석을 착용해서 선택했던 플레이어들이 리셋되는 부분 방지 
	{
		Apply(setInfo);
		this.uiMaterialList.Apply(setInfo);
	}

	/// <summary>
	/// Content panels receive the full SetInfo. The two list panels only get their button state,
	/// from isTarget or isMaterial, and then their selection marks via SetSelected.
	/// </summary>
	private void Refresh()
	{
		if(null != uiTargetSlot)
		{
			this.uiTargetSlot.Apply(setInfo);
		}

		if(null != uiMaterialSlot)
		{
			this.uiMaterialSlot.Apply(this.setInfo);
		}

		if(null != uiCostInfo)
		{
			this.uiCostInfo.Apply(this.setInfo);
		}

		if(null != uiNextInfo)
		{
			this.uiNextInfo.Apply(this.setInfo);
		}			

		if(null != uiItem)
		{
			uiItem.Apply(this.setInfo);
		}

		if(null != uiFlowInfo)
		{
			uiFlowInfo.Apply(this.setInfo);
		}

		if(null != uiPlayerList)
		{
			uiPlayerList.SetButtonActive(setInfo.isTarget ? true : false);
		}

		if(null != uiMaterialList)
		{
			uiMaterialList.SetBtActive(setInfo.isMaterial ? true : false);
		}

		SetSelected(setInfo);
	}

	/// <summary>
	/// Returns to the base layout: the next-info panel is visible, both lists are closed, and the
	/// cost button is re-enabled through OnCloseMaterialList.
	/// </summary>
	public void Reset()
	{
		this.uiNextInfo.SetActive(true);
		this.OnClosePlayerList();
		this.OnCloseMaterialList();
	}

	#region CallBack
	public void OnClickTargetSlot()
	{
		AppSound.PlayUISound(UIEffectSound.Ok, true, 0f, 0f);

		if(this.isSelectStep) // 카드선택리스트가 한개라도 열려있으면 리턴시켜줌
		{ return; }

		if(null != onTargetClickSlot)
		{ onTargetClickSlot(); }
	}

	public void OnClickMaterialSlot()
	{
		AppSound.PlayUISound(UIEffectSound.Ok, true, 0f, 0f);

		if(this.isSelectStep) // 카드선택리스트가 한개라도 열려있으면 리턴시켜줌
		{ return; }

		if(null != onMaterialClickSlot)
		{ onMaterialClickSlot(); }
	}

	/// <summary>
	/// Gives the info to the target list and updates the flow message. Nothing happens if the
	/// player list is not assigned.
	/// </summary>
	public void OnOpenTargetList(SetInfo info) // 카드 슬롯 중 타겟 클릭시 호출되는 리스트
	{
		if(null != uiPlayerList)
		{
			this.uiPlayerList.Apply(info);
			this.uiFlowInfo.Apply(info);
		}
	}

	/// <summary>
	/// Opens only after a target is chosen. While the list is open, the next-info panel is hidden
	/// and the cost button is disabled, and OnCloseMaterialList reverses all three.
	/// </summary>
	public void OnOpenMaterialList(SetInfo info)
	{
		if(info.isTarget) // 타겟이 선정되었을 경우만 Open
		{
			uiMaterialList.SetActive(true);
			uiMaterialList.Apply(info);
			this.uiNextInfo.SetActive(false);
			this.uiCostInfo.SetButtonActive(false);
			this.uiFlowInfo.Apply(info);
		}
	}

	public void OnResetTarget()
	{
		AppSound.PlayUISound(UIEffectSound.Cancel, true, 0f, 0f);

		if(null != onResetTarget) 
		{ onResetTarget(); }
	}

	private void OnSelectOkTarget()
	{
		if(null != onSelectOkTarget)
		{ onSelectOkTarget(); }
	}

	public void OnResetMaterial()
	{
		AppSound.PlayUISound(UIEffectSound.Cancel, true, 0f, 0f);

		if(null != onResetMarterial)
		{ onResetMarterial();}
	}

	private void OnSelectOkMaterial()
	{
		if(null != onSelectOkMaterial)
		{ onSelectOkMaterial(); }
	}

	/// <summary>
	/// Re-applies the stored setInfo to the cost panel. It is reached from material slot clicks.
	/// </summary>
	public void OnResetCost()
	{
		if(null != uiCostInfo)
		{ this.uiCostInfo.Apply(setInfo);}
	}

	private void OnClickCard(PlayerBase player)
	{
		if(null != onClickCard)
		{ onClickCard(player); }
	}
		
	/// <summary>
	/// Closing the list also brings back the next-info panel and the cost button.
	/// </summary>
	public void OnClickMaterialSelect()
	{
		AppSound.PlayUISound(UIEffectSound.Ok, true, 0f, 0f);
		OnCloseMaterialList();
	}

	public void OnClosePlayerList() //타겟선택 List 만 닫기 카드리스트에서 선택 버튼 사용 방지 
	{
		if(null != uiPlayerList)
		{
			uiPlayerList.SetActive(false);
		}
	}

	public void OnCloseMaterialList() //재료선택 List 만 닫기 카드리스트에서 선택 버튼 사용 방지
	{
		this.uiMaterialList.SetActive(false);
		this.uiNextInfo.SetActive(true);
		this.uiCostInfo.SetButtonActive(true);
	}

	private void SetSelected(SetInfo info)
	{
		this.uiPlayerList.SetSelected(info);
		this.uiMaterialList.SetSelected();
	}
		
	public void OnClickBreakOK()
	{
		AppSound.PlayUISound(UIEffectSound.Ok, true, 0f, 0f);

		if(null != onClickBreakOK)
		{ onClickBreakOK(); }
	}

	/// <summary>
	/// Example: when isMaterial and isPersentItem are both false, the popup shows and onClickItem
	/// is not raised. If either one is true, the click is forwarded.
	/// </summary>
	public void OnClickItem()
	{
		if(!setInfo.isMaterial && !setInfo.isPersentItem) //플레이어가 없거나 돌파석을 선정한 상태가 아니면
		{
			MessageUI.Active(973040, -1); // 재료확장 메시지 팝업
			return;
		}
		
		if(null != onClickItem)
		{ onClickItem();}
	}	
	#endregion
}

/*
 * Keeps the selection state of a limit-break screen: one target player, up to five material
 * players, and the booster, fail-point and success-item data derived from them. SetCard routes a
 * tapped card to target or material handling according to stepType, and reading lstTartget or
 * lstMaterial also switches stepType as a side effect. Changing the target always resets
 * materials, and every material change reapplies boosterInfo and failInfo. The success rate
 * combines the table rate for the target's kind, enchant and break value with booster and item
 * bonuses, then scales it by an active limit-break event.
 */
using System.Collections.Generic;
using Manage;

namespace TeamManage.Limit
{
	public class SetInfo
	{
		public enum StepType
		{
			Wait_None = 0,
			Select_Target,
			Select_Material,
		}

		public PlayerBase targetBase { get; private set; }
		/// <summary>
		/// These target getters return 0 when no target is chosen.
		/// </summary>
		public int targetUniqueID { get { return (null != targetBase) ? targetBase.uniqueID : 0; } }
		public int targetBreak { get { return (null != targetBase) ? targetBase.breakValue : 0; } }
		public float targetFailPar { get { return (null != targetBase) ? targetBase.breakPointPercent : 0; } }
		public int targetFailPoint { get { return (null != targetBase) ? targetBase.breakPoint : 0; } }
		public long targetCurrPrice { get { return (null != targetBase) ? targetBase.price : 0; } }
		public int targetKind { get { return (null != targetBase) ? targetBase.cardKind : 0; } }
		public long targetNextPrice { get; private set; }
		public bool isTarget { get { return null != targetBase ? true : false; } }
		public LimitBreakItemData limitBreakItemData { get { return isTarget ? LimitBreakItemTBL.GetData(targetBase.cardKind) : null; } }
		public ItemData itemData { get { return null != limitBreakItemData ? itemMgr.GetItemByItemID(limitBreakItemData.itemID) : null; } }
		/// <summary>
		/// Yields an inventory id only while the success item is switched on.
		/// </summary>
		public int itemInveID { get { return null != itemData && isPersentItem ? itemData.nUniqueID : 0; } }
		public ItemTBLData itemTBLData { get { return null != limitBreakItemData ? Manage.Utility.GetItemData(limitBreakItemData.itemID) : null; } }
		public bool isItemData { get { return null != limitBreakItemData && null != itemData && null != itemTBLData ? true : false; } }
		/// <summary>
		/// The rate row is keyed by the target's kind, enchant and current break value.
		/// </summary>
		public LimitBreakPerData persentData { get { return isTarget ? LimitBreakPerTBL.GetData(targetBase.cardKind, targetBase.playerEnchant, targetBase.breakValue) : null; } }
		public List<PlayerBase> selMaterialBases { get; private set; }
		public List<int> selMaterialID { get; private set; }
		public int maxCount { get { return 5; } }
		public bool isMaterial { get { return null != selMaterialBases && 0 < selMaterialBases.Count ? true : false; } }
		public BoosterInfo boosterInfo { get; private set; }
		public LimitBreakBoosterData boosterData { get { return (null != boosterInfo) ? boosterInfo.boosterData : null; } }
		public FailPointInfo failInfo { get; private set; }
		/// <summary>
		/// failInfo is created in the constructor, so this read needs no null check.
		/// </summary>
		public int failNextPoint { get { return failInfo.nextPoint; } }
		/// <summary>
		/// With no booster data the bonus still starts at 1.0; for example a table rate of 20 with
		/// no booster and no item gives 21.
		/// </summary>
		public float resultbasicPer { get { return (null != persentData) ? persentData.GetPersent() + GetBonusPersent() : (0.0f); } }
		public float totalPer
		{
			get
			{
				PeriodEvent breakEvent = Singleton<DynamicEventManager>.Inst.GetEventData<PeriodEvent>(DynamicEvent.Type.LimitBreak);
				float value = resultbasicPer;
				// The event scales the rate only while active and with value 0; for example 40
				// with valueLimit 150 becomes 40 * 1.5 = 60.
				if (null != breakEvent && breakEvent.IsActive() && 0 == breakEvent.value)
					value *= breakEvent.valueLimit * 0.01f;
				return value;
			}
		}
		/// <summary>
		/// Reading lstTartget sets stepType to Select_Target, and lstMaterial sets Select_Material,
		/// so even isNonTargetList changes the step.
		/// </summary>
		public List<PlayerBase> lstTartget { get { return GetTargetBaseList(); } }
		public List<PlayerBase> lstMaterial { get { return GetMaterialBaseList(); } }
		public StepType stepType { get; private set; }
		public bool isStepTarget { get { return StepType.Select_Target == stepType; } }
		public bool isNonTargetList { get { return lstTartget.Count <= 0 ? true : false; } }
		public bool isPersentItem { get; private set; }
		public int itPersentItem { get { return isPersentItem ? 1 : 0; } }
		public CardManager cardMgr { get { return Singleton<CardManager>.Inst; } }
		public ItemManager itemMgr { get { return Singleton<ItemManager>.Inst; } }
		public long breakCost { get { return persentData != null ? persentData.cost : 0; } }
		public int breakCostType { get { return persentData != null ? persentData.cosType : 0; } }
		public float addPersent { get; private set; }
		/// <summary>
		/// Requires a target; targetBase is read without a null check.
		/// </summary>
		public int playerMaxLevel { get { return Manage.Utility.GetMaxPlayerLevel(targetBase.cardKind, targetBase.breakValue); } }
		public int breakMaxLevel { get { return 3; } }
		public int unLockUID { get; set; }
		public float totalBasicMaxPer { get { return 100; } }

		/// <summary>
		/// boosterInfo and failInfo must exist before ResetTargetBase, because ResetMaterialBase
		/// applies them.
		/// </summary>
		public SetInfo()
		{
			boosterInfo = new BoosterInfo();
			failInfo = new FailPointInfo();
			addPersent = 0.0f;
			ResetTargetBase();
		}

		/// <summary>
		/// Choosing the current target again deselects it; an invalid player leaves no target; in
		/// both paths the materials are reset.
		/// </summary>
		public void SetTargetBase(PlayerBase player)
		{
			if (isTarget && IsEqurls(targetBase, player))
			{
				ResetTargetBase();
				return;
			}

			targetBase = IsValidByTargetlBase(player) ? player : null;
			ResetMaterialBase();
		}

		/// <summary>
		/// A selected material is removed, otherwise it is added only below maxCount and when
		/// IsMaterialAdd allows it; derived info is then recomputed, and the item is switched off
		/// once no material remains.
		/// </summary>
		public void SetMaterialBase(PlayerBase player)
		{
			if (null != selMaterialBases)
			{
				if (IsEqurlsByMaterialBase(player))
					selMaterialBases.Remove(player);
				else if (selMaterialBases.Count < maxCount && IsMaterialAdd())
					selMaterialBases.Add(player);
			}

			boosterInfo.Apply(targetBase, selMaterialBases);
			failInfo.Apply(targetBase, selMaterialBases);

			if (selMaterialBases.Count <= 0)
				SetItem(false);
		}

		/// <summary>
		/// Adding stops once the booster point is at its cap or the total rate has reached 100,
		/// showing a message in either case.
		/// </summary>
		private bool IsMaterialAdd()
		{
			if (boosterInfo.keepBooster >= PlayerBase.LimitBreak.LimitMaxBoosterPoint)
			{
				MessageUI.Active(973062, -1, true);
				return false;
			}
			if (totalPer >= (100.0f))
			{
				MessageUI.Active(973036, -1, true);
				return false;
			}
			return true;
		}

		public void SetCard(PlayerBase player)
		{
			if (isStepTarget)
			{
				if (isTarget)
				{
					if (IsEqurls(targetBase, player))
						ResetTargetBase();
					else
						SetTargetBase(player);
				}
				else
					SetTargetBase(player);
			}
			else
				SetMaterialBase(player);
		}

		public void ResetTargetBase()
		{
			targetBase = null;
			ResetMaterialBase();
		}

		/// <summary>
		/// The list is created lazily, and SetItem(false) switches the success item off and
		/// recomputes addPersent for the current target.
		/// </summary>
		public void ResetMaterialBase()
		{
			if (null == selMaterialBases)
				selMaterialBases = new List<PlayerBase>();
			selMaterialBases.Clear();

			boosterInfo.Apply(targetBase, selMaterialBases);
			failInfo.Apply(targetBase, selMaterialBases);

			SetItem(false);
		}

		public bool IsEqurlsByMaterialBase(PlayerBase pb)
		{
			for (int i = 0; i < selMaterialBases.Count; i++)
			{
				if (IsEqurls(selMaterialBases[i], pb)) return true;
			}

			return false;
		}

		/// <summary>
		/// Unlike ResetMaterialBase, this empties the list without reapplying booster or fail info.
		/// </summary>
		public void ClearSelectedCard()
		{
			if (null == selMaterialBases)
				selMaterialBases = new List<PlayerBase>();
			selMaterialBases.Clear();
		}

		private List<PlayerBase> GetTargetBaseList()
		{
			stepType = StepType.Select_Target;
			List<PlayerBase> lstTarterPB = new List<PlayerBase>();

			// Targets come from all players, while materials come from non-roster players only.
			List<PlayerBase> lstPB = cardMgr.GetPlayers();
			if (null != lstPB && 0 < lstPB.Count)
			{
				for (int i = 0; i < lstPB.Count; i++)
				{
					PlayerBase playerBase = lstPB[i];
					if (IsValidByTargetlBase(playerBase)) lstTarterPB.Add(playerBase);
				}
			}

			return lstTarterPB;
		}

		private List<PlayerBase> GetMaterialBaseList()
		{
			stepType = StepType.Select_Material;
			List<PlayerBase> lstMatarialPB = new List<PlayerBase>();

			List<PlayerBase> lstPB = cardMgr.GetNonRosterPlayers();
			if (null != lstPB && 0 < lstPB.Count)
			{
				for (int i = 0; i < lstPB.Count; i++)
				{
					PlayerBase playerBase = lstPB[i];
					if (IsValidByMaterialBase(playerBase)) lstMatarialPB.Add(playerBase);
				}
			}

			return lstMatarialPB;
		}

		/// <summary>
		/// Valid targets have enchant at least Throw_I, break value below 3 and are not training;
		/// Throw_I stops at break 1 and Throw_II at 2, so Throw_I at break 0 passes but at break 1
		/// fails.
		/// </summary>
		private bool IsValidByTargetlBase(PlayerBase player)
		{
			if (null == player) return false;
			if (PlayerEnchant.Throw_I > player.playerEnchant) return false;
			if (player.breakValue >= breakMaxLevel) return false;

			if (PlayerEnchant.Throw_I == player.playerEnchant)
				if (1 == player.breakValue)
					return false;
			if (PlayerEnchant.Throw_II == player.playerEnchant)
				if (2 == player.breakValue)
					return false;

			if (player.isTraining) return false;

			return true;
		}

		/// <summary>
		/// Materials need an existing target, must differ from it and must not be training.
		/// </summary>
		private bool IsValidByMaterialBase(PlayerBase player)
		{
			if (null == targetBase) return false;
			if (IsEqurls(targetBase, player)) return false;
			if (player.isTraining) return false;

			return true;
		}

		/// <summary>
		/// Matches by uniqueID; a null on either side never matches.
		/// </summary>
		public bool IsEqurls(PlayerBase dest, PlayerBase src)
		{
			if (null != dest && null != src && dest.uniqueID == src.uniqueID) return true;
			return false;
		}

		public bool IsEqurls(PlayerBase dest, List<PlayerBase> src)
		{
			if (null != dest && null != src && 0 < src.Count)
			{
				for (int i = 0; i < src.Count; i++)
				{
					if (IsEqurls(dest, src[i])) return true;
				}
			}

			return false;
		}

		/// <summary>
		/// The item turns on only when requested and at least one is held; addPersent is recomputed
		/// only when a target exists.
		/// </summary>
		public void SetItem(bool active)
		{
			if (active && null != itemData && 0 < itemData.nStackCount)
				isPersentItem = true;
			else
				isPersentItem = false;

			if (isTarget)
				addPersent = AddProbability();
		}

		private ItemData FindLimitBreakItemData()
		{
			if (isTarget)
			{
				LimitBreakItemData data = LimitBreakItemTBL.GetData(targetBase.cardKind);
				if (null != data)
					return itemMgr.GetItemByItemID(data.itemID);
			}
			return null;
		}

		/// <summary>
		/// With the item on, the item's addSuccessPar is returned; otherwise it is subtracted only
		/// while the rate row's par is below addPersent, and 0 is returned in other cases.
		/// </summary>
		private float AddProbability()
		{
			LimitBreakItemData item = LimitBreakItemTBL.GetData(targetBase.cardKind);

			if (isTarget)
			{
				// 아이템 획득 상태
				if (isPersentItem)
				{
					// addPersent is set to addSuccessPar, so each call with the item on applies it
					// once.
					addPersent = item.addSuccessPar;
					return addPersent;
				}

				if (persentData.par < addPersent)
				{
					addPersent -= item.addSuccessPar;
					return addPersent;
				}
			}

			return 0;
		}

		/// <summary>
		/// The booster percent and the item percent are added, not multiplied; a target must be
		/// set, since its cardKind is read directly.
		/// </summary>
		public float GetBonusPersent()
		{
			float boosterPer = 1.0f;
			float itemPer = 0.0f;

			// appy - boosterPer
			if (null != boosterData)
			{
				LimitBreakBoosterData data = boosterData;
				boosterPer = data.GetPersent();
			}

			// appy - itemPer
			LimitBreakItemData item = LimitBreakItemTBL.GetData(targetBase.cardKind);
			if (isPersentItem)
				itemPer = item.GetPersent();
			else
				itemPer = 0.0f;

			return boosterPer + itemPer;
		}

		public void SetTargetNextPrice(long price)
		{
			targetNextPrice = price;
		}

		public void SetStepType(StepType type)
		{
			stepType = type;
		}

		#region Filter & Sort

		public Card.FilterType filterType { get; private set; }
		public Card.SortType sortType { get; private set; }

		/// <summary>
		/// Filter types other than the three handled exclude every player.
		/// </summary>
		public bool Filtering(PlayerBase playerBase)
		{
			switch (filterType)
			{
				case Card.FilterType.All:
					return true;
				case Card.FilterType.Pitcher:
					return playerBase.isPitcher;
				case Card.FilterType.Batter:
					return !playerBase.isPitcher;
			}
			return false;
		}

		/// <summary>
		/// Returns false when the type is unchanged, and true after storing a new one.
		/// </summary>
		public bool SetFilterType(Card.FilterType type)
		{
			if (filterType == type) return false;
			filterType = type; return true;
		}

		public bool SetSortType(Card.SortType type)
		{
			if (sortType == type) return false;
			sortType = type; return true;
		}

		#endregion
	}
}

/*
 * Models a player card as its table row plus the per-card bonus layers, and turns them into the
 * stats and ratings the UI and match read. Each source of bonus lives in its own StatUnit, and
 * each unit's pitch slots are built from the same pitch ids as the card's table row. A read walks
 * the units through the parts flag, so callers can leave some sources out. Setters for enchant,
 * condition and equipment rebuild their own unit at once, while the other units are filled from
 * outside. Clone deep-copies the mutable layers so a copy can be changed on its own.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// One player card: the table row (playerData) plus what the server keeps per card (enchant,
/// limit break, training, equipment, lineup slots, condition). Every shown stat is the table value
/// plus the bonus units (enchant, training, equipment, buffs, occupy, staff, condition); overall
/// is the average of the stats of the card's role.
/// </summary>
public class PlayerBase
{
	/// <summary>
	/// GetPercent clamps the point to 0..100 before scaling, so 37 gives 37%, 150 gives 100% and -5
	/// gives 0%.
	/// </summary>
	public class Enchant
	{
		public const int enchantMaxPoint = 100;
		public static float GetPercent(int point) { return Mathf.Clamp(point, 0, enchantMaxPoint) * 100f / enchantMaxPoint; }
	}

	public class LimitBreak
	{
		public const int LimitMaxPoint = 100000000;
		public const int LimitMaxBoosterPoint = 100;
		public byte breakValue;
		public int breakPoint;
		public string breakTeamName = string.Empty;
		/// <summary>
		/// The point is divided by LimitMaxPoint and clamped to 0..1 before scaling, so 25,000,000
		/// gives 25 and anything above 100,000,000 stays at 100.
		/// </summary>
		public float breakPointPercent { get { return Mathf.Clamp01((float)breakPoint / LimitMaxPoint) * 100f; } }
		/// <summary>
		/// All fields are value types or an immutable string, so the memberwise copy is fully
		/// independent.
		/// </summary>
		public LimitBreak Clone() { return (LimitBreak)MemberwiseClone(); }
	}

	public class Condition
	{
		public ConditionState origin = ConditionState.Normal;
		public ConditionState current = ConditionState.Normal;
		/// <summary>
		/// These set current directly and do not rebuild the card's conditionStatus; only the
		/// PlayerBase.condition setter does that.
		/// </summary>
		public void SetOriginCondition(ConditionState state) { origin = current = state; }
		public void RollBack() { current = origin; }
	}

	/// <summary>The six equipment slots of the card and the set effects they make.</summary>
	public class sEquipment
	{
		public const int SlotCount = 6;
		public EquipUnit[] equips = new EquipUnit[SlotCount];
		public List<SetEquip> setEquips = new List<SetEquip>();
		public int count { get { return equips.Length; } }

		/// <summary>
		/// Every slot is filled with an empty EquipUnit, so readers can test isEquip on any slot
		/// without a null check.
		/// </summary>
		public sEquipment() { for (int i = 0; i < equips.Length; ++i) equips[i] = new EquipUnit(); }

		/// <summary>
		/// An out-of-range index returns a new unit that is stored nowhere, so changes made to it
		/// are lost.
		/// </summary>
		public EquipUnit GetEquipment(int index) { return (0 <= index && index < equips.Length) ? equips[index] : new EquipUnit(); }
		public SetEquip GetSetEquip(int setID) { return setEquips.Find(s => s.setID == setID); }
		public int GetSetCount() { return setEquips.Count; }
		/// <summary>
		/// Counts equipped slots sharing the set id; 3 pieces of one set give 3.
		/// </summary>
		public int GetSetCount(int setID)
		{
			int n = 0;
			foreach (var e in equips) if (e.isEquip && e.setID == setID) ++n;
			return n;
		}

		/// <summary>
		/// Each set id is handled once. Its equipped pieces are counted, and the addStats of every
		/// table tier whose setCount is at most that count are gathered. Example: 3 pieces and
		/// tiers at 2 and 4 pieces gather only the 2-piece tier. Clearing first keeps the list from
		/// growing on every rebuild.
		/// </summary>
		public void RebuildSets()
		{
			setEquips.Clear();
			var done = new List<int>();
			foreach (var e in equips)
			{
				if (!e.isSetEquip || done.Contains(e.setID)) continue;
				done.Add(e.setID);
				int cnt = GetSetCount(e.setID);
				var unit = new EquipSetUnit(cnt, null);
				EquipSetData data = EquipSetTBL.GetData(e.setID);
				if (null != data && null != data.setDatas)
					foreach (EquipSetUnit u in data.setDatas) if (u.setCount <= cnt && null != u.addStats) unit.accAddStats.Add(u.addStats);
				setEquips.Add(new SetEquip(e.setID, unit));
			}
		}

		/// <summary>
		/// Each slot unit is cloned; the set list is new, but its entries are the source's own
		/// objects.
		/// </summary>
		public sEquipment Clone()
		{
			var c = new sEquipment();
			for (int i = 0; i < equips.Length; ++i) c.equips[i] = equips[i].Clone();
			c.setEquips.AddRange(setEquips);
			return c;
		}
	}

	/// <summary>
	/// The table row may be missing; every table getter below then falls back to 0, empty or None.
	/// </summary>
	public PlayerBase(int uniqueID, int playerID) : this(uniqueID, PlayerTBL.GetData(playerID)) { }

	public PlayerBase(int uniqueID, PlayerData playerData)
	{
		this.uniqueID = uniqueID;
		this.playerData = playerData;
		// Pitch slots with no table entry get id 0. Every unit is built from the same ids, so
		// pitch slot p means the same pitch in all units.
		int[] pitchIDs = new int[(int)PitchType.Max];
		if (null != playerData && null != playerData.pitchStat)
			for (int i = 0; i < pitchIDs.Length && i < playerData.pitchStat.Length; ++i)
				pitchIDs[i] = null != playerData.pitchStat[i] ? playerData.pitchStat[i].pitchID : 0;
		trainingStatus = StatUnit.Build(pitchIDs);
		enchantStatus = StatUnit.Build(pitchIDs);
		equipStatus = StatUnit.Build(pitchIDs);
		buffStatus = StatUnit.Build(pitchIDs);
		occupyStatus = StatUnit.Build(pitchIDs);
		staffStatus = StatUnit.Build(pitchIDs);
		staffSkillStatus = StatUnit.Build(pitchIDs);
		skillStatus = StatUnit.Build(pitchIDs);
		conditionStatus = StatUnit.Build(pitchIDs);
		// A new card sits in no lineup slot: position None and index -1.
		batterPosition = pitcherPosition = PlayerPosition.None;
		batterIndex = pitcherIndex = -1;
		// The position ratings are copied, so later changes leave the shared table row untouched.
		if (null != playerData && null != playerData.positionStats) positionStats = (int[])playerData.positionStats.Clone();
		// Runs last because it needs enchantStatus to exist; it fills the bonus for the starting
		// enchant of 1.
		SetEnchantStatus();
	}

	//--- table values
	public PlayerData playerData { get; private set; }
	public int uniqueID { get; set; }
	/// <summary>
	/// Each table getter returns a neutral value instead of throwing when playerData is null.
	/// </summary>
	public int playerID { get { return null != playerData ? playerData.playerID : 0; } }
	public int playerNO { get { return null != playerData ? playerData.playerNO : 0; } }
	public string name { get { return null != playerData ? playerData.name : string.Empty; } }
	public int year { get { return null != playerData ? playerData.year : 0; } }
	public int teamID { get { return null != playerData ? playerData.teamID : 0; } }
	public int teamNo { get { return null != playerData ? playerData.teamNO : 0; } }
	public int cardKind { get { return null != playerData ? playerData.kind : 0; } }
	public int subKind { get { return null != playerData ? playerData.subKind : 0; } }
	public int monthly { get { return null != playerData ? playerData.monthly : 0; } }
	public bool isMonthly { get { return 0 < monthly; } }
	public bool isGoodCard { get { return null != playerData && playerData.isGoodCard; } }
	public bool isSpecialMotion { get { return null != playerData && playerData.isSpecialMotion; } }
	public PlayerPosition mainPosition { get { return null != playerData ? (PlayerPosition)playerData.mainPosition : PlayerPosition.None; } }
	public PlayerHand batterHand { get { return null != playerData ? (PlayerHand)playerData.batterHand : PlayerHand.RTRH; } }
	public PlayerPitcherHand pitcherHand { get { return null != playerData ? (PlayerPitcherHand)playerData.pitcherHand : 0; } }
	public bool isPitcher { get { return null != playerData && playerData.IsPitcher(); } }
	public bool IsPitcher() { return isPitcher; }

	/// <summary>Throwing hand: of the pitching motion for a pitcher, else of the batter's throw.</summary>
	public bool IsLeftThrowHand(bool asPitcher)
	{
		// For a pitcher, the left-handed motions are the enum values from L_Over up to TOTAL.
		if (asPitcher) return pitcherHand >= PlayerPitcherHand.L_Over && pitcherHand < PlayerPitcherHand.TOTAL;
		return batterHand == PlayerHand.LTRH || batterHand == PlayerHand.LTLH || batterHand == PlayerHand.LTBH;
	}

	//--- card state from the server
	private int enchant = 1;   // a new card is +1
	/// <summary>
	/// Setting the enchant rebuilds the enchant bonus immediately.
	/// </summary>
	public int playerEnchant { get { return enchant; } set { enchant = value; SetEnchantStatus(); } }
	public int playerEnchantPoint { get; set; }
	/// <summary>
	/// True while the enchant is still below the row's safeEnchant level; false without a row.
	/// </summary>
	public bool isEnchantSafeness { get { return null != playerData && playerEnchant < playerData.safeEnchant; } }
	public LimitBreak limitBreak { get; private set; } = new LimitBreak();
	public byte breakValue { get { return limitBreak.breakValue; } set { limitBreak.breakValue = value; } }
	public int breakPoint { get { return limitBreak.breakPoint; } set { limitBreak.breakPoint = value; } }
	public string breakTeamName { get { return limitBreak.breakTeamName; } set { limitBreak.breakTeamName = value ?? string.Empty; } }
	public float breakPointPercent { get { return limitBreak.breakPointPercent; } }
	public long price { get; set; }
	public int remainRecharter { get; set; }
	public bool isMaxRecharter { get { return (int)PlayerConst.RecharterMax <= remainRecharter; } }
	public bool isRentalCard { get; set; }
	public void SetRentalState(byte rental) { isRentalCard = 0 < rental; }
	public void SetRentalState(bool rental) { isRentalCard = rental; }
	public int trainingEXP { get; set; }
	public int trainingPoint { get; set; }
	/// <summary>
	/// Computed on every read from the level table, using card kind, total exp and break value.
	/// </summary>
	public int playerLevel { get { return ManageLevelupExpTBL.GetLevelByTotalExp(cardKind, trainingEXP, breakValue); } }
	public int skillUID { get; set; }
	public bool isLock { get; set; }
	public bool isTraining { get; private set; }
	public void SetTrainingState(bool active) { isTraining = active; }
	public int uniformID { get; private set; }
	public void SetUniformState(int uniformID) { this.uniformID = uniformID; }

	//--- lineup
	public Bit32Flag rosterFlag;
	public bool IsIncludeToRoster() { return rosterFlag.isActive; }
	public bool IsIncludeToRoster(int rosterNo) { return rosterFlag[rosterNo]; }
	public PlayerPosition batterPosition { get; set; }
	public PlayerPosition pitcherPosition { get; set; }
	public int batterIndex { get; set; }
	public int pitcherIndex { get; set; }
	/// <summary>
	/// The role picks which lineup slot applies: pitcher fields for pitchers, batter fields
	/// otherwise.
	/// </summary>
	public PlayerPosition position { get { return isPitcher ? pitcherPosition : batterPosition; } }
	public int slotIndex { get { return isPitcher ? pitcherIndex : batterIndex; } }

	//--- condition and stamina
	public Condition conditionData { get; private set; } = new Condition();
	/// <summary>
	/// Only setting current refreshes the condition bonus; setting the origin does not.
	/// </summary>
	public ConditionState condition { get { return conditionData.current; } set { conditionData.current = value; SetConditionStatus(); } }
	public ConditionState originCondition { get { return conditionData.origin; } set { conditionData.origin = value; } }
	public float staminaRate { get; set; } = 1f;
	public float staminaValue { get; set; }
	public int pitchCount { get; set; }
	/// <summary>Record rankings of the player (PlayerRecRank packing).</summary>
	public long ranking { get; set; }
	/// <summary>
	/// Write-only: the value is taken per mille and clamped, so 750 gives 0.75 and 1500 gives 1.
	/// </summary>
	public int staminaScaling { set { staminaRate = Mathf.Clamp01(value / 1000f); } }

	/// <summary>Condition moves every stat by 2 a step away from Normal.</summary>
	public void SetConditionStatus()
	{
		// Resetting first keeps repeated condition changes from stacking.
		conditionStatus.Reset();
		conditionStatus.Add(((int)condition - (int)ConditionState.Normal) * 2);
	}

	//--- stats
	public StatUnit trainingStatus { get; private set; }
	public StatUnit enchantStatus { get; private set; }
	public StatUnit equipStatus { get; private set; }
	public StatUnit buffStatus { get; private set; }
	public StatUnit occupyStatus { get; private set; }
	public StatUnit staffStatus { get; private set; }
	/// <summary>In-game bonuses: staff skills cast in the match and the player's own skill.</summary>
	public StatUnit staffSkillStatus { get; private set; }
	public StatUnit skillStatus { get; private set; }
	private StatUnit conditionStatus;
	/// <summary>
	/// A new array is built on each read. Its order must match unitParts index for index, or a
	/// bonus is counted under the wrong parts bit.
	/// </summary>
	private StatUnit[] units { get { return new[] { trainingStatus, enchantStatus, equipStatus, buffStatus, occupyStatus, staffStatus, conditionStatus, staffSkillStatus, skillStatus }; } }
	/// <summary>Bit of the parts flag each unit belongs to: 0 table, 1 enchant, 2 training, 3 equipment, 4 buffs/occupy/staff, 5 condition.</summary>
	private static readonly int[] unitParts = { 2, 1, 3, 4, 4, 4, 5, 4, 4 };
	/// <summary>
	/// With every bit set, the table values and all units are counted.
	/// </summary>
	private static readonly Bit32Flag allParts = new Bit32Flag(uint.MaxValue);
	private int[] positionStats;

	/// <summary>
	/// Values are set rather than added, after a reset. Batter column i maps to B_LContact+i and
	/// pitcher column i to P_Stamina+i, so the table columns must follow the enum order. A missing
	/// row leaves the bonus at zero.
	/// </summary>
	private void SetEnchantStatus()
	{
		if (null == enchantStatus) return;
		enchantStatus.Reset();
		ManageEnchantStatUpData up = ManageEnchantStatUpTBL.GetData(cardKind, enchant);
		if (null == up) return;
		for (int i = 0; i < up.statEnchantBatter.Length; ++i) enchantStatus.Set((PlayerAddStat)((int)PlayerAddStat.B_LContact + i), up.statEnchantBatter[i]);
		for (int i = 0; i < up.statEnchantPitcher.Length; ++i) enchantStatus.Set((PlayerAddStat)((int)PlayerAddStat.P_Stamina + i), up.statEnchantPitcher[i]);
		// Pitch bonuses go to pitch slots by index, capped at PitchType.Max.
		for (int p = 0; p < up.statEnchatPitch.Length && p < (int)PitchType.Max; ++p)
		{
			PlayerPitchStat s = up.statEnchatPitch[p];
			if (null == s) continue;
			enchantStatus.Set((PitchType)p, PlayerAddStat.P_Control, s.control);
			enchantStatus.Set((PitchType)p, PlayerAddStat.P_Speed, s.speed);
			enchantStatus.Set((PitchType)p, PlayerAddStat.P_Movement, s.move);
			enchantStatus.Set((PitchType)p, PlayerAddStat.P_Power, s.power);
		}
	}

	private static bool IsPitchStat(PlayerAddStat type)
	{
		return type == PlayerAddStat.P_Control || type == PlayerAddStat.P_Speed || type == PlayerAddStat.P_Movement || type == PlayerAddStat.P_Power;
	}

	public int GetPitchID(PitchType pitch)
	{
		// Returns 0 for a missing row, a slot out of range or an empty entry, which makes the
		// pitch invalid.
		if (null == playerData || null == playerData.pitchStat || (int)pitch < 0 || playerData.pitchStat.Length <= (int)pitch) return 0;
		return null != playerData.pitchStat[(int)pitch] ? playerData.pitchStat[(int)pitch].pitchID : 0;
	}

	public bool IsValidPitch(PitchType pitch) { return 0 < GetPitchID(pitch); }

	public int GetPitchStat(PitchType pitch, PlayerAddStat type) { return GetPitchStat(pitch, type, allParts); }

	public int GetPitchStat(PitchType pitch, PlayerAddStat type, Bit32Flag parts)
	{
		// An invalid pitch gives 0 for every source, bonuses included.
		if (!IsValidPitch(pitch)) return 0;
		PlayerPitchStat s = playerData.pitchStat[(int)pitch];
		int value = 0;
		// Bit 0 selects the table value. Types other than the four pitch ratings have no base
		// value here.
		if (parts[0])
		{
			switch (type)
			{
				case PlayerAddStat.P_Control: value = s.control; break;
				case PlayerAddStat.P_Speed: value = s.speed; break;
				case PlayerAddStat.P_Movement: value = s.move; break;
				case PlayerAddStat.P_Power: value = s.power; break;
			}
		}
		StatUnit[] all = units;
		// Adds the value of each unit whose parts bit is set.
		for (int i = 0; i < all.Length; ++i) if (parts[unitParts[i]]) value += all[i].Get(pitch, type);
		return value;
	}

	/// <summary>Average of the four ratings of the pitch with that table id, 0 when the card lacks it.</summary>
	public int GetPitchAverage(int pitchID)
	{
		// Only the first slot holding that id is used, and id 0 never matches. Integer division
		// truncates: 50+51+52+52 = 205 gives 51.
		for (PitchType p = PitchType.Pitch1; p < PitchType.Max; ++p)
		{
			if (0 == pitchID || GetPitchID(p) != pitchID) continue;
			return (GetPitchStat(p, PlayerAddStat.P_Control) + GetPitchStat(p, PlayerAddStat.P_Speed) + GetPitchStat(p, PlayerAddStat.P_Movement) + GetPitchStat(p, PlayerAddStat.P_Power)) / 4;
		}
		return 0;
	}

	public int GetStat(PlayerAddStat type) { return GetStat(type, allParts); }

	/// <summary>The stat counting only the sources whose bit is set in parts (see unitParts).</summary>
	public int GetStat(PlayerAddStat type, Bit32Flag parts)
	{
		// A pitch rating is averaged over the card's valid pitches. Control 60 and 71 gives 131/2
		// = 65, and a card with no pitches gives 0.
		if (IsPitchStat(type))
		{
			int sum = 0, count = 0;
			for (PitchType p = PitchType.Pitch1; p < PitchType.Max; ++p)
			{
				if (!IsValidPitch(p)) continue;
				sum += GetPitchStat(p, type, parts);
				++count;
			}
			return 0 < count ? sum / count : 0;
		}
		if (type < 0 || PlayerAddStat.Max <= type) return 0;
		// The table value counts only when bit 0 is set and the row's stats array reaches this
		// index.
		int value = (parts[0] && null != playerData && null != playerData.stats && (int)type < playerData.stats.Length) ? playerData.stats[(int)type] : 0;
		StatUnit[] all = units;
		for (int i = 0; i < all.Length; ++i) if (parts[unitParts[i]]) value += all[i].Get(type);
		return value;
	}

	/// <summary>
	/// Truncating average: 71 and 72 give 71.
	/// </summary>
	public int GetContactStat() { return (GetStat(PlayerAddStat.B_LContact) + GetStat(PlayerAddStat.B_RContact)) / 2; }

	/// <summary>Sum of the stats of the card's role: 4 pitch ratings and 3 pitcher stats, or the 7 batter stats.</summary>
	public int totalStat
	{
		get
		{
			int sum = 0;
			// Both loops rely on P_Stamina..P_Power and B_LContact..B_Eye being contiguous in the
			// enum; the pitch ratings come in already averaged over the pitches.
			if (isPitcher) { for (int i = (int)PlayerAddStat.P_Stamina; i <= (int)PlayerAddStat.P_Power; ++i) sum += GetStat((PlayerAddStat)i); }
			else { for (int i = (int)PlayerAddStat.B_LContact; i <= (int)PlayerAddStat.B_Eye; ++i) sum += GetStat((PlayerAddStat)i); }
			return sum;
		}
	}

	/// <summary>Batter: average of the 7 batter stats. Pitcher: mean of the pitch-rating average and the stamina/recovery/spirit average.</summary>
	public int overall
	{
		get
		{
			// A batter with a total of 500 gets 500/7 = 71.
			if (!isPitcher) return totalStat / 7;
			// Example: ratings 70, 80, 60, 66 give 69; stamina, recovery and spirit of 90, 60, 75
			// give 75; the overall is (69+75)/2 = 72.
			int pitch = (GetStat(PlayerAddStat.P_Control) + GetStat(PlayerAddStat.P_Speed) + GetStat(PlayerAddStat.P_Movement) + GetStat(PlayerAddStat.P_Power)) / 4;
			int body = (GetStat(PlayerAddStat.P_Stamina) + GetStat(PlayerAddStat.P_Recovery) + GetStat(PlayerAddStat.P_Spirits)) / 3;
			return (pitch + body) / 2;
		}
	}

	public int liveOverall { get { return overall; } }

	public int GetPositionStat(PlayerPosition pos)
	{
		// DH always rates 1, so it is never an out-of-position slot.
		if (pos == PlayerPosition.DH) return 1;
		return (null != positionStats && 0 <= (int)pos && (int)pos < positionStats.Length) ? positionStats[(int)pos] : 0;
	}

	/// <summary>
	/// The array is stored as a copy, and null clears all ratings, so every position then rates 0.
	/// </summary>
	public void SetPositionStat(int[] stats) { positionStats = null != stats ? (int[])stats.Clone() : null; }

	/// <summary>True when the card would play out of position at pos (no rating there).</summary>
	public bool IsPanaltyPositionEx(PlayerPosition pos)
	{
		// None, DH and values from Max on are never penalised. Any other position with no positive
		// rating is, including every position when positionStats is null.
		if (pos == PlayerPosition.None || pos == PlayerPosition.DH || pos >= PlayerPosition.Max) return false;
		return GetPositionStat(pos) <= 0;
	}

	//--- equipment
	public sEquipment equipment { get; private set; } = new sEquipment();

	public EquipUnit GetEquip(int slot) { return equipment.GetEquipment(slot); }
	/// <summary>
	/// The type is mapped to a slot; an unknown type gets the throwaway unit from GetEquipment.
	/// </summary>
	public EquipUnit GetEquip(EquipType type) { return equipment.GetEquipment(PlayerEquipData.GetEquipSlot(type)); }
	public List<EquipUnit> GetEquipList()
	{
		var list = new List<EquipUnit>();
		foreach (var e in equipment.equips) if (e.isEquip) list.Add(e);
		return list;
	}

	public void OnEquip(EquipBase equip)
	{
		if (null == equip || null == equip.equipData) return;
		// The slot comes from the item's own data; an out-of-range slot leaves the card unchanged.
		int slot = equip.equipData.GetEquipSlot();
		if (slot < 0 || equipment.count <= slot) return;
		equipment.equips[slot].Set(equip);
		RefreshEquipStatus();
	}

	public void OnEquip(EquipType type, int itemID)
	{
		// An item id of 0 or less unequips the slot. Otherwise a base with unique id 0 is built
		// from the item id.
		if (0 < itemID) OnEquip(new EquipBase(0, itemID)); else OnUnEquip(type);
	}

	public void OnUnEquip(EquipType type)
	{
		int slot = PlayerEquipData.GetEquipSlot(type);
		if (slot < 0 || equipment.count <= slot) return;
		equipment.equips[slot].Reset();
		RefreshEquipStatus();
	}

	/// <summary>
	/// Every equipped slot whose unique id matches takes the new data. The bonus is rebuilt even
	/// when no slot matched.
	/// </summary>
	public void EquipTuning(EquipBase equip)
	{
		if (null == equip) return;
		foreach (var e in equipment.equips)
			if (e.isEquip && e.uniqueID == equip.uniqueID) e.Set(equip);
		RefreshEquipStatus();
	}

	/// <summary>Equipment bonus: each item's stats and tuning, plus the set effects in force.</summary>
	private void RefreshEquipStatus()
	{
		// Sets are rebuilt before the bonus is reapplied from scratch, so set effects follow the
		// current slots and nothing stacks across refreshes.
		equipment.RebuildSets();
		equipStatus.Reset();
		foreach (var e in equipment.equips)
		{
			if (!e.isEquip) continue;
			if (null != e.equipData.addStat) foreach (AddStatData s in e.equipData.addStat) if (s.isValid) s.Apply(equipStatus);
			if (e.isTuning) foreach (AddStatData s in e.equipBase.tuningAddStat.listStat) if (s.isValid) s.Apply(equipStatus);
		}
		foreach (SetEquip set in equipment.setEquips)
			if (set.isEffect && null != set.addStats) foreach (AddStatData s in set.addStats) if (s.isValid) s.Apply(equipStatus);
	}

	public PlayerBase Clone()
	{
		// The memberwise copy shares every reference. The lines below replace the mutable layers
		// with copies, while playerData and positionStats still refer to the source's objects.
		PlayerBase c = (PlayerBase)MemberwiseClone();
		c.limitBreak = limitBreak.Clone();
		c.conditionData = new Condition { origin = conditionData.origin, current = conditionData.current };
		c.equipment = equipment.Clone();
		c.trainingStatus = CopyUnit(trainingStatus);
		c.enchantStatus = CopyUnit(enchantStatus);
		c.equipStatus = CopyUnit(equipStatus);
		c.buffStatus = CopyUnit(buffStatus);
		c.occupyStatus = CopyUnit(occupyStatus);
		c.staffStatus = CopyUnit(staffStatus);
		c.conditionStatus = CopyUnit(conditionStatus);
		c.staffSkillStatus = CopyUnit(staffSkillStatus);
		c.skillStatus = CopyUnit(skillStatus);
		return c;
	}

	private static StatUnit CopyUnit(StatUnit src)
	{
		// The new unit is built from the source's pitch ids, so both units have the same pitch
		// slot layout.
		int[] ids = new int[src.pitchStats.Length];
		for (int i = 0; i < ids.Length; ++i) ids[i] = src.pitchStats[i].pitchID;
		StatUnit u = StatUnit.Build(ids);
		u.CopyTo(src);
		return u;
	}
}

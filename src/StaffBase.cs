using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Runtime card for one owned coaching-staff member. Table fields read through data and fall back
/// to 0 or empty while data is null; exp, stat, skill and enchantDeck are created here so they are
/// never null afterwards.
/// </summary>
public class StaffBase
{
	public StaffBase()
	{
		exp = new StaffExp();
		stat = new StaffStat();
		skill = new StaffSkill();
		enchantDeck = new StaffEnchantDeck();
	}

	public int				uniqueID		{ get; private set; }
	public StaffData		data			{ get; private set; }

	public int				staffID			{get {return data != null ? data.staffID : 0;}}
	public int				staffNO			{get {return data != null ? data.staffNO : 0;}}
	public string			name			{get {return data != null ? data.name : string.Empty;}}
	public int				year			{get {return data != null ? data.year : 0;}}
	public int				teamID			{get {return data != null ? data.teamID : 0;}}
	public int				teamNO			{get {return data != null ? data.teamNO : 0;}}
	public int				position		{get {return data != null ? data.position : 0;}}
	public StaffPosition	enum_position	{get {return (StaffPosition)position;}}
	public int				kind			{get {return data != null ? data.kind : 0;}}
	public int				emblem			{get {return data != null ? data.emblemID : 0;}}
	public string			photo			{get {return data != null ? data.photoPath : string.Empty;}}

	public StaffSkill		skill			{ get; private set; }
	public StaffEnchantDeck	enchantDeck		{ get; private set; }
	public bool				isSkill			{get {return data != null ? data.isSkill : false;}}

	public StaffStat	stat		{ get; private set; }
	public int			statCount	{ get { return stat != null ? stat.GetStatCount() : 0; } }

	public StaffExp		exp				{ get; private set; }

	/// <summary>
	/// StaffEditor 화면에서 미리보기 KVP카드에 표시하고자 하는 EXP수치값
	/// </summary>
	public int	currExp
	{
		// Unlike maxExp, this reads exp without a null check; it relies on the constructor having
		// created exp.
		get { return exp.current; }
		set { exp.current = value; }
	}
	public int	maxExp		{ get { return exp != null ? exp.max : 0; } }

	/// <summary>
	/// 0.0 ~ 1.0f
	/// </summary>
	public float	expAmount	{ get { return exp != null ? exp.expRate : 0f; } }

	/// <summary>
	/// 0 ~ 100%
	/// UI 표시시 사용.
	/// 만렙시 100% 로 표시하도록
	/// </summary>
	public float	expPercent	{ get { return exp != null ? exp.expPercent : 0f; } }

	/// <summary>
	/// 재료 투입시 EXP량
	/// </summary>
	public int		materialExp	{ get { return exp != null ? exp.materialEXP : 0; } }

	/// <summary>
	/// 레벨 MAX 여부
	/// </summary>
	public bool		isMaxExp
	{
		// A zero maxExp (no table row for this grade) with currExp 0 counts as max level.
		get { return maxExp <= currExp ? true : false; }
	}

	/// <summary>
	/// 스탭 등급
	/// </summary>
	public int		grade		{ get; private set; }

	/// <summary>
	/// DB/Go 서버에서 받아온 Lock/Unlock 상태.
	/// 0 : unlock
	/// 1 : lock
	/// </summary>
	public byte		bLock		{ get; set; }

	/// <summary>
	/// 스탭 잠금 상태
	/// </summary>
	public bool		isLock
	{
		// Any non-zero bLock reads as locked; the setter writes only 0 or 1.
		get { return 0 < bLock ? true : false; }
		set { bLock = value ? (byte)1 : (byte)0; }
	}

	/// <summary>
	/// 임시로 대여 받은 선수인지 표시하는 필드 
	/// </summary>
	public bool isRental { get; set; }

	public bool isTraining { get; set; }

	/// <summary>
	/// True when the card is in any roster, not just the selected one.
	/// </summary>
	public bool isEquip		{ get { return IsIncludeToRoster(); } }

	//----------------------------------------------------------------------------------------
	/// <summary>
	/// 선택된 인벤토리에 대한 현재 카드의 팀 편성 포함 여부
	/// Pos / PosP / PosB / PosF 에서 사용중.
	/// </summary>
	public Bit32Flag rosterFlag;
	
	/// <summary>
	/// rosterFlag is a struct field, so these calls change this card's own copy; reading it out
	/// into a local and calling them there would not update the card.
	/// </summary>
	public void OnActiveRoster(int rosterNo)
	{
		rosterFlag.Active(rosterNo);
	}

	public void OnRemoveRoster(int rosterNo)
	{
		rosterFlag.Remove(rosterNo);
	}

	public void OnClearRoster()
	{
		rosterFlag.Clear();
	}

	public bool IsIncludeToRoster()
	{
		return rosterFlag.isActive;
	}

	public bool IsIncludeToRoster(int rosterNo)
	{
		return rosterFlag[rosterNo];
	}
	//----------------------------------------------------------------------------------------

	/// <summary>
	/// 팀 편성에서 스탭의 투수 누적 능력치
	/// DB에서 읽어온 능력치 통계 (2012-2014) 합산
	/// </summary>
	public int	pitcherStat		{ get { return GetTotalStat(PlayerAddStat.P_Stamina, PlayerAddStat.P_Power);} }
	
	/// <summary>
	/// 팀 편섣에서 스탭의 타자 누적 능력치
	/// DB에서 읽어온 능력치 통계 (2012-2014) 합산
	/// </summary>
	public int	batterStat		{ get { return GetTotalStat(PlayerAddStat.B_RContact, PlayerAddStat.B_Eye);} }
	/// <summary>
	/// 팀 편성에서 스탭의 총 능력치
	/// </summary>
	public int	totalStat		{ get { return pitcherStat + batterStat;} }

	/// <summary>
	/// 스탭 업그레이드 조건 : kind(ex. 루키, 스타 등급)
	/// </summary>
	public bool	isUpgradeKind	{ get{ return IsUpgradeKind(); } }

	/// <summary>
	/// 스탭 업그레이드 조건 : grade(ex. ~3성, 4성 등급)
	/// </summary>
	public bool	isUpgradeGrade	{ get{ return IsUpgradeGrade(); } }

	/// <summary>
	/// Merge/Growth/Limit 으로 KVP카드 도감에서 등급 업그레이드를 수행해야 하는지
	/// </summary>
	public bool		isAbleUpgrade	{ get { return isMaxExp && isUpgradeGrade && isUpgradeKind; } }

	/// <summary>
	/// 처음 우편으로 받아서 합류했을때의 기본 대전 등급
	/// </summary>
	public int		DEFAULT_GRADE { get { return StaffExpTBL.GetMinGrade(position, kind); } }

	public int		skillPoint
	{
		get
		{
			// Skill points come from the table row for position, kind and the current grade, so
			// they change whenever SetGrade changes grade.
			StaffSkillData d = StaffSkillTBL.GetData(position, kind, grade);
			return d != null ? d.actionPoint : 0;
		}
	}

	//--------------------------------------------------------------------------------------------
	public static StaffBase BuildCard(int uniqueID, int staffID, int grade)
	{
		// A fresh card has grade 0, so passing a grade of 0 here returns early in SetGrade and
		// leaves exp max and materialExp at their defaults.
		StaffBase card = BuildCard(uniqueID, staffID);
		if(card != null)
		{
			card.SetGrade(grade, false);
		}
		return card;
	}
	
	static StaffBase BuildCard(int uniqueID, int staffID)
	{
		StaffData staff_data = StaffTBL.GetData(staffID);
		// Returns null for an unknown staffID; every caller must check before use.
		if(staff_data != null) return new StaffBase() {data = staff_data, uniqueID = uniqueID};
		return null;
	}

	public static StaffBase BuildCard(int staffID)
	{
		return BuildCard(0, staffID);
	}

	public StaffBase Clone()
	{
		// Rebuilds from the table by staffID, then copies per-card state, so the clone shares
		// StaffData but owns its own skill, stat, exp and deck objects.
		StaffBase card = BuildCard(uniqueID, staffID);
		if(card == null)
		{
			return null;
		}

		for(int i=0; i<skill.maxSlot; ++i)
		{
			StaffSkillUnit s = skill.FindToSlot(i);
			if(s != null)
			{
				card.skill.Add(i, s.tblData.uniqueID);
			}
		}

		// Copies every stat slot from P_Stamina up to, not including, Max, relying on those enum
		// values being contiguous.
		for(PlayerAddStat i=PlayerAddStat.P_Stamina; i<PlayerAddStat.Max; ++i)
		{
			card.stat[i] = stat[i];
		}

		card.enchantDeck.Apply(enchantDeck.UID);

		// exp.Apply must run before currExp is copied, so max and materialExp match the grade.
		card.exp.Apply(data, grade);
		card.currExp	= currExp;
		card.isLock		= isLock;
		card.isTraining = isTraining;
		
		// Its grade is still 0 here, so this call stores the grade and runs exp.Apply once more
		// unless grade is 0.
		card.SetGrade(grade, false);
		
		return card;
	}

	public void SetData(int staffID)
	{
		StaffData staff_data = StaffTBL.GetData(staffID);
		if(staff_data == null) return;
		SetData(staff_data);
	}

	public void SetData(StaffData data)
	{
		this.data = data;
	}

	/// <summary>
	/// Only reloads exp limits when the grade changes, unless force is set; Change forces it
	/// because data changed while grade may not have.
	/// </summary>
	public void SetGrade(int grade, bool force = false)
	{
		if(!force && this.grade == grade) return;

		this.grade = grade;

		exp.Apply(data, this.grade);
	}

	public void Change(int staffID, int grade)
	{
		StaffData staff_data = StaffTBL.GetData(staffID);
		if(staff_data == null) return;

		data = staff_data;

		SetGrade(grade, true);
	}

	public int Switch()
	{
		StaffSwitchData switch_data = StaffSwitchTBL.GetData(enum_position, kind);
		// Throws when there is no switch row for this position and kind, since the result is used
		// unchecked.
		return switch_data.changeKind;
	}

	public StaffBase GetSwtichStaffBase()
	{
		Dictionary<int, StaffData> lst = StaffTBL.GetStaffDataList();

		foreach(KeyValuePair<int, StaffData> kvp in lst)
		{
			// Switch() is evaluated again for every entry; the first table entry with the same
			// staffNO, teamID, position and switched kind wins.
			if(kvp.Value.staffNO == staffNO && kvp.Value.teamID == teamID && kvp.Value.position == position && kvp.Value.kind == Switch())
			{
				StaffBase cloneCard = Clone();
				// The clone keeps its grade and exp limits from the old data; SetData does not run
				// exp.Apply.
				cloneCard.SetData(kvp.Value.staffID);
				return cloneCard;
			}
		}
		return null;
	}

	int GetTotalStat(PlayerAddStat startType, PlayerAddStat endType)
	{
		// Sums the inclusive enum range startType..endType. Head staff add the enchant deck value
		// once per stat in the range instead of their own stats, e.g. a 4-stat range with deck
		// value 5 gives 20.
		int iStatValue = 0;

		if(enum_position != StaffPosition.Head)
		{
			for( PlayerAddStat i=startType; i<=endType; ++i )
			{
				iStatValue += stat[i];
			}
		}
		else
		{
			for( PlayerAddStat i=startType; i<=endType; ++i )
			{
				iStatValue += enchantDeck.value;
			}
		}

		return iStatValue;
	}

	bool IsUpgradeKind()
	{
		StaffKindDefineData kindDefineData = StaffKindDefineTBL.GetData(position, kind);
		if(kindDefineData != null)
		{
			return kindDefineData.isUpgrade;
		}
		return false;
	}

	bool IsUpgradeGrade()
	{
		int maxGrade	= (int)StaffDefineTBL.GetData(StaffDefine.Staff_GradeUp_Max);
		// Upgradeable while grade is at or below the table maximum, including equal to it.
		return grade <= maxGrade ? true : false;
	}
}

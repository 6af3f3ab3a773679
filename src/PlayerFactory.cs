/*
 * Builds and adjusts the stat data of baseball player cards. AddStatData holds one bonus as a type
 * and a value, maps PlayerAddStat onto the coarser AddStatType, and applies itself either to a raw
 * 14-entry stat array or to a StatUnit, where one AddStatType can spread over several stats.
 * EquipUnit wraps an EquipBase and an ItemUnitEx that are set and cleared together, and SetEquip
 * exposes the accumulated bonuses of an equipment set. StatUnit keeps 14 general stats plus 8
 * per-pitch records: the four pitching stats are written into every pitch slot, read back as an
 * integer average over valid slots, and every change fires onRefresh. PlayerFactory looks a player
 * up by ID and layers card fields such as enchant, condition and position onto the new PlayerBase.
 */
using System.Collections.Generic;
using UnityEngine;
using System;



///////////////////////////////////////////////////////////////////////////////////////////
//! @brief  능력치 부가
///////////////////////////////////////////////////////////////////////////////////////////
public class AddStatData
{
    //! 능력치 타입
    public AddStatType statType;
    //! 능력치 값
    public int statValue;
    //------------------------------------------------------------------------------
    /*
    \brief 생성자
    \param type - PlayerAddStat
    \param value - 값
    */
    //------------------------------------------------------------------------------
    public AddStatData(PlayerAddStat type, int value)
    {
        // Left and right contact both collapse to B_Contact, so the side is lost here and applying
        // the bonus later raises both contacts; a type the switch doesn't map becomes
        // AddStatType.None.
        statType = ConvertToPlayerAddStat(type);
        statValue = value;
    }
    //------------------------------------------------------------------------------
    /*
    \brief 생성자
    \param type - AddStatType
    \param value - 값
    */
    //------------------------------------------------------------------------------
    public AddStatData(AddStatType type, int value)
    {
        statType = type;
        statValue = value;
    }
    //------------------------------------------------------------------------------
    //! 유효여부
    public bool isValid { get { return 0 < (int)statType && 0 < statValue; } }
    //------------------------------------------------------------------------------
    /*
    \brief PlayerAddStat 를 AddStatType 으로 변환한다.
    \param type - PlayerAddStat
    \return AddStatType
    */
    //------------------------------------------------------------------------------
    public static AddStatType ConvertToPlayerAddStat(PlayerAddStat type)
    {
        // Most entries keep their name, but batter speed, defense and throw become the shared C_
        // types and B_Eye becomes B_BattingEye. The AllStat types have no PlayerAddStat source, so
        // they can only be made through the AddStatType constructor.
        switch(type)
        {
        case PlayerAddStat.B_LContact: ///< 좌,우
        case PlayerAddStat.B_RContact:
            return AddStatType.B_Contact;
        case PlayerAddStat.B_Power:
            return AddStatType.B_Power;
        case PlayerAddStat.B_Eye:
            return AddStatType.B_BattingEye;
        case PlayerAddStat.B_Speed:
            return AddStatType.C_Speed;
        case PlayerAddStat.B_Defense:
            return AddStatType.C_Defense;
        case PlayerAddStat.B_Throw:
            return AddStatType.C_Throw;
        case PlayerAddStat.P_Control:
            return AddStatType.P_Control;
        case PlayerAddStat.P_Movement:
            return AddStatType.P_Movement;
        case PlayerAddStat.P_Power:
            return AddStatType.P_Power;
        case PlayerAddStat.P_Speed:
            return AddStatType.P_Speed;
        case PlayerAddStat.P_Stamina:
            return AddStatType.P_Stamina;
        case PlayerAddStat.P_Spirits:
            return AddStatType.P_Spirits;
        case PlayerAddStat.P_Recovery:
            return AddStatType.P_Recovery;
        }

        // Reached for any PlayerAddStat without a case above; the caller gets None instead of an
        // error.
        return AddStatType.None;
    }
    //------------------------------------------------------------------------------
    /*
    \brief 능력치 부가
    \param addStat - AddStatData
    \return true - 성공
    */
    //------------------------------------------------------------------------------
    public bool Add(AddStatData addStat)
    {
        // This instance's own validity is checked before the argument, so an invalid receiver logs
        // and fails even when addStat is null.
        if(false == isValid)
        {
            Debug.LogErrorFormat("[AddStat] {0}.{1} isn't valid", statType.ToString(), statValue);
            return false;
        }

        if(null == addStat)
        {
            Debug.LogError("[AddStat] Add is failed");
            return false;
        }

        // Merging works only between equal types: B_Power +3 merged with B_Power +2 leaves this at
        // B_Power +5. The argument's value is added as it is, without its own isValid check.
        if(addStat.statType == statType)
        {
            statValue += addStat.statValue;
            return true;
        }

        // A type mismatch leaves statValue unchanged and reports failure.
        Debug.LogErrorFormat("[AddStat] {0},{1} is error", statType.ToString(), statValue);
        return false;
    }
    //------------------------------------------------------------------------------
    /*
    \brief 능력치 부가
      \param addStat - 선수 능력치 데이터(몇개만 가진거임. 피칭능력 합계 없음. 선수는 len이 11)
        int[0] - 스테미나
        int[1] - 회복력
        int[2] - 정신력
        int[3] - 제구력
        int[4] - 구질
        int[5] - 구위
        int[6] - 체력
        int[7] - 좌 컨택
        int[8] - 우 컨택
        int[9] - 선수 파워
        int[10] - 송구력
        int[11] - 발
        int[12] - 수비력
        int[13] - 선구안
    \return true - 성공
    */
    //------------------------------------------------------------------------------
    public bool ApplyToPlayer(ref int[] addStat)
    {
        if(false == isValid)
        {
            Debug.LogErrorFormat("[AddStat] {0}.{1} isn't valid", statType.ToString(), statValue);
            return false;
        }
        
        // The array must have exactly 14 entries, in the same index layout as StatUnit.stats; any
        // other length is rejected before anything is added.
        if(null == addStat || 14 != addStat.Length)
        {
            Debug.LogError("[AddStat] apply is failed");
            return false;
        }

        // Each single type raises one index, except B_Contact, which raises both contact slots:
        // with [7]=50, [8]=48 and B_Contact +2 the result is 52 and 50. Changes are made in place
        // on the caller's array.
        switch(statType)
        {
        case AddStatType.B_Contact:  addStat[7] += statValue; addStat[8] += statValue; return true; ///< 좌,우
        case AddStatType.B_Power:    addStat[9] += statValue;  return true;
        case AddStatType.B_BattingEye: addStat[13] += statValue;  return true;
        case AddStatType.C_Speed:    addStat[11] += statValue;  return true;
        case AddStatType.C_Defense:  addStat[12] += statValue;  return true;
        case AddStatType.C_Throw:    addStat[10] += statValue;  return true;
        case AddStatType.P_Control:  addStat[3] += statValue;  return true;
        case AddStatType.P_Movement: addStat[5] += statValue;  return true;
        case AddStatType.P_Power:    addStat[6] += statValue;  return true;
        case AddStatType.P_Speed:    addStat[4] += statValue;  return true;
        case AddStatType.P_Stamina:   addStat[0] += statValue;  return true;
        case AddStatType.P_Spirits:  addStat[2] += statValue;  return true;
        case AddStatType.P_Recovery: addStat[1] += statValue;  return true;
        
        // Raises every batting index, 7 through 13.
        case AddStatType.B_AllStat:
            addStat[ 7] += statValue; ///< 좌,우 컨택
            addStat[ 8] += statValue; ///< 좌,우 컨택
            addStat[ 9] += statValue; ///< 파워
            addStat[13] += statValue; ///< 눈
            addStat[11] += statValue; ///< 발
            addStat[12] += statValue; ///< 수비
            addStat[10] += statValue; ///< 송구
            return true;

        // Raises the pitching indices 1 through 6; stamina at index 0 is left alone.
        case AddStatType.P_AllStat:
            addStat[ 3] += statValue; ///< 제구
            addStat[ 5] += statValue; ///< 구위
            addStat[ 6] += statValue; ///< 체력
            addStat[ 4] += statValue; ///< 구질
            addStat[ 2] += statValue; ///< 정신력
            addStat[ 1] += statValue; ///< 회복력
            return true;

        // Combines the batting and pitching sets, so indices 1 through 13 rise and index 0 stays
        // as it was.
        case AddStatType.C_AllStat:
            addStat[ 7] += statValue; ///< 좌,우 컨택
            addStat[ 8] += statValue; ///< 좌,우 컨택
            addStat[ 9] += statValue; ///< 파워
            addStat[13] += statValue; ///< 눈
            addStat[11] += statValue; ///< 발
            addStat[12] += statValue; ///< 수비
            addStat[10] += statValue; ///< 송구
            addStat[ 3] += statValue; ///< 제구
            addStat[ 5] += statValue; ///< 구위
            addStat[ 6] += statValue; ///< 체력
            addStat[ 4] += statValue; ///< 구질
            addStat[ 2] += statValue; ///< 정신력
            addStat[ 1] += statValue; ///< 회복력
            return true;
        }

        // Reached for a valid type with no case above; nothing is added.
        Debug.LogErrorFormat("[AddStat] {0},{1} is error", statType.ToString(), statValue);
        return false;
    }
    //------------------------------------------------------------------------------
    /*
    \brief 능력치 부가
    \param stat - 선수 능력치 데이터
    \return true - 성공
    */
    //------------------------------------------------------------------------------
    public bool Apply(StatUnit stat)
    {
        // The same checks as ApplyToPlayer, but the target is a StatUnit and its stats are changed
        // through StatUnit.Add.
        if(false == isValid)
        {
            Debug.LogErrorFormat("[AddStat] {0}.{1} isn't valid", statType.ToString(), statValue);
            return false;
        }
     
        if(null == stat)
        {
            Debug.LogError("[AddStat] apply is failed");
            return false;
        }

        // Each AddStatType is turned back into PlayerAddStat values. For the four pitching types
        // StatUnit.Add spreads the value over every pitch slot, and each Add call fires onRefresh,
        // so one AllStat bonus triggers many refresh callbacks.
        switch(statType)
        {
        case AddStatType.B_Contact:  stat.Add(PlayerAddStat.B_LContact, statValue); stat.Add(PlayerAddStat.B_RContact, statValue); return true; ///< 좌,우
        case AddStatType.B_Power:    stat.Add(PlayerAddStat.B_Power, statValue);  return true;
        case AddStatType.B_BattingEye: stat.Add(PlayerAddStat.B_Eye, statValue);  return true;
        case AddStatType.C_Speed:    stat.Add(PlayerAddStat.B_Speed, statValue);  return true;
        case AddStatType.C_Defense:  stat.Add(PlayerAddStat.B_Defense, statValue);  return true;
        case AddStatType.C_Throw:    stat.Add(PlayerAddStat.B_Throw, statValue);  return true;
        case AddStatType.P_Control:  stat.Add(PlayerAddStat.P_Control, statValue);  return true;
        case AddStatType.P_Movement: stat.Add(PlayerAddStat.P_Movement, statValue);  return true;
        case AddStatType.P_Power:    stat.Add(PlayerAddStat.P_Power, statValue);  return true;
        case AddStatType.P_Speed:    stat.Add(PlayerAddStat.P_Speed, statValue);  return true;
        case AddStatType.P_Stamina:   stat.Add(PlayerAddStat.P_Stamina, statValue);  return true;
        case AddStatType.P_Spirits:  stat.Add(PlayerAddStat.P_Spirits, statValue);  return true;
        case AddStatType.P_Recovery: stat.Add(PlayerAddStat.P_Recovery, statValue);  return true;
        
        case AddStatType.B_AllStat:
            stat.Add(PlayerAddStat.B_LContact, statValue); ///< 좌,우 컨택
            stat.Add(PlayerAddStat.B_RContact, statValue); ///< 좌,우 컨택
            stat.Add(PlayerAddStat.B_Power, statValue); ///< 파워
            stat.Add(PlayerAddStat.B_Eye, statValue); ///< 눈
            stat.Add(PlayerAddStat.B_Speed, statValue); ///< 발
            stat.Add(PlayerAddStat.B_Defense, statValue); ///< 수비
            stat.Add(PlayerAddStat.B_Throw, statValue); ///< 송구
            return true;

        // As in ApplyToPlayer, P_AllStat does not touch P_Stamina.
        case AddStatType.P_AllStat:
            stat.Add(PlayerAddStat.P_Control, statValue); ///< 제구
            stat.Add(PlayerAddStat.P_Movement, statValue); ///< 구위
            stat.Add(PlayerAddStat.P_Power, statValue); ///< 체력
            stat.Add(PlayerAddStat.P_Speed, statValue); ///< 구질
            stat.Add(PlayerAddStat.P_Spirits, statValue); ///< 정신력
            stat.Add(PlayerAddStat.P_Recovery, statValue); ///< 회복력
            return true;

        case AddStatType.C_AllStat:
            stat.Add(PlayerAddStat.B_LContact, statValue); ///< 좌,우 컨택
            stat.Add(PlayerAddStat.B_RContact, statValue); ///< 좌,우 컨택
            stat.Add(PlayerAddStat.B_Power, statValue); ///< 파워
            stat.Add(PlayerAddStat.B_Eye, statValue); ///< 눈
            stat.Add(PlayerAddStat.B_Speed, statValue); ///< 발
            stat.Add(PlayerAddStat.B_Defense, statValue); ///< 수비
            stat.Add(PlayerAddStat.B_Throw, statValue); ///< 송구

            stat.Add(PlayerAddStat.P_Control, statValue); ///< 제구
            stat.Add(PlayerAddStat.P_Movement, statValue); ///< 구위
            stat.Add(PlayerAddStat.P_Power, statValue); ///< 체력
            stat.Add(PlayerAddStat.P_Speed, statValue); ///< 구질
            stat.Add(PlayerAddStat.P_Spirits, statValue); ///< 정신력
            stat.Add(PlayerAddStat.P_Recovery, statValue); ///< 회복력
            return true;
        }

        Debug.LogErrorFormat("[AddStat] {0},{1} is error", statType.ToString(), statValue);
        return false;
    }
    //------------------------------------------------------------------------------
    public override string ToString()
    {
        // A valid bonus prints as, for example, "[B_Power] +5"; an invalid one prints as "-".
        return isValid ? string.Format("[{0}] +{1}", statType.ToString(), statValue) : "-";        
    }
}

///////////////////////////////////////////////////////////////////////////////////////////
//! 장비 정보
///////////////////////////////////////////////////////////////////////////////////////////
public class EquipUnit
{
    //------------------------------------------------------------------------------
    //! 생성자
    public EquipUnit() { Reset(); }
    //------------------------------------------------------------------------------
    //! 장비
    public EquipBase equipBase { get; private set; }
    //------------------------------------------------------------------------------
    //! 유효여부
    public bool isValid { get { return null != equipBase; } }
    //------------------------------------------------------------------------------
    //! 튜닝 여부
    public bool isTuning { get { return isValid ? equipBase.isTuning : false; } }
    //------------------------------------------------------------------------------
    //! 고유ID
    public int  uniqueID { get { return isValid ? equipBase.uniqueID : 0; } }
    //------------------------------------------------------------------------------
    //! 장비ID
    public int  equipID { get { return isValid ? equipBase.equipData.uniqueID : 0; } }
    //------------------------------------------------------------------------------
    //! 장비 데이터
    public PlayerEquipData equipData { get { return isValid ? equipBase.equipData : null; } }
    //------------------------------------------------------------------------------
    //! 아이템 유닛
    public ItemUnitEx itemUnit { get; private set; }
    //------------------------------------------------------------------------------
    //! 세트ID
	public int setID { get { return isValid ? equipBase.setID : 0; } }
    //------------------------------------------------------------------------------
    //! 아이템ID
	public int itemID { get { return isValid ? equipBase.itemID : 0; } }
    //------------------------------------------------------------------------------
    //! 장착 여부
    public bool isEquip { get { return isValid; } }
    //------------------------------------------------------------------------------
    //! 세트 장비 여부
    public bool isSetEquip { get { return isValid ? equipBase.isSetEquip : false; } }
    //------------------------------------------------------------------------------
    //! 제거
    public void OnDestroy() { Reset(); }
    //------------------------------------------------------------------------------
    /*
    \brief 복사
    \return EquipUnit
    */
    //------------------------------------------------------------------------------
    public EquipUnit Clone()
    {
        // equipBase is assigned directly rather than copied, while itemUnit goes through
        // ItemUnitEx.Clone and stays null when the source has none.
        EquipUnit clone = new EquipUnit();
        clone.equipBase = equipBase;
        if(null != itemUnit)
            clone.itemUnit = itemUnit.Clone();

        return clone;
    }
    //------------------------------------------------------------------------------
    /*
    \brief 설정
    \param itemID - 아이템ID
    \param equipID - 장비ID
    */
    //------------------------------------------------------------------------------
    public void Set(int itemID, int equipID)
    {
        // An equipment ID of zero or below clears the unit instead of looking anything up.
        if(0 < equipID)
        {
            // When the table has no entry the lookup result goes on to the other overload, which
            // then resets.
            PlayerEquipData equipData = EquipListTBL.GetData(equipID);
            Set(itemID, equipData);
            return;
        }

        Reset();
    }
    //------------------------------------------------------------------------------
    /*
    \brief 설정
    \param itemID - 아이템ID
    \param equipID - 장비 데이터
    */
    //------------------------------------------------------------------------------
    public void Set(int itemID, PlayerEquipData equipData)
    {
        // equipData only decides whether to set or reset; its contents aren't stored, and the
        // EquipBase is built from itemID alone.
        if(null != equipData)
        {
            // No unique ID is given here, so the equipment is built with uniqueID 0.
            equipBase = new EquipBase(0, itemID);
            itemUnit = new ItemUnitEx(itemID, 1);
            return;
        }

        Reset();
    }
    //------------------------------------------------------------------------------
    /*
    \brief 설정
    \param equipBase - 장비 아이템 정보
    */
    //------------------------------------------------------------------------------
    public void Set(EquipBase equipBase)
    {
        // The caller's EquipBase is stored as it is, and the item unit is derived from its itemID,
        // so the two always describe the same item.
        if(null != equipBase)
        {
            this.equipBase = equipBase;
            itemUnit = new ItemUnitEx(equipBase.itemID, 1);
            return;
        }

        Reset();
    }
    //------------------------------------------------------------------------------
    //! 초기화
    public void Reset()
    {
        // With equipBase null, isValid turns false and every derived getter falls back to 0, false
        // or null.
        equipBase = null;
        itemUnit = null;
    }
}

///////////////////////////////////////////////////////////////////////////////////////////
//! @brief 장비 세트 적용 정보
///////////////////////////////////////////////////////////////////////////////////////////
public class SetEquip
{
    //------------------------------------------------------------------------------
    /*
    \brief 생성자
    \param _setID - 세트ID
    \param setUnitData - 세트 유닛 정보
    */
    //------------------------------------------------------------------------------
    public SetEquip(int _setID, EquipSetUnit setUnitData)
    {
        // No null check is made; a null setUnitData leaves isValid and isEffect false and addStats
        // null.
        setID = _setID;
        this.setUnitData = setUnitData;
    }
    //------------------------------------------------------------------------------
    //! 장비 유닛 정보
    public EquipSetUnit setUnitData { get; private set; }
    //------------------------------------------------------------------------------
    //! 세트ID
    public int  setID { get; private set; }
    //------------------------------------------------------------------------------
    //! 효과여부
    public bool isEffect { get { return null != setUnitData ? setUnitData.isEffect : false; } }
    //------------------------------------------------------------------------------
    //! 유효 여부
    public bool isValid { get { return null != setUnitData; } }
    //------------------------------------------------------------------------------
    //! 능력치 정보
    public List<AddStatData> addStats { get { return isValid ? setUnitData.accAddStats : null; } }
};

///////////////////////////////////////////////////////////////////////////////////////////
//! 선수카드 능력치
///////////////////////////////////////////////////////////////////////////////////////////
public class StatUnit
{
    //------------------------------------------------------------------------------
    //! 스텟
    /*
        int[0] - 스테미나
        int[1] - 회복력
        int[2] - 정신력
        int[3] - 제구력
        int[4] - 구질
        int[5] - 구위
        int[6] - 체력
        int[7] - 좌 컨택
        int[8] - 우 컨택
        int[9] - 선수 파워
        int[10] - 송구력
        int[11] - 발
        int[12] - 수비력
        int[13] - 선구안
    */ 
    public int[] stats;
    /// <summary>
    /// Build fills this with 8 records, one per pitch slot, indexed by the numeric value of
    /// PitchType.
    /// </summary>
    public PlayerPitchStat[] pitchStats;

    /// <summary>
    /// Invoked after every change made through Set, Add, CopyTo and Reset, including each per-slot
    /// change inside a fan-out.
    /// </summary>
    public System.Action onRefresh;
    //------------------------------------------------------------------------------
    //! 복사
    public void CopyTo(StatUnit statUnit)
    {          
        // Copies from the argument into this instance. Only indices present in both arrays are
        // copied, so a shorter target keeps just its own length and extra source entries are
        // dropped.
        for(int i = 0; i < statUnit.stats.Length; ++i)
        {
            if(i < stats.Length)
                stats[i] = statUnit.stats[i];
        }

        for(int i = 0; i < statUnit.pitchStats.Length; ++i)
        {
            if(i < pitchStats.Length)
            {
                // Every pitch record in this instance must already exist; the pitch ID is copied,
                // then the per-pitch values up to the shorter of the two arrays.
                pitchStats[i].pitchID = statUnit.pitchStats[i].pitchID;
                for(int j = 0; j < statUnit.pitchStats[i].pitchStat.Length; ++j)
                {
                    if(j < pitchStats[i].pitchStat.Length)
                        pitchStats[i].pitchStat[j] = statUnit.pitchStats[i].pitchStat[j];
                }
            }
        }

        // A single refresh is fired after the whole copy.
        OnRefresh();
    }
    //------------------------------------------------------------------------------
    //! 초기화
    public void Reset()
    {
        // 0 으로 초기화 처리
        for(int i = 0; i < stats.Length; ++i)
            stats[i] = 0;

        // Each pitch record clears itself through its own Reset, and the general stats were zeroed
        // just before.
        for(int i = 0; i < pitchStats.Length; ++i)
            pitchStats[i].Reset();

        // Listeners see the zeroed state only once, after both arrays are cleared.
        OnRefresh();
    }
    //------------------------------------------------------------------------------
    /*
    \brief 설정
    \param type - 센텟 타입
    \param value - 값
    */
    //------------------------------------------------------------------------------
    public void Set(PlayerAddStat type, int value)
    {
        // The four pitching stats live in the pitch records, so setting one writes the same value
        // into every slot from Pitch1 up to numeric value 7; stats[] holds no copy of them.
        if(IsPitchingStat(type))
        {
            // 구질별 능력치 값 부가
            for(PitchType i = PitchType.Pitch1; (int)i < 8; ++i)
                Set(i, type, value);
        }
        else
        {
            // The enum's numeric value is used as the index, so type must be below stats.Length;
            // unlike Add, there is no range check here.
            stats[(int)type] = value;
        }

        OnRefresh();
    }
    //------------------------------------------------------------------------------
    /*
    \brief 설정
    \param value - 값
    */
    //------------------------------------------------------------------------------
    public void Set(PitchType pitchType, PlayerAddStat type, int value)
    {
        // Only the four pitching types have a field; any other type changes nothing but still
        // fires onRefresh. pitchType must be a valid index into pitchStats.
        switch(type)
        {
        case PlayerAddStat.P_Control: pitchStats[(int)pitchType].control = value; break;
        case PlayerAddStat.P_Speed: pitchStats[(int)pitchType].speed = value; break;
        case PlayerAddStat.P_Movement: pitchStats[(int)pitchType].move = value; break;
        case PlayerAddStat.P_Power: pitchStats[(int)pitchType].power = value; break;
        }

        OnRefresh();
    }
    //------------------------------------------------------------------------------
    /*
    \brief 설정
    \param value - 값
    */
    //------------------------------------------------------------------------------
    public void Set(int value)
    {
        // Walks numeric values 0 to 13 as PlayerAddStat, so any pitching stats among them fan out
        // to every pitch slot and each call refreshes.
        for(int i = 0; i < 14; ++i)
            Set((PlayerAddStat)i, value);
    }
    //------------------------------------------------------------------------------
    /*
    \brief 추가
    \param type - 센텟 타입
    \param value - 값
    */
    //------------------------------------------------------------------------------
    public void Add(PlayerAddStat type, int value)
    {
        // Types at or beyond the stats length are ignored silently; this bound uses stats.Length
        // even for the pitching types.
        if (stats.Length <= (int)type)
            return;

        // Like Set, a pitching bonus is added to every pitch slot rather than to stats[].
        if(IsPitchingStat(type))
        {
            // 구질별 능력치 값 부가
            for(PitchType i = PitchType.Pitch1; (int)i < 8; ++i)
                Add(i, type, value);
        }
        else
        {
            stats[(int)type] += value;
        }

        OnRefresh();
    }
    //------------------------------------------------------------------------------
    /*
    \brief 추가
    \param type - 센텟 타입
    \param value - 값
    */
    //------------------------------------------------------------------------------
    public void Add(PitchType pitchType, PlayerAddStat type, int value)
    {
        switch(type)
        {
        // The current value is read through Get, which returns 0 for an invalid slot, so on such a
        // slot the field becomes just value: a stored control of 30 with +5 ends up as 5, not 35.
        case PlayerAddStat.P_Control: pitchStats[(int)pitchType].control = Get(pitchType, type) + value; break;
        case PlayerAddStat.P_Speed: pitchStats[(int)pitchType].speed = Get(pitchType, type) + value; break;
        case PlayerAddStat.P_Movement: pitchStats[(int)pitchType].move = Get(pitchType, type) + value; break;
        case PlayerAddStat.P_Power: pitchStats[(int)pitchType].power = Get(pitchType, type) + value; break;
        }

        OnRefresh();
    }
    //------------------------------------------------------------------------------
    /*
    \brief 추가
    \param value - 값
    */
    //------------------------------------------------------------------------------
    public void Add(int value)
    {
        // Adds the same amount to each of the numeric types 0 to 13, fanning pitching stats out as
        // Add does.
        for(int i = 0; i < 14; ++i)
            Add((PlayerAddStat)i, value);
    }
    //------------------------------------------------------------------------------
    /*
    \brief 능력치 값을 얻는다.
    \param type - 능력치 타입
    \return 능력치 값
    */
    //------------------------------------------------------------------------------
    public int Get(PlayerAddStat type)
    {
        // Returns -1 for a type beyond the stats range. A pitching type is answered from the pitch
        // records as an average, not from stats[].
        if(stats.Length <= (int)type)
            return -1;
            
        return IsPitchingStat(type) ? GetPitchStat(type) : stats[(int)type];
    }
    //------------------------------------------------------------------------------
    /*
    \brief 능력치 값을 얻는다.
    \param type - 구종별 능력치 타입
    \return 능력치 값
    */
    //------------------------------------------------------------------------------
    public int Get(PitchType pitchType)
    {
        // Out of range gives -1 and an invalid slot gives 0; otherwise the slot's own average is
        // returned.
        if(pitchStats.Length <= (int)pitchType)
            return -1;

        return pitchStats[(int)pitchType].isValid ? pitchStats[(int)pitchType].average : 0;
    }
    //------------------------------------------------------------------------------
    /*
    \brief 능력치 값을 얻는다.
    \param type - 능력치 타입
    \return 능력치 값
    */
    //------------------------------------------------------------------------------
    public int Get(PitchType pitchType, PlayerAddStat type)
    {
        // Both an out-of-range index and an invalid slot give 0 here, unlike the -1 from the other
        // Get overloads.
        if(pitchStats.Length <= (int)pitchType)
            return 0;

        if(false == pitchStats[(int)pitchType].isValid)
            return 0;

        switch(type)
        {
        case PlayerAddStat.P_Control: return pitchStats[(int)pitchType].control;
        case PlayerAddStat.P_Speed: return pitchStats[(int)pitchType].speed;
        case PlayerAddStat.P_Movement: return pitchStats[(int)pitchType].move;
        case PlayerAddStat.P_Power: return pitchStats[(int)pitchType].power;
        }

        return 0;
    }
    //------------------------------------------------------------------------------
    /*
    \brief 피칭 능력치 검사
    \param 투수 능력치 타입
    \return true - 피칭 능력치
    */
    //------------------------------------------------------------------------------
    bool IsPitchingStat(PlayerAddStat type)
    {
        // These four types are the ones kept per pitch; every other type is stored in stats[].
        switch(type)
        {
        case PlayerAddStat.P_Control:
        case PlayerAddStat.P_Speed:
        case PlayerAddStat.P_Movement:
        case PlayerAddStat.P_Power:
            return true;
        }
        return false;
    }
    //------------------------------------------------------------------------------
    /*
    \brief 피칭 능력치를 얻는다
    \param 투수 능력치 타입
    \return 피칭 능력치
    */
    //------------------------------------------------------------------------------
    int GetPitchStat(PlayerAddStat type)
    {
        // Sums the stat over valid slots only and divides with integer division: controls 50, 61
        // and 0 in three valid slots give 111 / 3 = 37. When no slot is valid the sum is 0 and the
        // guard returns 0, so count is never used as a zero divisor.
        int pitchStat = 0;
        int count = 0;
        for(int i = 0; i < pitchStats.Length; ++i)
        {
            if(false == pitchStats[i].isValid)
                continue;

            pitchStat += Get((PitchType)i, type);
            count++;
        }

        return 0 == pitchStat ? 0 : pitchStat / count;
    }
    //------------------------------------------------------------------------------
    void OnRefresh() { if(null != onRefresh) onRefresh(); }
    //------------------------------------------------------------------------------
    /*
    \brief 빌드
    \return StatUnit
    */
    //------------------------------------------------------------------------------
    public static StatUnit Build(PlayerData playerData)
    {
        // A null player gives a null StatUnit rather than an empty one.
        if(null == playerData)
            return null;

        StatUnit stat = new StatUnit();
        // All 14 general stats start at zero; Build fills no stat values.
        stat.stats = new int[14];
        stat.pitchStats = new PlayerPitchStat[8];
        for(int i = 0; i < stat.pitchStats.Length; ++i)
        {
            stat.pitchStats[i] = new PlayerPitchStat();
            // Only the pitch IDs are copied from the player's first 8 pitch records, so
            // playerData.pitchStat needs at least 8 entries. The values start as a fresh
            // PlayerPitchStat leaves them.
            stat.pitchStats[i].pitchID = playerData.pitchStat[i].pitchID;
        }
        return stat;
    }
    //------------------------------------------------------------------------------
    /*
    \brief 빌드
    \return StatUnit
    */
    //------------------------------------------------------------------------------
    public static StatUnit Build(int[] pitchIDs)
    {
        // Anything other than exactly 8 pitch IDs, including null or empty, yields null.
        if(null == pitchIDs || 0 >= pitchIDs.Length)
            return null;

        if(8 != pitchIDs.Length)
            return null;

        StatUnit stat = new StatUnit();
        stat.stats = new int[14];
        stat.pitchStats = new PlayerPitchStat[8];
        for(int i = 0; i < stat.pitchStats.Length; ++i)
        {
            stat.pitchStats[i] = new PlayerPitchStat();
            stat.pitchStats[i].pitchID = pitchIDs[i];
        }
        return stat;
    }
    //------------------------------------------------------------------------------
}

///////////////////////////////////////////////////////////////////////////////////////////
//! 선수 카드 정보 Factory
///////////////////////////////////////////////////////////////////////////////////////////
public class PlayerFactory
{
    //------------------------------------------------------------------------------
    /*
    \brief 일반 선수 빌드
    \param playerID - 선수ID
    \return PlayerBase
    */
    //------------------------------------------------------------------------------
    public static PlayerBase BuildNewCard(int uniqueID, int playerID)
    {
        // An unknown player ID gives null, and every overload below passes that null on.
        PlayerData playerData = PlayerTBL.GetData(playerID);
        if( null == playerData)
            return null;

        return new PlayerBase(uniqueID, playerData);
    }
    //------------------------------------------------------------------------------
    /*
    \brief 일반 선수 빌드
    \param playerID - 선수ID
    \return PlayerBase
    */
    //------------------------------------------------------------------------------
    public static PlayerBase BuildNewCard(int playerID)
    {
        // The player ID doubles as the unique ID, so cards built this way aren't told apart by
        // uniqueID.
        return BuildNewCard(playerID, playerID);
    }
    //------------------------------------------------------------------------------
    /*
    \brief 일반 선수 빌드
    \param playerID - 선수ID
    \param enchant - 강화
    \return PlayerBase
    */
    //------------------------------------------------------------------------------
    public static PlayerBase BuildNewCard(int playerID, int enchant, byte breakValue, int exp = 0)
    {
        // Goes through the one-argument overload, so uniqueID equals playerID here as well.
        PlayerBase playerBase = BuildNewCard(playerID);
        if(null != playerBase)
        {
            playerBase.playerEnchant = enchant;
            playerBase.breakValue = breakValue;
            playerBase.trainingEXP = exp;
        }
        return playerBase;
    }
    //------------------------------------------------------------------------------
    /*
    \brief 일반 선수 빌드
    \param playerID - 선수ID
    \param enchant - 강화
    \param trainingPoint - 훈련포인트( 훈련스킬 가지수 )
    \param recharter - 계약기간 남은 횟수
    \param condition - 컨디션
    \param staminaValue - 스테미나 값
    \param exp - 경험치
    \param bLock - 잠금여부
    \return PlayerBase
    */
    //------------------------------------------------------------------------------
    public static PlayerBase BuildNewCard(int uniqueID, int playerID, int enchant, int trainingPoint, int recharter, ConditionState condition, float staminaValue, int exp, byte bLock, 
                                          int skillUID, long playerPrice, byte btRecharterAble, byte breakValue)
    {
        // The only overload that takes an explicit unique ID; the remaining fields are set on the
        // card after it is built.
        PlayerBase playerBase = BuildNewCard(uniqueID, playerID);
        if(null != playerBase)
        {
            playerBase.playerEnchant = enchant;
            playerBase.breakValue = breakValue;
            playerBase.trainingEXP = exp;
            playerBase.trainingPoint = trainingPoint;
            playerBase.remainRecharter = recharter;
            // The raw byte is passed on as it is, for PlayerBase to interpret as rental state.
            playerBase.SetRentalState(btRecharterAble);
            playerBase.condition = condition;
            playerBase.staminaValue = staminaValue;
            // Any nonzero byte counts as locked.
            playerBase.isLock = 0 < bLock ? true : false;
            playerBase.skillUID = skillUID;
            playerBase.price = playerPrice;

            // On every successful build the name, enchant and overall are written to the Unity
            // console at error level.
            Debug.LogErrorFormat("Name : {0}, Enchant : {1}, Overall : {2}", playerBase.name, playerBase.playerEnchant, playerBase.overall);
        }
        return playerBase;
    }
    //------------------------------------------------------------------------------
    /*
    \brief 일반 선수 빌드
    \param playerID - 선수ID
    \param position - 포지션 번호
    \param slotIndex - 슬롯 번호
    \param enchant - 강화등급
    \param exp - 경험치
    \param condition - 컨디션 상태
    \param staminaValue - 스테미나
    \return PlayerBase
    */
    //------------------------------------------------------------------------------
    public static PlayerBase BuildNewCard(int playerID, int position, int slotIndex, int enchant, int exp, ConditionState condition, float staminaValue, byte breakValue)
    {
        // Built through the enchant overload, so uniqueID equals playerID, and enchant, break
        // value and exp are already set.
        PlayerBase playerBase = BuildNewCard(playerID, enchant, breakValue, exp);
        if(null != playerBase)
        {
            // Position and slot go to the pitcher fields or to the batter fields depending on
            // isPitcher; the other pair is left untouched. position is cast to PlayerPosition
            // without a range check.
            if(playerBase.isPitcher)
            {
                playerBase.pitcherPosition = (PlayerPosition)position;
                playerBase.pitcherIndex = slotIndex;
            }
            else
            {
                playerBase.batterPosition = (PlayerPosition)position;
                playerBase.batterIndex = slotIndex;
            }
            playerBase.condition = condition;
            playerBase.staminaValue = staminaValue;

            return playerBase;
        }
        // Reached only when the player ID has no table entry.
        return null;
    }
    //------------------------------------------------------------------------------
}
